// Stand-in for Unity's UnityEngine.Events delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
