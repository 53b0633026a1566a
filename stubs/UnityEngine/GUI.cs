// Stand-in for Unity's immediate-mode GUI: keeps the colours and styles set on it; draws nothing, so no button is ever clicked.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;

        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}
