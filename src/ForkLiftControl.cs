/*
 * Drives a forklift either from the keyboard or from on-screen controls, chosen by VRView. Update
 * reads the drag offset of a GUI joystick (measured from the rest position captured in Start) or
 * the keyboard axes, and turns it into motor torque, steering and motor-sound volume on the two
 * back WheelColliders; it also clamps the fork positions. OnGUI draws a menu button and, in VRView
 * mode, repeat buttons that lift, lower, narrow and widen the forks and apply the brake. The
 * private Hoch flag carries "a fork button was held" from OnGUI into the next Update, since Unity
 * runs Update before OnGUI each frame; Update then clears it.
 */
using UnityEngine;

public class ForkLiftControl : MonoBehaviour {
	public float XAxis;
	public float YAxis;
	/// <summary>
	/// LB and RB are the only wheels this class writes to: they get motor torque, brake torque and
	/// steering angle, so the vehicle is driven and steered by its back wheels.
	/// </summary>
	public WheelCollider LB; //LeftBack
	public WheelCollider RB; //RightBack
	public WheelCollider RF;
	public WheelCollider LF;
	/// <summary>
	/// Forklifter is the carriage whose local y gates every lift move (from about -0.16 up to 7);
	/// ForkLeft and ForkRight are translated together with it and also slide apart along their
	/// local z.
	/// </summary>
	public GameObject Forklifter;
	public GameObject ForkLeft;
	public GameObject ForkRight;
	/// <summary>
	/// StangeL and StangeR only move while the carriage's local y is between 3.2 and 7, so this
	/// mast section follows the carriage only over the upper part of its travel.
	/// </summary>
	public GameObject StangeL;
	public GameObject StangeR;
	public float testvary;
	public float testvarlocal;
	public float TestVarForkLeft;
	/// <summary>
	/// Units per second, scaled by Time.deltaTime; at a 0.02 s frame a fork moves 0.5 * 0.02 = 0.01
	/// units per frame.
	/// </summary>
	public float ForkSpeed=0.5f;
	/// <summary>
	/// Steer angle is -input * 1300 * deltaTime, so full input at a 0.02 s frame gives -26 degrees;
	/// the angle changes with frame time.
	/// </summary>
	public float HorizontalAxisSpeed=1300f;
	/// <summary>
	/// Motor torque is -input * 500 * deltaTime, e.g. full input at 0.02 s gives -10.
	/// </summary>
	public float VerticalAxisSpeed=500f;
	/// <summary>
	/// Brake torque is cleared again only by a nonzero drive input.
	/// </summary>
	public float BrakesSpeed=100f;

	public Rigidbody myself;

	public AudioSource HydraulicSound;
	public AudioSource MotorSound;

	public bool Forkscannotextend;

	public OilTankbehavior DeathByOiltank;
	public bool IamDead;

	public bool VRView;

	public bool clicked;
	public bool clicked1;

	//Joysticks:
	public GUITexture JoystickLeft;
	public UMJDemo_Joystick Joystick1;
	/// <summary>
	/// Pixel offsets of the joystick from its rest position; they are divided by 100 before use, so
	/// a 50-pixel drag counts as 0.5.
	/// </summary>
	public float VerticalJoystick;
	public float HorizontalJoystick;
	public GUITexture JoystickTexture;
	/// <summary>
	/// Captured once in Start from JoystickTexture.pixelInset; Update subtracts them from
	/// Joystick1's current position.
	/// </summary>
	float JoystickStartPosX;
	float JoystickStartPosY;
	public Texture Bremspedal;
	
