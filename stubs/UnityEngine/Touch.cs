// Stand-in for Unity's Touch: one finger on a touch screen (the headless machine reports none; the mouse stands in as touch 0).
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
    }
}
