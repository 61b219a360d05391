/*
 * Animates the bow and fires arrows. Start gives it a held arrow copied from the saved arrow
 * choice, with ArrowProjectile removed so it stays inert; Update stretches the two string halves
 * to ArrowBase and, when Archer frees the string, eases it back. ShootArrow spawns the flying
 * arrow, hands it to Archer and CameraControl, spends one arrow and hides the held copy until
 * Archer calls EnableArrow.
 */
using UnityEngine;
//Bow
public class Bow : MonoBehaviour {
	
	public string Name;
	public bool IsVideo;
	
	public Transform StringUp;
	public Transform StringDown;
	public Transform ArrowBase;
	[HideInInspector]
	public Transform Arrow;
	public Transform ArrowTipPoint;
	
	
	public float PullSpeed = 0.4f;
	public float ThrowSpeed = 0.4f;
	public float Accuracy = 0.4f;

	public bool FreeString = true;
	
	public int PriceInCoin = 1000;
	
	public GameObject ThrowParticle1;
	
	
	public int PriceInGem;
	public int PriceInCash;
	

	public Transform ArrowIdlePos;
	
	int arrowNum;
	
	[HideInInspector]
	public bool InMenu=false;
	
	// Use this for initialization
	void Start () {
		
		arrowNum = StorageData.MainStorageData.ArrowNum;
		
		if(!InMenu)
		{
			GameObject arrow = Instantiate(GlobalContent.MainGlobalContent.Arrows[arrowNum].gameObject);
			Destroy(arrow.GetComponent<ArrowProjectile>());
			arrow.transform.position = ArrowBase.position;
			Arrow = arrow.transform;
			Arrow.parent = this.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!InMenu)
		{
			Vector3 vec = ArrowBase.localPosition-StringUp.localPosition;
			// Each string half is scaled along z to its distance from ArrowBase and turned to face
			// it.
			StringUp.localScale = new Vector3(0.3f, 0.3f, vec.magnitude);
			StringUp.localRotation = Quaternion.LookRotation(vec);
			vec = ArrowBase.localPosition-StringDown.localPosition;
			StringDown.localScale = new Vector3(0.3f, 0.3f, vec.magnitude);
			StringDown.localRotation = Quaternion.LookRotation(vec);
			
			if(FreeString)
				ArrowBase.localPosition += 0.3f*(new Vector3(0f,0f,-0.36f)-ArrowBase.localPosition);
			else
				Arrow.localPosition = ArrowBase.localPosition+new Vector3(0f,0f,0.96f);
		}
	}
	
	public void ShootArrow(float speedFactor)
	{		
		
		GameObject arrow = Instantiate(GlobalContent.MainGlobalContent.Arrows[arrowNum].gameObject);
		
		arrow.transform.position = Arrow.position;	
		arrow.transform.forward = InputControl.CurrentInput.TargetPosition-ArrowBase.position;
		
		ArrowProjectile ap = arrow.GetComponent<ArrowProjectile>();
		
		// Set before the new arrow's Start reads it: full draw with ThrowSpeed 0.4 and Speed 0.4
		// gives 1×0.4×0.4×140 = 22.4.
		ap.MaxSpeed = speedFactor*ThrowSpeed*ap.Speed*140f;
		
		
		Archer.MainArcher.LastArrow = arrow.transform;
		
		CameraControl.MainCamera.ChaseTarget = arrow.transform;
		
		GameControl.MainGameControl.ArrowCount--;	
		
		
		GameObject particle = Instantiate(ThrowParticle1);	
		particle.transform.position = this.transform.position;
		particle.transform.forward = this.transform.forward;
		
		Destroy(particle, 2f);
		
		// Shoot lasts until the arrow lands or expires and sets Idle.
		GameControl.MainGameControl.GameState = GameStates.Shoot;
		
		GetComponent<AudioSource>().PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Throw1"]);
		
		DisableArrow();
	}
	
	public void EnableArrow()
	{
		Arrow.gameObject.SetActive(true);
	}
	
	public void DisableArrow()
	{
		Arrow.gameObject.SetActive(false);
	}
	
	public void SetInMenu()
	{
		InMenu = true;		
	}
}
