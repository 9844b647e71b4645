using UnityEngine;

/// <summary>
/// Common base of the scene scripts.
/// </summary>
public class MonoBehaviourBase : MonoBehaviour
{
}
