/*
 * Shows a randomly picked image with a progress bar that fills at 0.1 per second, a fixed timer
 * rather than real load progress. After about ten seconds it loads the current season's scene.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{

    /// <summary>
    /// Holds the last instance to run Awake.
    /// </summary>
    public static LoadingScreen MainLoadingScreen;
    public Texture Squares;
    public Texture[] Imagess;
#region Awake & Start
    void Awake()
    {
        MainLoadingScreen = this;
    }
    // Use this for initialization
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so the index always falls inside
        // Imagess.
        ImageNum = Random.Range(0, Imagess.Length);
    }
#endregion

    #region Update
    int ImageNum;
    float LoadProgress = 0f;
    // Update is called once per frame
    void Update()
    {
        LoadProgress += 0.1f * Time.deltaTime;
        if (LoadProgress >= 1)
        {
            LoadProgress = 1;
            Application.LoadLevel(GlobalContent.MainGlobalContent.LevelPackInfos[StorageData.MainStorageData.SeasonNum].SceneName);
        }
    }
    #endregion

    #region OnGUI
    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0,0,1f*Screen.width, 1f*Screen.height),Imagess[ImageNum]);
        GUI.color = Color.black;
        // A black track is drawn first, then a white fill whose width scales with LoadProgress.
        GUI.DrawTexture(new Rect(0.3f * Screen.width, 0.8f * Screen.height, 0.4f * Screen.width, 0.02f * Screen.height), Squares);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(0.3f * Screen.width, 0.8f * Screen.height, LoadProgress*0.4f * Screen.width, 0.02f * Screen.height), Squares);
    }
    #endregion
}
