// Stand-in for Unity's UnityEngine.EventSystems and UnityEngine.Rendering namespaces: the game only names them in using lines, so each holds one basic type.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
