/*
 * Shows a short-lived floating label or sprite that moves, scales and fades over LifeTime seconds,
 * then destroys its own object. Update advances Life and lerps Scale and TextColor, and OnGUI
 * draws with those values, reading the transform as screen fractions.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUIAnimElement1 : MonoBehaviour
{
    public GUISkin skin;
    public string Text = string.Empty;
    public float LifeTime = 2;
    public float FontSize = 0.04f;
    public float Life;
    float Scale;
    public float StartScale = 1, EndScale = 1;
    public Color StartTextColor = Color.white, EndTextColor = Color.white;
    Color TextColor;
    public bool UseTransformPosition =false;
    public Texture Background;
    public Vector3 Velocity = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        Life = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Life += Time.deltaTime;
        if (Life >= LifeTime)
            Destroy(gameObject);
        // With LifeTime 2 and Life 0.5, alpha is 0.25, a quarter of the way from start to end
        // scale and colour.
        float alpha = Life / LifeTime;
        Scale = Mathf.Lerp(StartScale, EndScale, alpha);
        TextColor = Color.Lerp(StartTextColor, EndTextColor, alpha);
        transform.position += Time.deltaTime * Velocity;
    }

    void OnGUI()
    {
        GUI.depth = 10;
        GUI.skin = skin;
        GUI.skin.label.fontSize = (int)(FontSize * Screen.width);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
       
        if (Background != null)
        {
            GUI.color = TextColor;
            GeneralHelper.DrawCenterTextureFactor(transform.position, Scale * transform.localScale, Background);
        }
        if (Text != null)
            if (Text != string.Empty)
            {
                // The text is centred on the position by shifting the box by half its size, and it
                // ignores Scale.
                GeneralHelper.DrawShadowTextFactor(transform.position - 0.5f * transform.localScale, transform.localScale, Text, TextColor);

            }
    }

}
