using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// Reads the settings asset TAsset, loaded once from Resources under its type name.
    /// </summary>
    public abstract class IScriptableObjectReader<TReader, TAsset> where TAsset : UnityEngine.ScriptableObject
    {
        private static TAsset sAsset;

        public static TAsset ScriptableObject
        {
            get
            {
                if (sAsset == null)
                {
                    sAsset = Resources.Load<TAsset>(typeof(TAsset).Name);
                }
                return sAsset;
            }
        }
    }
}
