// Stands in for the StartApp ad SDK: no network; one ad is loaded and shown at a time.
namespace StartApp {

	public class StartAppWrapper {

		static bool adLoaded;

		public static void loadAd () {
			adLoaded = true;
		}

		public static bool onBackPressed (string gameObjectName) {
			bool shown = adLoaded;
			adLoaded = false;
			return shown;
		}
	}
}
