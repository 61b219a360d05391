/*
 * Drives the player's archer. Start spawns the saved bow choice under BowPoint. Update then runs a
 * timed state machine from the aim-hold input: WaitToPull, Pull, HoldPull, Release, PutArrow, and
 * back to WaitToPull. StartState stamps each state's start time, and StateWaitedFor measures
 * against that stamp. Letting go of aim calls Bow.ShootArrow, and each frame tells the bow whether
 * the string is held.
 */
using UnityEngine;
//Archer
public class Archer : MonoBehaviour {
	
	public static Archer MainArcher;
	[HideInInspector]
	public Bow CurrentBow;
	public GameObject BowPrefab;
	public Transform BowPoint;
	public Transform StringPoint;
	[HideInInspector]
	public Transform LastArrow;
	
	void Awake() {
		MainArcher = this;
	}
	
	[HideInInspector]	
	public ArcherStates ArcherState;
	[HideInInspector]
	public float StateStartTime;
	[HideInInspector]
	public float StateTime;
	
	// Use this for initialization
	void Start () {			
		
		GameObject bow = Instantiate(GlobalContent.MainGlobalContent.Bows[StorageData.MainStorageData.BowNum].gameObject);
		bow.transform.position = BowPoint.position;
		bow.transform.parent = BowPoint;
		CurrentBow = bow.GetComponent<Bow>();
		StartState(ArcherStates.WaitToPull);	
		
		
		// Captured after the bow is placed; the sway in Update rebuilds the position from this
		// point every frame.
		InitPosition = this.transform.position;
		
		pullSpeed = CurrentBow.PullSpeed;
		// Full-draw time shrinks as PullSpeed grows, the same value used as the PullString
		// playback speed: PullSpeed 0.4 gives 0.267/0.4 ≈ 0.67 s.
		pullTime = 0.267f*(1f/pullSpeed);
	}
	
	float ShakeArc=0f;
	Vector3 InitPosition;
	
	float pullSpeed;
	float pullTime;
	[HideInInspector]
	public float pullPower;
	// Update is called once per frame
	void Update () {
		
		
		
		ShakeArc+=Time.deltaTime;
		// Idle sway on an ellipse of 0.02 by 0.015 units around InitPosition, advancing one radian
		// per second.
		this.transform.position = InitPosition + new Vector3(0.02f*Mathf.Cos(ShakeArc), 0.015f*Mathf.Sin(ShakeArc),0f);
	
		
		Vector3 target = InputControl.CurrentInput.TargetPosition;
		
		Quaternion lookPos = Quaternion.identity;
		
		
		// The archer faces the aim point only while drawing or just released; otherwise it eases
		// back to identity rotation.
		if(ArcherState == ArcherStates.Pull || ArcherState == ArcherStates.HoldPull || ArcherState == ArcherStates.Release)
			lookPos = Quaternion.LookRotation(target-this.transform.position);
		
		this.transform.rotation = Quaternion.Lerp(this.transform.rotation, lookPos, 10f*Time.deltaTime);
		
	
		bool ArrowActive = false;
		
		StateTime = Time.time-StateStartTime;
		
		switch(ArcherState)
		{
		case ArcherStates.WaitToPull:
			if(InputControl.CurrentInput.HoldAim)
				StartState(ArcherStates.Pull);	
			
			ArrowActive = true;
			break;		
			
		case ArcherStates.Pull:			
			// Fraction of the full draw so far; a release at 0.2 s with pullTime 0.67 gives 0.3,
			// which the clamp raises to the 0.4 minimum.
			pullPower = StateTime/pullTime;
			if(!InputControl.CurrentInput.HoldAim)
			{
				StartState(ArcherStates.Release);
				CurrentBow.ShootArrow(Mathf.Clamp(pullPower,0.4f,1f));
				pullPower = 0f;
			}
			if(StateWaitedFor(pullTime))
				StartState(ArcherStates.HoldPull);
			
			ArrowActive = true;
			break;
			
		case ArcherStates.HoldPull:
			
			pullPower = 1f;
			if(!InputControl.CurrentInput.HoldAim)
			{
				StartState(ArcherStates.Release);
				CurrentBow.ShootArrow(pullPower);
				pullPower = 0f;
			}
			ArrowActive = true;
			break;		
			
			
		case ArcherStates.Release:
			
			if(StateWaitedFor(0.4f))
				StartState(ArcherStates.PutArrow);	
			
			break;		
			
		case ArcherStates.PutArrow:
			
			// Reload waits 1 s only while arrows remain; with ArrowCount at 0 the archer stays in
			// PutArrow.
			if(GameControl.MainGameControl.ArrowCount>0)
			if(StateWaitedFor(1f))
			{
				StartState(ArcherStates.WaitToPull);
				CurrentBow.EnableArrow();
				
				GetComponent<AudioSource>().PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Reload1"]);
			}	
			
			break;			
		}
		
		// While an arrow is nocked the bow's ArrowBase is pinned to StringPoint; otherwise
		// FreeString lets Bow ease the string back to rest.
		if(ArrowActive)
		{
			CurrentBow.ArrowBase.position = StringPoint.position;
			CurrentBow.FreeString = false;
		}
		else
		{
			CurrentBow.FreeString = true;
		}
	}
	
	void LateUpdate()
	{
		StringPoint.localPosition += new Vector3(0f, 0f, -0.06f);
	}
	
	public virtual void StartState(ArcherStates state)
	{
		ArcherState = state;
		StateStartTime = Time.time;
		
		switch(ArcherState)
		{
		case ArcherStates.WaitToPull:
			StartAnimation("WaitToPull", 0.5f, 0.2f);
			break;
		case ArcherStates.Pull:	
			StartAnimation("PullString", 0.2f, pullSpeed);
			break;
		case ArcherStates.PutArrow:			
			StartAnimation("LowerBow", 0.5f, 0.2f);
			break;
		case ArcherStates.HoldPull:			
			StartAnimation("HoldString", 0.2f, 0.2f);
			break;			
		case ArcherStates.Release:			
			StartAnimation("Release", 0.2f, 0.2f);
			break;			
		}
	}
	
	/// <summary>
	/// fadeLength is the cross-fade time and spd the playback speed. The clip name must exist on the
	/// Animation component.
	/// </summary>
	public void StartAnimation(string anim, float fadeLength, float spd)
	{
		GetComponent<Animation>().CrossFade(anim, fadeLength);
		GetComponent<Animation>()[anim].speed = spd;
	}
	
	public bool StateWaitedFor(float t)
	{
		if(Time.time >= StateStartTime + t)
			return true;
		else
			return false;
	}
}
