namespace TORVILOR
{
    /// <summary>
    /// Reader of the game's SettingAsset.
    /// </summary>
    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
    }
}
