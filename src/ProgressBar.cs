/*
 * Draws a bar with the immediate-mode GUI whose filled part eases toward Amount over time. The
 * object's position and scale are read as fractions of the screen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ProgressBar : MonoBehaviour
{
    public Texture BarBack1;
    public Texture Bar1;

    public bool Vertical;

    public Color StartColor = Color.white;
    public Color EndColor = Color.white;

    [HideInInspector]
    public float Amount = 0.5f;
    [HideInInspector]
    public float TempAmount = 0.5f;
    void Start()
    {
        TempAmount = Amount;
    }

    void Update()
    {
        // Closes a deltaTime share of the gap each frame: at Amount 1, TempAmount 0.5 and 0.02 s,
        // it becomes 0.51.
        TempAmount += Time.deltaTime * (Amount - TempAmount);
    }

    void OnGUI()
    {
        GUI.depth = 7;
        // Position is the bar's centre; subtracting half the scale gives the top-left corner, e.g.
        // position 0.5 and width 0.4 start at 0.3 of the screen width.
        Vector3 tempPos = transform.position - 0.5f * transform.localScale;
        GUI.DrawTexture(new Rect(tempPos.x * Screen.width, tempPos.y * Screen.height, transform.localScale.x * Screen.width, transform.localScale.y * Screen.height), BarBack1);
       
        GUI.color = EndColor;
        // Width, or height for a vertical bar, and the texture coordinates both scale by
        // TempAmount, so the fill is cropped rather than stretched; vertical bars grow up from the
        // bottom edge.
        if (!Vertical)
            GUI.DrawTextureWithTexCoords(new Rect(tempPos.x * Screen.width, tempPos.y * Screen.height, transform.localScale.x * TempAmount * Screen.width, transform.localScale.y * Screen.height), Bar1, new Rect(0, 0, TempAmount, 1));
        else
            GUI.DrawTextureWithTexCoords(new Rect(tempPos.x * Screen.width, (tempPos.y + transform.localScale.y * (1 - TempAmount)) * Screen.height, transform.localScale.x * Screen.width, transform.localScale.y * TempAmount * Screen.height), Bar1, new Rect(0, 0, 1, TempAmount));
       
        GUI.color = Color.white;
     
    }
}