	//Steuerung VR
	void OnGUI () {
		if(GUI.Button(new Rect(0,0,50,30), "menu")){Application.LoadLevel("Startscene");}
		if(VRView){
			
			//FORKBUTTONS *******************
			if(GUI.RepeatButton (new Rect(Screen.width -200,Screen.height-300,100,100),"UP")){
				if(Forklifter.transform.localPosition.y <=7f){
					Forklifter.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
					ForkLeft.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
					ForkRight.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
					if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
				}
				// Set even when the limit blocks the move, so the next Update leaves an already
				// playing hydraulic sound running.
				Hoch=true;
				//Staplerstange hoch
				if(Forklifter.transform.localPosition.y >=3.2f){
					if(Forklifter.transform.localPosition.y <=7f){
						StangeL.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
						StangeR.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
					}
				}
				
				}
			
			if(GUI.RepeatButton(new Rect(Screen.width -200,Screen.height-100,100,100),"DOWN")){
				if (Forklifter.transform.localPosition.y >= -0.16){
					Forklifter.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
					ForkLeft.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
					ForkRight.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
					if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
				}
				//Fork
				if(Forklifter.transform.localPosition.y >=3.2f){
					if(Forklifter.transform.localPosition.y <=7f){
						StangeL.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
						StangeR.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
					}
				}
				Hoch=true;
			}
			
			// Same motion as key M: ForkLeft goes +z, ForkRight -z. Only ForkLeft's z gates it,
			// relying on the clamps in Update to pull both forks back into range.
			if(GUI.RepeatButton(new Rect(Screen.width -300,Screen.height-200,100,100),"SMALL")){
				if(ForkLeft.transform.localPosition.z >=-0.217f){
					if(ForkLeft.transform.localPosition.z <=0.5f){
						ForkLeft.transform.Translate(Vector3.forward*ForkSpeed*Time.deltaTime);
						ForkRight.transform.Translate(Vector3.back*ForkSpeed*Time.deltaTime);
						if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
					}
				}
				Hoch=true;
				}
			
			// Reverse of SMALL, same motion as key K.
			if(GUI.RepeatButton(new Rect(Screen.width -100,Screen.height-200,100,100),"WIDE")){
				if(ForkLeft.transform.localPosition.z >=-0.217f){
					if(ForkLeft.transform.localPosition.z <=0.5f){
						ForkLeft.transform.Translate(-Vector3.forward*ForkSpeed*Time.deltaTime);
						ForkRight.transform.Translate(-Vector3.back*ForkSpeed*Time.deltaTime);
						if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
					}
				}
				Hoch=true;
			}
			//BREAK ************
			if(GUI.RepeatButton(new Rect(Screen.width/2 -50,Screen.height-120,100,100),Bremspedal)){
				LB.brakeTorque=BrakesSpeed;
				RB.brakeTorque=BrakesSpeed;
			}
			
		}
	}
	//steuerung ende
	
	public float JoysticksDead=0.1f;
	/// <summary>
	/// Written true by fork buttons in OnGUI, read and then cleared by the following Update.
	/// </summary>
	private bool Hoch;
	public Vector2 TestVector;
	
	
	// Use this for initialization
	void Start () {
		// Must run before Update reads the joystick, or the offsets are taken from zero.
		JoystickStartPosX = JoystickTexture.pixelInset.x;
		JoystickStartPosY = JoystickTexture.pixelInset.y;
	}
	
