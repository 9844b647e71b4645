using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// The game's settings: the language of its texts, English unless the asset says otherwise.
    /// </summary>
    public class SettingAsset : ScriptableObject
    {
        public SystemLanguage Language = SystemLanguage.English;
    }
}
