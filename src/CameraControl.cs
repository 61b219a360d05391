using UnityEngine;
//CameraControl
public class CameraControl: MonoBehaviour {

	public static CameraControl MainCamera;
	[HideInInspector]
	public Vector3 InitPosition;
	[HideInInspector]
	public Quaternion InitRotation;
	
	[HideInInspector]
	public Transform ChaseTarget;
	[HideInInspector]
	public Vector3 HitPoint;
	[HideInInspector]
	public Transform HitPointTransform;
	[HideInInspector]
	public Vector3 HitNormal;
	
	public CameraStates CamState;
	float StateStartTime;
	
	bool SlideEnable = false;
	
	float SlideTime;
	Vector3 StartPos;
	Vector3 EndPos;
	Quaternion StartRot;
	Quaternion EndRot;
		
	/// <summary>
	/// Rest pose is captured in Awake, before anything moves the camera. Idle slides back to it.
	/// </summary>
	void Awake()
	{
		MainCamera = this;
		InitPosition = this.transform.position;
		InitRotation = this.transform.rotation;
	}
	
	// Start is called before the first frame update
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//camera FOV change while aiming
		if(Archer.MainArcher.ArcherState==ArcherStates.Pull || Archer.MainArcher.ArcherState==ArcherStates.HoldPull)
		{
			// Accuracy narrows the aiming zoom. For example, 0.4 gives 50 − 8 = 42°. It eases 1%
			// per frame while drawing and 10% per frame back to 50 otherwise, except while
			// chasing an arrow, which has a zoom of its own.
			float targetFOV = 50f-Archer.MainArcher.CurrentBow.Accuracy*20f;
							
			this.GetComponent<Camera>().fieldOfView+=0.01f*(targetFOV-this.GetComponent<Camera>().fieldOfView);
		}
		else if(CamState!=CameraStates.ChaseArrow)
			this.GetComponent<Camera>().fieldOfView+=0.1f*(50f-this.GetComponent<Camera>().fieldOfView);
		
		if(SlideEnable)		
		{
			// Covers 5% of the remaining gap per frame, so the slide slows as it nears the end and
			// depends on frame rate. That never reaches 1, so it ends at the end pose once 99.9% is
			// covered.
			SlideTime+=0.05f*(1f-SlideTime);
			if(SlideTime>=0.999f)
			{
				SlideTime=1f;
				SlideEnable = false;
			}
			
			this.transform.position =  Vector3.Lerp(StartPos, EndPos, SlideTime);		
			this.transform.rotation =  Quaternion.Lerp(StartRot, EndRot, SlideTime);			
		}
		
		switch(CamState)
		{
			
			case CameraStates.Idle:
				break;
			
			case CameraStates.ChaseArrow:			
				break;
				
			case CameraStates.ShowHitPoint:				
				// The hit close-up lasts 2 s, then Idle slides back to the rest pose.
				if(Time.time>StateStartTime+2f)
					StartState(CameraStates.Idle);
				
				break;				
		}
	
	}
	
	void LateUpdate()
	{
		switch(CamState)
		{
			case CameraStates.ChaseArrow:					
				// ChaseTarget must be set first. FOV narrows 1° per frame down to 10.
				this.transform.forward = (ChaseTarget.position-this.transform.position); 				
				this.GetComponent<Camera>().fieldOfView-=1f;
				if(this.GetComponent<Camera>().fieldOfView<=10f)
					this.GetComponent<Camera>().fieldOfView=10f;
				break;
				
			case CameraStates.ShowHitPoint:			
				break;				
		}
	}
	
	public void StartState(CameraStates s)
	{
		CamState = s;
		StateStartTime = Time.time;
		
		switch(CamState)
		{
			
			case CameraStates.Idle:
				StartSlide(InitPosition, InitRotation);
				break;
			
			case CameraStates.ChaseArrow:			
				break;
				
			case CameraStates.ShowHitPoint:				
				// Sits 4 units out along the hit normal and 0.6 up, looking back at the hit.
				Vector3 endPos = HitPoint+4f*HitNormal+new Vector3(0f,0.6f,0f);
				StartSlide(endPos, Quaternion.LookRotation(HitPoint-endPos));
				break;				
		}
	}
	
	public void FollowPoint(Vector3 pos, Vector3 dir, float spd)
	{
		this.transform.position = Vector3.Lerp(this.transform.position, pos, spd*3f*Time.deltaTime);
		
		this.transform.forward = Vector3.RotateTowards(this.transform.forward, dir,
    	 	                                            spd*Time.deltaTime, spd*Time.deltaTime);
	}
	
	public void StartSlide(Vector3 endPos, Quaternion endRot)
	{
		SlideEnable = true;
		SlideTime = 0f;
		
		// The slide starts from the current pose, so a new slide can interrupt one in progress
		// without a jump.
		StartPos = this.transform.position;		
		StartRot =  this.transform.rotation;		
		
		EndPos = endPos;
		EndRot = endRot;
	}
}
