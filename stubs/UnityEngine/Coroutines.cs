// Stand-in for Unity's yield instructions: Coroutine, WaitForSeconds and AsyncOperation (run by PlayerLoop).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal object m_wait;
        internal bool m_done;
        internal int m_resumeFrame;
        internal float m_resumeTime;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// Unity's AsyncOperation also has progress; only isDone exists here.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        public bool isDone { get { return m_done; } }
    }
}
