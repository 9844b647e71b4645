// Stand-in for Unity's KeyCode: the keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, A = 97, C = 99, D = 100, S = 115, X = 120
    }
}
