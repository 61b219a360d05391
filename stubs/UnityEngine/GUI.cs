// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI. Nothing is rendered;
// each frame's draws are recorded so the host can print what the screen shows. See README.md.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool richText;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin current;
        public static int depth;
        public static Color color = Color.white;

        /// <summary>Setting null brings the default skin back.</summary>
        public static GUISkin skin
        {
            get => current ?? defaultSkin;
            set => current = value;
        }

        static void Add(Rect rect, string text, Texture texture) =>
            Player.draws.Add(new Player.Draw { depth = depth, text = text, texture = texture?.name, rect = rect, color = color });

        public static void Label(Rect position, string text) => Add(position, text, null);
        public static void Label(Rect position, string text, GUIStyle style) => Add(position, text, null);
        public static void DrawTexture(Rect position, Texture image) => Add(position, null, image);
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) => Add(position, null, image);

        /// <summary>True in the frame the pointer is pressed inside it.</summary>
        public static bool Button(Rect position, string text)
        {
            Add(position, text, null);
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }
    }
}
