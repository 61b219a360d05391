using UnityEngine;
//TargetObject
public class TargetObject : MonoBehaviour {
	
	/// <summary>
	/// A target of the level. Its face lies in its local x and y, Radius from its centre.
	/// </summary>
	public bool StickArrow = true;
	public bool ZoomOnHitPoint = true;
	public float Radius = 1f;
	public int MaxScore = 100;
	
	[HideInInspector]
	public int HitNum;
	
	// Use this for initialization
	void Start () {
		GameControl.MainGameControl.Targets.Add(this);
	}
	
	public void Hit(Vector3 point)
	{
		HitNum++;
		
		// The hit as -1..1 of the radius. Scores run in tens, MaxScore at the centre and 0 at the
		// rim.
		Vector3 offset = (Quaternion.Inverse(this.transform.rotation) * (point - this.transform.position)) / Radius;
		float nearness = 1f - Mathf.Clamp01(new Vector2(offset.x, offset.y).magnitude);
		GameControl.MainGameControl.GiveScorePoint(10*Mathf.RoundToInt(nearness*MaxScore/10f), point);
		
		// The HUD's y runs down the screen.
		GameControl.MainGameControl.MainGameUI.ShowHitPoint(new Vector3(offset.x, -offset.y, 0f));
		GameControl.MainGameControl.MainGameUI.TargetCountColorTime = 1f;
	}
}
