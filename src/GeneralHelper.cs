/*
 * Static drawing and math helpers for the immediate-mode GUI. Most drawing helpers read positions
 * and sizes as fractions of the screen and multiply them by Screen.width and Screen.height before
 * calling GUI.Label or GUI.DrawTexture. The shadow-text helpers draw a dark copy offset by 3
 * pixels before the coloured text, then leave GUI.color white.
 */
using UnityEngine;

public class GeneralHelper : MonoBehaviour
{
    public static float DeltaTime;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Pads minutes, seconds and hundredths to two digits each, so 75.456 seconds gives "01 : 15 :
    /// 45". Hours are dropped, because t.Minutes is only the minutes part.
    /// </summary>
    public static string TimeToString(System.TimeSpan t)
    {
        string min = t.Minutes.ToString();
        string sec = t.Seconds.ToString();
        string millisec = ((int)(t.Milliseconds / 10.0f)).ToString();
        if (min.Length < 2)
            min = "0" + min;
        if (sec.Length < 2)
            sec = "0" + sec;
        if (millisec.Length < 2)
            millisec = "0" + millisec;
        return min + " : " + sec + " : " + millisec;
    }

    public static void DrawShadowText(Rect rect, string text, Color color)
    {
        // Color.black has alpha 1, so the shadow is black at 70% of the text's alpha.
        GUI.color = 0.7f * Color.black * color.a;
        GUI.Label(new Rect(rect.x + 3, rect.y + 3, rect.width, rect.height), text);
        GUI.color = color;
        GUI.Label(rect, text);
        GUI.color = Color.white;
    }

    public static void DrawShadowTextFactor(Rect rect, string text, Color color)
    {
        GUI.color = 0.7f * Color.black * color.a;
        GUI.Label(new Rect(rect.x * Screen.width + 3, rect.y * Screen.height + 3, rect.width * Screen.width, rect.height * Screen.height), text);
        GUI.color = color;
        GUI.Label(new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height), text);
        GUI.color = Color.white;
    }

    public static void DrawShadowTextFactor(Vector2 pos, Vector2 size, string text, Color color)
    {
        GUI.color = 0.7f * Color.black * color.a;
        GUI.Label(new Rect(pos.x * Screen.width + 3, pos.y * Screen.height + 3, size.x * Screen.width, size.y * Screen.height), text);
        GUI.color = color;
        GUI.Label(new Rect(pos.x * Screen.width, pos.y * Screen.height, size.x * Screen.width, size.y * Screen.height), text);
        GUI.color = Color.white;
    }

    public static void DrawShadowTextFactorCenter(Vector2 pos, Vector2 size, string text, Color color)
    {
        GUI.color = 0.7f * Color.black * color.a;
        GUI.Label(new Rect((pos.x - 0.5f * size.x) * Screen.width + 3, (pos.y - 0.5f * size.y) * Screen.height + 3,
            size.x * Screen.width, size.y * Screen.height), text);
        GUI.color = color;
        GUI.Label(new Rect((pos.x - 0.5f * size.x) * Screen.width, ( pos.y - 0.5f * size.y) * Screen.height,
            size.x * Screen.width, size.y * Screen.height), text);
        GUI.color = Color.white;
    }

    /// <summary>
    /// Unlike the Factor variant, pos here is already in pixels while size is still a screen
    /// fraction.
    /// </summary>
    public static void DrawCenterTexture(Vector2 pos, Vector2 size, Texture t)
    {
        GUI.DrawTexture(new Rect(pos.x - 0.5f * size.x * Screen.width, pos.y - 0.5f * size.y * Screen.height,
            size.x * Screen.width, size.y * Screen.height), t);
    }

    public static void DrawCenterTextureFactor(Vector2 posFactor, Vector2 size, Texture t)
    {
        GUI.DrawTexture(new Rect((posFactor.x - 0.5f * size.x) * Screen.width, (posFactor.y - 0.5f * size.y) * Screen.height,
            size.x * Screen.width, size.y * Screen.height), t);
    }

    /// <summary>
    /// Draws count copies centred at posFactor, posFactor + delta and so on; a count of 0 or less
    /// draws nothing.
    /// </summary>
    public static void DrawTextureQueue(Vector2 posFactor, Vector2 size, Vector2 delta, int count, Texture t)
    {
        Vector2 pos = posFactor;
        for (int i = 0; i < count; i++)
        {
            GeneralHelper.DrawCenterTextureFactor(pos, size, t);
            pos += delta;
        }
    }

    public static void DropItems()
    {

    }

    /// <summary>
    /// Measures distance on the horizontal plane. The vectors are struct copies, so zeroing y
    /// leaves the caller's values unchanged.
    /// </summary>
    public static float HDistance(Vector3 v1, Vector3 v2)
    {
        v1.y = v2.y = 0;
        return Vector3.Distance(v1, v2);
    }

    public static bool RaycastAll(Ray r, float distance, out RaycastHit hit)
    {
        hit = new RaycastHit();
        RaycastHit[] hits = Physics.RaycastAll(r, distance);
        if (hits.Length > 0)
        {
            // Picks the nearest hit, since Physics.RaycastAll returns hits in no guaranteed order.
            // With no hits, it returns false and a default hit.
            float minDistance = distance;
            hit = hits[0];
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].distance < minDistance)
                {
                    minDistance = hits[i].distance;
                    hit = hits[i];
                }
            }
            return true;
        }
        return false;
    }
}
