/*
 * Draws a screen-space button with Unity's immediate-mode GUI and detects presses on it. The
 * transform's position and local scale are read as fractions of the screen, not world units, so
 * Update and OnGUI each turn them into a pixel rectangle every frame. Update sets Hover and a
 * one-frame Clicked flag that other scripts poll. OnGUI picks a background from Selected, Hover
 * and InActive, then layers Image, Text and Image2 on top. SlideDeltaPosition is shared by both
 * passes, and Reset reloads it to animate a slide-in.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class Button : MonoBehaviour
{
    public delegate void ButtonEvent();
    public event ButtonEvent ButtonClicked;
    [HideInInspector]
    public bool Selected = false;
    public Texture Background,BackgroundSelected,BackgroundClicked,Image,Image2;
    public Vector2 ImageOffset = Vector2.zero;
    /// <summary>
    /// Fraction of the button's own size that sits at transform.position; (0.5, 0.5) centres it and
    /// (0, 0) puts the top-left corner there.
    /// </summary>
    public Vector2 Origin = new Vector2(0.5f, 0.5f);
    public Vector2 ImageSize = Vector2.one;
    public int Depth = 10;
    public Color ImageColor = Color.white;
    public Color TextColor = Color.white;
    private float OverallSize = 1.0f;
    public bool Clickable = true;
    public bool Visible = true;
    [HideInInspector]
    public bool Hover,PreHover;
    [HideInInspector]
    public bool Clicked;
    [HideInInspector]
    public ButtonStates State = ButtonStates.Normal;
    public Vector2 SlideInitPosition = Vector2.zero;
    /// <summary>
    /// Offset in screen fractions added to the position in both passes; Reset loads it from
    /// SlideInitPosition and Update decays it toward zero.
    /// </summary>
    private Vector2 SlideDeltaPosition = Vector2.zero;
    public bool ClickOnGrow = false;
    public float SlideSpeed = 4f;
    private float Aspect;
    public bool InActive;
    public AudioClip ClickSound;
    public bool SlideIn;
    public float FontSize = 0.02f;
    public string Text;
    public Vector2 TextBoxScale = Vector2.one;
    public Vector2 TextOffsetPos = Vector2.zero;
    public TextAnchor TextAlign = TextAnchor.MiddleCenter;
    public GUISkin Skin;
    [HideInInspector]
    public Menu MotherMenu;
    public Button()
    {
        // Subscribes the empty Test handler, so ButtonClicked holds at least one handler when
        // Update raises it.
        this.ButtonClicked += this.Test;
    }


    public void Test()
    {
    }

    void Start()
    {
        Hover = false;
        Aspect = (Screen.width) / (Screen.height);
    }

    // Update is called once per frame
    void Update()
    {
        float dt = Time.deltaTime;

        // Each frame removes SlideSpeed*dt of the remaining offset. With speed 4 at 50 fps (dt
        // 0.02) it shrinks by 8% per frame, so the button eases into place without quite reaching
        // zero.
        if (SlideIn)
            SlideDeltaPosition = SlideDeltaPosition - SlideSpeed * dt * SlideDeltaPosition;
        // Screen x of the left edge. With position x 0.5, scale x 0.2, Origin x 0.5 and an
        // 800-pixel width, 400 - 80 gives 320, and the rect is 160 pixels wide.
        float startPosX = (transform.position.x + SlideDeltaPosition.x) * Screen.width
            - Origin.x * transform.localScale.x * Screen.width;
        float startPosY = (transform.position.y + SlideDeltaPosition.y) * Screen.height 
            - Origin.y * transform.localScale.y * Screen.height;
        Rect r = new Rect(startPosX, startPosY, transform.localScale.x * Screen.width, transform.localScale.y * Screen.height);
        // Cleared every frame, so a press shows as Clicked only in the frame it happens.
        Clicked = false;
        if (Clickable && !InActive)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    Vector2 mousePos = Input.touches[0].position;
                    // Input reports y from the bottom while GUI rects measure from the top, so y
                    // is flipped before the hit test.
                    mousePos.y = Screen.height - mousePos.y;
                    Hover = false;
                    if (r.Contains(mousePos))
                    {
                        Hover = true;
                    }
                }
                else
                {
                    // With no single touch, a finger that was last over the button counts as
                    // released on it. Clicked is set for this frame, but ButtonClicked is not
                    // raised on this path.
                    if (Hover)
                    {
                        Clicked = true;
                        Hover = false;
                    }
                }

            }
            else
            {
                Vector2 mousePos = Input.mousePosition;
                mousePos.y = Screen.height - mousePos.y;
                Hover = false;
                if (r.Contains(mousePos))
                {
                    Hover = true;
                    if (Input.GetMouseButtonDown(0))
                    {
                        Clicked = true;
                        ButtonClicked();
                    }
                }
            }
        }
    }

    public void Reset()
    {
        Clicked = false;
        Hover = false;
        PreHover = false;
        OverallSize = 1f;
        State = ButtonStates.Normal;
        Selected = false;
        if (SlideIn)
            SlideDeltaPosition = SlideInitPosition;
    }

    void OnGUI()
    {
        GUI.depth = Depth;
        if (Skin != null)
            GUI.skin = Skin;
        // The label style is changed on the shared skin, so it also affects later labels drawn
        // with that skin. With FontSize 0.02 on an 800-pixel-wide screen the font is 16 pixels.
        GUI.skin.label.fontSize = (int)(OverallSize * FontSize * Screen.width);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        if (Visible)
        {
            Vector2 size = OverallSize * transform.localScale;
            float startPosX = (transform.position.x + SlideDeltaPosition.x) * Screen.width 
                - Origin.x * size.x * Screen.width;
            float startPosY = (transform.position.y + SlideDeltaPosition.y) * Screen.height 
                - Origin.y * size.y * Screen.height;
            Rect r = new Rect(startPosX, startPosY, size.x * Screen.width, size.y * Screen.height);
            GUI.color = Color.white;
            if (InActive)
            {
                // Multiplying a Color by 0.8 scales alpha too, so an inactive button is both
                // darker and slightly see-through.
                GUI.color = Color.white * 0.8f;
            }
            Texture tex = Background;
            if (Selected)
            {
                tex = BackgroundSelected;
            }
            if (!InActive && Hover)
            {
                tex = BackgroundClicked;
            }
            if (tex != null)
                GUI.DrawTexture(r, tex);
            GUI.color = ImageColor;
            if (InActive)
            {
                GUI.color = ImageColor * 0.8f;
            }
            if (Image != null)
            {
                startPosX = (transform.position.x + SlideDeltaPosition.x + ImageOffset.x) * Screen.width
                - Origin.x * ImageSize.x * size.x * Screen.width;
                startPosY = (transform.position.y + SlideDeltaPosition.y + ImageOffset.y) * Screen.height
                - Origin.y * ImageSize.y * size.y * Screen.height;
                r = new Rect(startPosX, startPosY, size.x * ImageSize.x * Screen.width, size.y * ImageSize.y * Screen.height);
                GUI.DrawTexture(r, Image);
            }
            if (Text != null)
            {
                if (Text != string.Empty)
                {
                    GUI.color = TextColor;
                    if (InActive)
                    {
                        GUI.color = TextColor * 0.8f;
                    }
                    startPosX = (transform.position.x + SlideDeltaPosition.x) * Screen.width
                    - Origin.x * size.x * Screen.width;
                    startPosY = (transform.position.y + SlideDeltaPosition.y) * Screen.height
                    - Origin.y * size.y * Screen.height;
                    r = new Rect(startPosX, startPosY, size.x * Screen.width, size.y * Screen.height);
                    GUI.skin.label.alignment = TextAlign;
                    // TextOffsetPos moves the text box by screen fractions, and TextBoxScale
                    // resizes it relative to the button rect.
                    GeneralHelper.DrawShadowText(new Rect(r.x + TextOffsetPos.x * Screen.width, r.y + TextOffsetPos.y * Screen.height,
                        TextBoxScale.x * r.width, TextBoxScale.y * r.height), Text, GUI.color);

                }
            }
            GUI.color = Color.white;
            if (Image2 != null)
            {
                // Image2 takes the image size but no ImageOffset, and is drawn last in plain white
                // on top of everything else.
                startPosX = (transform.position.x + SlideDeltaPosition.x) * Screen.width
                - Origin.x * ImageSize.x * size.x * Screen.width;
                startPosY = (transform.position.y + SlideDeltaPosition.y) * Screen.height
                - Origin.y * ImageSize.y * size.y * Screen.height;
                r = new Rect(startPosX, startPosY, size.x * ImageSize.x * Screen.width, size.y * ImageSize.y * Screen.height);
                GUI.DrawTexture(r, Image2);
            }
        }
    }

    public void DestroyUIElement()
    {
        // Disabling first stops Update and OnGUI from running again before Destroy takes effect at
        // the end of the frame.
        enabled = false;
        Destroy(gameObject);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
