using UnityEngine;

public class SteeringWheelControl : MonoBehaviour {
	
	public Texture2D wheelTexture;
	public static float wheelAngle;
	public float maximumAngle = 500.0f;
	public float wheelSize = 220.0f;
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200.0f;
	
	public static float wheelSizeCon = 0;
	
	private bool wheelBeingHeld;
	
	private int touchId = -1;
	
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;

	void Start () {
		
		// Scaled by the width ratio alone so the wheel stays square.
		wheelSize = wheelSize * Screen.width / Menu.scrWidth;
		wheelSizeCon = wheelSize;
		
		wheelBeingHeld = false;    
		wheelPosition = new Rect(10,Screen.height - wheelSize - 10, wheelSize, wheelSize);
		// The centre uses touch coordinates (y up from the bottom), while wheelPosition uses GUI
		// coordinates (y down); hence the flip at the hit test.
		wheelCenter = new Vector2(wheelPosition.x + (wheelPosition.width * 0.5f),Screen.height - wheelPosition.y - (wheelPosition.height * 0.5f));
		wheelAngle = 0;
	}

	void Update () {
	
		if(wheelBeingHeld){
           
           // If the held finger is not among this frame's touches, position stays at zero.
           Vector2 position = Vector2.zero;
           
           //buscamos con que puntero hemos seleccionado la rueda
         	foreach(Touch touch in Input.touches){
               if(touch.fingerId == touchId){
                	position = touch.position;
         			//cuando el boton se deja de pulsar dejamos de mover la rueda
                    if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
                       wheelBeingHeld = false;
                   }  
               }
           }
           
           
           //guardamos el angulo del touch actual
           float temp =  Vector2.Angle(Vector2.up,position - wheelCenter);
           // Within 20 pixels of the centre the angle jumps sharply, so those touches are ignored.
           if(Vector2.Distance( position,wheelCenter) > 20.0f){
               // Vector2.Angle gives only 0 to 180 degrees, so the touch's side of the centre sets
               // the turn direction.
               if(position.x > wheelCenter.x){
                   wheelAngle -= temp - wheelTempAngle;
               }else{
                   wheelAngle += temp - wheelTempAngle;
               }
           }
           
           //limitamos el angulo de la rueda al maximo permitido
            if(wheelAngle > maximumAngle){
                wheelAngle = maximumAngle;
            }else if(wheelAngle < -maximumAngle){
                wheelAngle = -maximumAngle;
            }
           	// Accumulating per-frame deltas lets the wheel pass 180 degrees, up to maximumAngle.
           	wheelTempAngle = temp;
           
      	}else{
           
            //seleccionamos la rueda con el touch
            foreach(Touch touch in Input.touches){
               if(touch.phase == TouchPhase.Began){
                   if(wheelPosition.Contains(new Vector2(touch.position.x,Screen.height-touch.position.y))){
                       wheelBeingHeld = true;
                       wheelTempAngle = Vector2.Angle(Vector2.up,touch.position - wheelCenter);
                       touchId = touch.fingerId;
                   } 
               }
           	}
           
           //si no se ha movido la rueda la volvemos a su posición inicial.
           if(!Mathf.Approximately(0,wheelAngle)){
               
               //calculamos el paso de la rueda
               float move = wheelFreeSpeed * Time.deltaTime;
               
               //si el paso es mayor que el angulo actual de la rueda la ponemos a 0
               if(Mathf.Abs(move) > Mathf.Abs(wheelAngle)){
                    // Snapping to zero stops the wheel overshooting and swinging around 0. With
                    // speed 200 at 50 fps, it returns 4 degrees per frame.
                    wheelAngle = 0;
               }else{
                   //movemos la rueda apuntado a 0
                   if(wheelAngle > 0){
                   		wheelAngle -= move;
                   }else{
                        wheelAngle += move;
                   }
               }
           }
      	}
	}
	
	void OnGUI(){
      
      Matrix4x4 temp = GUI.matrix; //copiamos la matrix
      GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot); //giramos la matrix
      GUI.DrawTexture(wheelPosition, wheelTexture); //pintamos la imagen
      GUI.matrix = temp; //ponemos de nuevo la matrix
    }
}
