using UnityEngine;
//InputControl
public class InputControl : MonoBehaviour {
	
	/// <summary>
	/// Reads the pointer for the archer: HoldAim while it is held (on Android, one touch), and
	/// TargetPosition, the world point under it.
	/// </summary>
	public static InputControl CurrentInput;
	[HideInInspector]
	public bool HoldAim;
	[HideInInspector]
	public Vector3 TargetPosition;
	
	// A miss aims at a point this far along the camera's ray.
	public float FarDistance = 100f;
	
	bool wasHeld, pressOnField;
	
	void Awake() {
		CurrentInput = this;
	}
	
	// Update is called once per frame
	void Update () {
		bool android = Application.platform == RuntimePlatform.Android;
		bool held = android ? Input.touchCount==1 : Input.GetMouseButton(0);
		// A press that starts on a HUD button is that button's, not a draw of the bow.
		if(held && !wasHeld)
			pressOnField = !OverHudButton();
		wasHeld = held;
		HoldAim = held && pressOnField;
		
		// With no touch, the last aim stays.
		if(android && !held)
			return;
		Vector3 pointer = android ? (Vector3)Input.touches[0].position : Input.mousePosition;
		Ray ray = CameraControl.MainCamera.GetComponent<Camera>().ScreenPointToRay(pointer);
		RaycastHit hit;
		if(GeneralHelper.RaycastAll(ray, FarDistance, out hit))
			TargetPosition = hit.point;
		else
			TargetPosition = ray.origin + FarDistance*ray.direction;
	}
	
	bool OverHudButton()
	{
		foreach(Button b in GameControl.MainGameControl.MainGameUI.ButtonsList.Values)
			if(b.Hover && b.Clickable && b.gameObject.activeInHierarchy)
				return true;
		return false;
	}
}
