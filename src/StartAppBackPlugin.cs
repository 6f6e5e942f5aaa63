/*
 * Loads an ad on start and, when Escape is released, hands the back press to StartAppWrapper,
 * quitting the application if it returns false.
 */
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

	void Start () {
	    StartApp.StartAppWrapper.loadAd();
	}
	
	void Update () {
        if(Input.GetKeyUp(KeyCode.Escape)){
	        bool result = StartApp.StartAppWrapper.onBackPressed(gameObject.name);
	        if(result == false){
	            exit();
	        }
	    }
    }
	
	void exit(){
	    Application.Quit();
    }
}
