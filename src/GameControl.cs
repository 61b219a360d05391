/*
 * Runs one level's rules. Start keeps the scene object named Level plus the saved level number
 * among Level0 to Level9, hides the others, takes its time, arrow and score limits, and shows a
 * hint and the GameUI menu. Update recomputes remaining time and targets hit, and judges the
 * outcome only while GameState is Idle, which arrows set after landing or expiring. A result leads
 * to WaitBeforeEnd and, 3 s later, the result menu and End.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

//GameControl
public class GameControl : MonoBehaviour {
	
	public static GameControl MainGameControl;
	
	//GameSate
	
	[HideInInspector]
	public GameStates GameState;
	[HideInInspector]
	public float StateStartTime;
	
	//OtherVars
	[HideInInspector]
	public ResultStates GameResult;
	
	//Vars
	[HideInInspector]		
	public int CurrentScore;
	
	[HideInInspector]
	public int MinScoreToWin;
	
	[HideInInspector]
	public float MaxTime;	
	[HideInInspector]
	public float RemainingTime;	
	
	[HideInInspector]
	public int ArrowCount;
	
	[HideInInspector]
	public List<TargetObject> Targets;
	
	[HideInInspector]
	public int HitCount;
	
	[HideInInspector]
	public float GameStartTime;
	
	public int LevelNum;
	
	
	[HideInInspector]
	public GameUI MainGameUI;
	
	[HideInInspector]
	public LevelInfo CurrentLevel = null;
	
	void Awake()
	{
		MainGameControl = this;		
		
		// Created in Awake, before any Start runs; this file only reads the list.
		Targets = new List<TargetObject>();
	}
	
	// Use this for initialization
	void Start () {
		StateStartTime = Time.time;
		GameState = GameStates.Gameplay;
		
		
		GameStartTime=Time.time;
		
		MaxTime = 60f;
		ArrowCount = 10;
		MinScoreToWin = 400;	
		
		CurrentLevel = null;
		
		//get current level
		LevelNum = StorageData.MainStorageData.LevelNum;
		for(int i=0; i<10; i++)
		{
			GameObject obj = GameObject.Find("Level"+i.ToString());
			
			if(obj!=null)
			{
				if(i==LevelNum)
				{
					CurrentLevel = obj.GetComponent<LevelInfo>();
					CurrentLevel.transform.position = Vector3.zero;
				}
				else
					obj.SetActive(false);
			}
		}
		
		// The level's values replace the defaults set above.
		MaxTime = CurrentLevel.MaxTime;
		ArrowCount = CurrentLevel.StartArrowNum;
		MinScoreToWin = CurrentLevel.MinScoreToWin;
		
		
		
		if(GlobalContent.MainGlobalContent.MainDebugOptions.ShowHud)
		{
			// A time limit adds 2 to the hint index and a score goal adds 1, so a timed level with
			// a score goal shows UIHints[3].
			if(MaxTime==0f)
			{
				if(MinScoreToWin==0)
				{
					Instantiate(GlobalContent.MainGlobalContent.UIHints[0]);
				}
				else
				{
					Instantiate(GlobalContent.MainGlobalContent.UIHints[1]);
				}
			}
			else
			{
				if(MinScoreToWin==0)
				{
					Instantiate(GlobalContent.MainGlobalContent.UIHints[2]);
				}
				else
				{
					Instantiate(GlobalContent.MainGlobalContent.UIHints[3]);
				}
			}
		}
		
		MainGameUI = (GameUI)MenuControl.GeneralMenuControl.ShowMenu("GameUI");
		
		if(!GlobalContent.MainGlobalContent.MainDebugOptions.ShowHud)
		{
			MainGameUI.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		RemainingTime = MaxTime-(Time.time-GameStartTime);
		// A MaxTime of 0 pins RemainingTime at 0, so timeless levels are judged in a branch
		// without the time check; MaxTime 60 after 70 s gives −10, clamped to 0.
		RemainingTime = Mathf.Clamp(RemainingTime, 0f, MaxTime);
		
		// Counts distinct targets hit at least once, not total hits.
		HitCount = 0;
		int i;
		for(i=0; i<Targets.Count; i++)
			if(Targets[i].HitNum>0)
				HitCount++;

		
		switch(GameState)
		{
			case GameStates.Idle:				
				
				if(MaxTime==0f)
				{
					if(MinScoreToWin==0)
					{
						// With no score goal the aim is to hit every target; an empty Targets list
						// counts as all hit.
						if(HitCount == Targets.Count)
							GameResult = ResultStates.Win;
			
						else if(ArrowCount<=0)
							GameResult = ResultStates.LoseArrow;	
					}
					else
					{
						if(CurrentScore>=MinScoreToWin)
							GameResult = ResultStates.Win;
	
						else if(ArrowCount<=0)					
							GameResult = ResultStates.LoseArrow;
					}
				}
				else
				{
					if(MinScoreToWin==0)
					{
						if(HitCount == Targets.Count)
							GameResult = ResultStates.Win;
			
						else if(ArrowCount<=0 || RemainingTime<=0f)					
							GameResult = ResultStates.LoseArrow;	
					}
					else
					{
						if(CurrentScore>=MinScoreToWin)
							GameResult = ResultStates.Win;
		
						else if(ArrowCount<=0 || RemainingTime<=0f)
							GameResult = ResultStates.LoseArrow;
					}	
					
				}
			
				// Any result other than Unkonwn ends play, and Win1 plays whatever the result.
				if(GameResult!=ResultStates.Unkonwn)
				{
					
					SoundGallery.PlaySound("Win1");	
					
					GameState = GameStates.WaitBeforeEnd;
					StateStartTime = Time.time;	
					
				}
				
				break;	
				
			case GameStates.WaitBeforeEnd:
			
				if(Time.time > StateStartTime+3f)
				{
					MainGameUI.gameObject.SetActive(false);
					InputControl.CurrentInput.gameObject.SetActive(false);
					
					if(GameResult == ResultStates.Win)
						MenuControl.GeneralMenuControl.ShowMenu("LevelPassMenu");
					else if(GameResult == ResultStates.LoseArrow)
						MenuControl.GeneralMenuControl.ShowMenu("LoseMenu");
					else if(GameResult == ResultStates.LoseTime)
						MenuControl.GeneralMenuControl.ShowMenu("LoseMenu");
					
					GameState = GameStates.End;
					StateStartTime = Time.time;		
				}
				
				
				
				break;
		}
	}
	
	public void GiveScorePoint(int score, Vector3 pos)
	{	
		CurrentScore+=score;
		
		GameObject go = Instantiate(GlobalContent.MainGlobalContent.ScoreUIText1);
		GUIAnimElement1 ae = go.GetComponent<GUIAnimElement1>();
		
		ae.Text = ("+"+score.ToString());
		
		Vector3 screenPoint = CameraControl.MainCamera.GetComponent<Camera>().WorldToScreenPoint(pos);	
		// Screen pixels count y from the bottom, so y is flipped and both axes become fractions:
		// on 1920×1080 a point at (960, 810) gives (0.5, 0.25), then 0.19 after the 0.06 lift.
		screenPoint.y = Screen.height-screenPoint.y;
		
		screenPoint.x = screenPoint.x/Screen.width;
		screenPoint.y = screenPoint.y/Screen.height-0.06f;
		
		ae.transform.position = screenPoint;
	}
	
}
