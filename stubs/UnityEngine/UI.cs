// Stand-in for the Unity engine: the UI components the scripts touch.
namespace UnityEngine.UI {
    public sealed class Text : Behaviour {
        public string text { get; set; } = string.Empty;
    }

    public sealed class Image : Behaviour {
        public Sprite sprite { get; set; }
    }

    public sealed class CanvasScaler : Behaviour {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }
}
