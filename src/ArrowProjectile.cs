/*
 * Flies a shot arrow by hand rather than through physics: each frame it faces along velocity,
 * raycasts ahead, and either lodges at the nearest hit or advances and falls. Bow sets MaxSpeed
 * right after instantiating, before Start turns it into the starting velocity. A hit on a collider
 * tagged Target pushes its rigidbody, reports the hit and may send the camera to the hit point.
 * Landing, or expiry after 5 s, sets the game state to Idle so GameControl judges the shot; a
 * lodged arrow then rides along with what it struck.
 */
using UnityEngine;
//ArrowProjectile
public class ArrowProjectile : MonoBehaviour {

	public string Name;
	public bool IsVideo;
	public float DeltaZ = 0.4f;
	
	public float RotateSpeed = 1100f;
	[HideInInspector]
	public float MaxSpeed = 9f;
	
	//Fly speed test
	public float Speed = 0.4f;
	public float Lightness = 0.4f;
	
	[HideInInspector]
	public bool Stuck = false;
	[HideInInspector]
	public Transform StuckObject;
	Vector3 stuckOffset;
	Quaternion stuckOffsetRot;
	
	[HideInInspector]
	public Vector3 HitNormal;
	
	public Transform StuckPointT;
	
	
	
	
	[HideInInspector]
	public Vector3 forward;
	[HideInInspector]
	public Vector3 velocity;
	float LifeStart;
	
	[HideInInspector]
	public int ThrowNum = 0;
	
	public int PriceInCoin = 1000;
	
	public GameObject ImpParticle1;
	
	public int PriceInGem;
	public int PriceInCash;
	
	bool PhysicsEnable = false;
	
	[HideInInspector]
	public bool InMenu = false;
	
	void Start () {		
		forward = this.transform.forward;
		velocity = MaxSpeed*forward;
		LifeStart = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(InMenu)
			return;
		
		if(PhysicsEnable)
			return;
		
		if(!Stuck)
		{			
			this.transform.rotation = Quaternion.LookRotation(velocity);	
			this.transform.Rotate(new Vector3(0f,0f,Time.deltaTime*RotateSpeed));
			
				
			// Looks ahead twice this frame's travel: at 60 fps and speed 9 that is 2×(1/60)×9 =
			// 0.3 units.
			float flyMag = 2f*Time.deltaTime*velocity.magnitude;	
			
				
			RaycastHit[] hits = Physics.RaycastAll(new Ray(this.transform.position, velocity), flyMag);
			
			if(hits.Length>0)
			{
				float minDistance = flyMag;
				
				RaycastHit hit = hits[0];
				
				int i;
				
				// RaycastAll returns hits in no set order, so the nearest one is picked.
				for(i=0; i<hits.Length; i++)
				{
					if(hits[i].distance<minDistance)	
					{					
						minDistance = hits[i].distance;
						hit = hits[i];
					}	
				}
				
				bool stuck = true;
				if(hit.collider.gameObject.tag=="Target")
				{					
					if(hit.collider.GetComponent<Rigidbody>()!=null)
					{
						if(hit.collider.GetComponent<Rigidbody>().isKinematic)
							hit.collider.GetComponent<Rigidbody>().isKinematic=false;
						
						hit.collider.GetComponent<Rigidbody>().WakeUp();
							
						// Push scales with arrow speed, MaxSpeed×40 along the flight direction;
						// the struck part is then unparented so it moves on its own.
						hit.collider.GetComponent<Rigidbody>().AddForceAtPosition(MaxSpeed*40f*this.transform.forward, hit.point);	
						
						hit.collider.transform.parent = null;
					}
					else if(hit.collider.transform.parent!=null)
					if(hit.collider.transform.parent.GetComponent<Rigidbody>()!=null)
					{
						if(hit.collider.transform.parent.GetComponent<Rigidbody>().isKinematic)
							hit.collider.transform.parent.GetComponent<Rigidbody>().isKinematic=false;
						
						hit.collider.transform.parent.GetComponent<Rigidbody>().AddForceAtPosition(MaxSpeed*40f*this.transform.forward, hit.point);	
					}
					
					// A Target-tagged collider is expected to carry TargetObject; its StickArrow
					// decides whether the arrow lodges or, when false, flies on.
					TargetObject t = hit.collider.gameObject.GetComponent<TargetObject>();
					t.Hit(hit.point);
					stuck = t.StickArrow;
					
					GameObject particle = Instantiate(ImpParticle1);	
					particle.transform.position = hit.point;
					particle.transform.forward = -this.transform.forward;
					
					Destroy(particle, 2f);
					
					if(t.ZoomOnHitPoint)
					{
						CameraControl.MainCamera.HitPoint = hit.point;
						CameraControl.MainCamera.HitPointTransform = StuckPointT;
						CameraControl.MainCamera.HitNormal = hit.normal;
						CameraControl.MainCamera.StartState(CameraStates.ShowHitPoint);
					}
				}
				
				if(stuck)
				{					
					HitNormal = hit.normal;
					
					StuckObject = hit.collider.gameObject.transform;
					
					Stuck = true;
					this.transform.position = hit.point;
					
					Vector3 stuckPointOffset = StuckPointT.position - this.transform.position;
					// Shifts the arrow so its StuckPointT, not its pivot, sits on the hit point.
					this.transform.position=this.transform.position-stuckPointOffset;
					
					stuckOffset = this.transform.position - StuckObject.position;
					// Offset and rotation are kept in the struck object's local frame so the else
					// branch below can rebuild the pose as that object moves or turns.
					stuckOffset = Quaternion.Inverse(StuckObject.rotation) * stuckOffset;
					
					stuckOffsetRot = Quaternion.Inverse(StuckObject.rotation) * this.transform.rotation;
	
					
					GetComponent<AudioSource>().PlayOneShot(SoundGallery.MainSoundGallery.SoundList["ImpactWood1"]);
					
					GameControl.MainGameControl.GameState = GameStates.Idle;
					
					return;
				}
			
			}
			
			
			this.transform.position+=Time.deltaTime*(velocity);			
			// Gravity of 2.7 scaled by 1−Lightness: Lightness 0.4 gives 1.62 units/s² downward.
			velocity+=Time.deltaTime*(1f-Lightness)*(new Vector3(0f,-2.7f,0f));
			
			
			if(Time.time>LifeStart+5f)
			{
				GameControl.MainGameControl.GameState = GameStates.Idle;
				this.gameObject.SetActive(false);
			}
							
		}
		else
		{
			
			if(StuckObject==null)
			{
				Destroy(this.gameObject);
				return;
			}
			
			this.transform.position = StuckObject.position + StuckObject.rotation * stuckOffset;
			this.transform.rotation = StuckObject.rotation * stuckOffsetRot;	
			
		}
		
		
	}
	
	public void SetInMenu()
	{
		InMenu = true;		
	}
}
