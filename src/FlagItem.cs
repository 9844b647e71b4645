/*
 * Flag entries for a country list: FlagData pairs a country template with its index, and FlagItem
 * finds its icon, name label and selection marker on Awake and turns the DragObject click into its
 * own Onclick event carrying itself.
 */
using UnityEngine;

public class FlagData
{
    public int index;
    public CountryTemplate ctt = new CountryTemplate();
    public FlagData(CountryTemplate ct,int ii)
    {
        ctt = ct;
        index = ii;
    }
}

public class FlagItem : MonoBehaviour
{
    public delegate void EventNormal(FlagItem flagItem);
    public event EventNormal Onclick;

    [HideInInspector]
    public UISprite flag;
    [HideInInspector]
    public UILabel nameNation;

    [HideInInspector]
    public GameObject mSelected;

    [HideInInspector]
    public string  key;

    protected int index;

    private void Awake()
    {
        flag = WJUtils.FindComponent<UISprite>(gameObject, "Icon");
        nameNation = WJUtils.FindComponent<UILabel>(gameObject, "Country");
        mSelected = WJUtils.FindGameObjectByName(gameObject, "Selected");
        gameObject.GetComponent<DragObject>().OnClick += OnFlagClick;
    }

    /// <summary>
    /// Listeners receive this FlagItem itself; when none are attached the click does nothing
    /// further.
    /// </summary>
    protected bool OnFlagClick(DragObject sender)
    {
        if (Onclick != null)
            Onclick(this);

        return false;
    }

    //赋值 - 更多。。弹板
    private void OnDataChanged(FlagData fd)
    {
        flag.spriteName = fd.ctt.Icon;
        index = fd.index;

        // The setting language is lowercased before the comparison, so only a value naming Chinese
        // picks the Chinese name, and every other language falls back to the English name.
        string lang = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();
        if (lang == "chinese")
        {
            nameNation.text = (fd.ctt.Chinesename);
        }
        else
        {
            nameNation.text = (fd.ctt.Englishname);
        }
        key = fd.ctt.key;
    }
}
