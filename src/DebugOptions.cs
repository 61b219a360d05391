using UnityEngine;
//DebugOptions
public class DebugOptions : MonoBehaviour {
	
	/// <summary>
	/// Plain switches. GameControl reads ShowHud to decide whether hints and the game UI appear.
	/// </summary>
	public bool ShowFps = false;
	public bool ShowAIInfo = false;
	public bool ShowJoystick = true;
	public bool ShowHud = true;
	
	public bool EnableMusic = true;

	// Start is called before the first frame update
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