	/// <summary>
	/// Alternates between 1 and 2 every frame to pick the direction of the nudge at the end of
	/// Update.
	/// </summary>
	private int ForkMoveTrigger=1;
	public float ForkMTriggerT=0.01f;
	// Update is called once per frame
	void Update () {
		TestVector=Joystick1.JSK_CurrentPosition;
		VerticalJoystick=Joystick1.JSK_CurrentPosition.y - JoystickStartPosY;
		HorizontalJoystick=Joystick1.JSK_CurrentPosition.x - JoystickStartPosX;

		if(VRView){
			//FORKLIFT ANIMATION AUDIO BUG
			if(Hoch==false){
				HydraulicSound.Stop();
				Hoch=false;
			}
		}
		
		//FORKLIFT VR STEUERUNG
		if(VRView){
			
			// Example: a 50-pixel drag gives YAxis 0.5 and torque -(0.5) * 500 * 0.02 = -5 on each
			// back wheel; volume is set to the absolute value, 0.5.
			if(VerticalJoystick != 0){
				LB.brakeTorque=0f;
				RB.brakeTorque=0f;
				YAxis=VerticalJoystick/100;
				LB.motorTorque=-(VerticalJoystick/100)*VerticalAxisSpeed*Time.deltaTime;
				RB.motorTorque=-(VerticalJoystick/100)*VerticalAxisSpeed*Time.deltaTime;
				if(VerticalJoystick<=0){
					MotorSound.volume=((VerticalJoystick/100)*-1f);
				}
				if(VerticalJoystick>=0){
					MotorSound.volume=(VerticalJoystick/100);
				}
			}
			//JOYSTICKSFIX
			if(VerticalJoystick <= JoysticksDead && VerticalJoystick >= -JoysticksDead){
				LB.motorTorque=0f;
				RB.motorTorque=0f;
			}
			
			// Example: a 100-pixel drag gives XAxis 1.3 and steerAngle -1.3 * 1300 * 0.02 = -33.8.
			// The angle is only written while the offset is nonzero, so the last angle stays in
			// effect at rest.
			if(HorizontalJoystick != 0){
				XAxis= (HorizontalJoystick/100)*1.3f;
				LB.steerAngle=-((HorizontalJoystick/100) *1.3f)*HorizontalAxisSpeed*Time.deltaTime;
				RB.steerAngle=-((HorizontalJoystick/100) *1.3f)*HorizontalAxisSpeed*Time.deltaTime;
				// Overwritten just below by the absolute value of the same number.
				MotorSound.volume=(HorizontalJoystick/100)*1.3f;
				if(HorizontalJoystick<=0){
					MotorSound.volume=((HorizontalJoystick/100)*1.3f)*-1;
				}
				if(HorizontalJoystick>=0){
					MotorSound.volume=(HorizontalJoystick/100)*1.3f;
				}
			}
			
			//FORKS NOT GOING BEYOND
			if(ForkLeft.transform.localPosition.z <= -0.217f){
				ForkLeft.transform.localPosition=new Vector3(ForkLeft.transform.localPosition.x,ForkLeft.transform.localPosition.y,-0.2169f);
			}
			if(ForkLeft.transform.localPosition.z >= 0.5f){
				ForkLeft.transform.localPosition=new Vector3(ForkLeft.transform.localPosition.x,ForkLeft.transform.localPosition.y,0.499f);
			}
			
			// ForkRight moves opposite to ForkLeft, so its range is mirrored: -0.5 to 0.217.
			if(ForkRight.transform.localPosition.z <= -0.5f){
				ForkRight.transform.localPosition=new Vector3(ForkRight.transform.localPosition.x,ForkRight.transform.localPosition.y,-0.499f);
			}
			if(ForkRight.transform.localPosition.z >= 0.217f){
				ForkRight.transform.localPosition=new Vector3(ForkRight.transform.localPosition.x,ForkRight.transform.localPosition.y,0.2169f);
			}
		}
		
		//Die normale STEUERUNG
		if(VRView == false){
			//RESET KEY
			if(Input.GetKey(KeyCode.Y)){
				// Y key puts the body back at a fixed start position facing 91.2399 degrees about
				// y.
				myself.transform.position=new Vector3(38.44443f,0.539f,-22.321f);
				Quaternion ResetRotation=new Quaternion();
				ResetRotation.eulerAngles=new Vector3(0f,91.2399f,0f);
				myself.transform.rotation=ResetRotation;
			}
			
		//MOTORCONTROLS
		if (Input.GetAxis("Vertical") != 0f) {
				LB.brakeTorque=0f;
				RB.brakeTorque=0f;
			YAxis= Input.GetAxis("Vertical");
			LB.motorTorque=-Input.GetAxis("Vertical")*VerticalAxisSpeed*Time.deltaTime;
			RB.motorTorque=-Input.GetAxis("Vertical")*VerticalAxisSpeed*Time.deltaTime;
			if(Input.GetAxis("Vertical")<=0){
				MotorSound.volume=(Input.GetAxis("Vertical")*-1);
			}
			if(Input.GetAxis("Vertical")>=0){
				MotorSound.volume=Input.GetAxis("Vertical");
			}
		}
		
		//BREAK
		if(Input.GetKey(KeyCode.Z) | Input.GetKey(KeyCode.Space)){
			LB.brakeTorque=BrakesSpeed;
			RB.brakeTorque=BrakesSpeed;
		}
		
		//STEERING
		if (Input.GetAxis("Horizontal") != 0f) {
			XAxis=(Input.GetAxis("Horizontal"));
			LB.steerAngle=-Input.GetAxis("Horizontal")*HorizontalAxisSpeed*Time.deltaTime;
			RB.steerAngle=-Input.GetAxis("Horizontal")*HorizontalAxisSpeed*Time.deltaTime;
			MotorSound.volume=Input.GetAxis("Horizontal");
			if(Input.GetAxis("Horizontal")<=0){
				MotorSound.volume=Input.GetAxis("Horizontal")*-1;
			}
			if(Input.GetAxis("Horizontal")>=0){
				MotorSound.volume=Input.GetAxis("Horizontal");
			}
		}
		
		if(Input.GetKey(KeyCode.I)){
			if(Forklifter.transform.localPosition.y <=7f){
			Forklifter.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
				ForkLeft.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
				ForkRight.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
				if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
			}
			
			
			
		}
		if(Input.GetKey(KeyCode.J)){
			if(Forklifter.transform.localPosition.y >= -0.16){
			Forklifter.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
			ForkLeft.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
			ForkRight.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
			if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
			}
		}
		// In keyboard mode the hydraulic sound stops on release of any fork key, instead of
		// through Hoch.
		if(Input.GetKeyUp(KeyCode.I) || Input.GetKeyUp(KeyCode.J) || Input.GetKeyUp(KeyCode.K) || Input.GetKeyUp(KeyCode.M)){
			HydraulicSound.Stop();
		}
			
			//Fork
			if(Input.GetKey(KeyCode.I)){
				if(Forklifter.transform.localPosition.y >=3.2f){
					if(Forklifter.transform.localPosition.y <=7f){
						StangeL.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
						StangeR.transform.Translate(Vector3.up*ForkSpeed*Time.deltaTime);
					}
				}
			}
			if(Input.GetKey(KeyCode.J)){
				if(Forklifter.transform.localPosition.y >=3.2f){
					if(Forklifter.transform.localPosition.y <=7f){
					StangeL.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
					StangeR.transform.Translate(-Vector3.up*ForkSpeed*Time.deltaTime);
					}
				}
			}
			//FORKS NOT GOING BEYOND
			if(ForkLeft.transform.localPosition.z <= -0.217f){
				ForkLeft.transform.localPosition=new Vector3(ForkLeft.transform.localPosition.x,ForkLeft.transform.localPosition.y,-0.2169f);
			}
			if(ForkLeft.transform.localPosition.z >= 0.5f){
				ForkLeft.transform.localPosition=new Vector3(ForkLeft.transform.localPosition.x,ForkLeft.transform.localPosition.y,0.499f);
			}
			
			if(ForkRight.transform.localPosition.z <= -0.5f){
				ForkRight.transform.localPosition=new Vector3(ForkRight.transform.localPosition.x,ForkRight.transform.localPosition.y,-0.499f);
			}
			if(ForkRight.transform.localPosition.z >= 0.217f){
				ForkRight.transform.localPosition=new Vector3(ForkRight.transform.localPosition.x,ForkRight.transform.localPosition.y,0.2169f);
			}
			
			//FORKS	
			if(ForkLeft.transform.localPosition.z >=-0.217f){
				if(ForkLeft.transform.localPosition.z <=0.5f){
			if(Input.GetKey(KeyCode.M)){
				ForkLeft.transform.Translate(Vector3.forward*ForkSpeed*Time.deltaTime);
				ForkRight.transform.Translate(Vector3.back*ForkSpeed*Time.deltaTime);
				if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
			}
			
			if(Input.GetKey(KeyCode.K)){
				ForkLeft.transform.Translate(-Vector3.forward*ForkSpeed*Time.deltaTime);
				ForkRight.transform.Translate(-Vector3.back*ForkSpeed*Time.deltaTime);
				if(HydraulicSound.isPlaying==false){HydraulicSound.Play();}
			}
			
		}
		

		
		}
		}
		// Inspector copies of the fork and carriage positions, refreshed every frame.
		TestVarForkLeft=ForkLeft.transform.localPosition.z;
		testvary=Forklifter.transform.position.y;
		testvarlocal=Forklifter.transform.localPosition.y;
		// Cleared after Update has read it; OnGUI later in the frame may set it again.
		Hoch=false;
		
		// Moves the body forward, then back on the next frame, by ForkMTriggerT * deltaTime along
		// its own z, e.g. 0.01 * 0.02 = 0.0002 units. The two moves cancel only when consecutive
		// frame times are equal.
		switch(ForkMoveTrigger){
		case 1: ForkMoveTrigger=2;
			myself.transform.Translate(Vector3.forward*ForkMTriggerT*Time.deltaTime);
			break;
		case 2: ForkMoveTrigger=1;
			myself.transform.Translate(-Vector3.forward*ForkMTriggerT*Time.deltaTime);
			break;
		}
		// Copied from the oil tank's flag at the end of every frame.
		IamDead=DeathByOiltank.DeathByOiltank;

	}
}
