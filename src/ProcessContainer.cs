using UnityEngine;

/// <summary>
/// The nail salon's progress bar (进度条); the old P007 scene only keeps a reference to it.
/// </summary>
public class ProcessContainer : MonoBehaviour
{
}
