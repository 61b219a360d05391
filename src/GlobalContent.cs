/*
 * Holds scene-wide content that other scripts share: level and pack data, bows, arrows, UI prefabs
 * and debug options.
 */
using UnityEngine;

public class GlobalContent : MonoBehaviour
{
    public LevelInfo[] LevelInfos;
    public LevelPackInfo[] LevelPackInfos;
    public Bow[] Bows;
    public ArrowProjectile[] Arrows;
    public GameObject ScoreUIText1;
    public GameObject[] UIHints;
    public Texture TargetIndicator1;
    public DebugOptions MainDebugOptions;
    /// <summary>
    /// Set in Awake, so other scripts can read it from Start onward.
    /// </summary>
    public static GlobalContent MainGlobalContent;
    // Use this for initialization
    void Awake()
    {
        MainGlobalContent = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
