using UnityEngine;

/// <summary>
/// Fills its UILabel with the text of a StringsTemplate key, and tells which key it shows.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class LabelAdapter : MonoBehaviour
{
    public string StringKey = string.Empty;

    void Start()
    {
        if (StringKey != string.Empty)
            GetComponent<UILabel>().text = StringsTemplate.Tem(StringKey).text;
    }

    public string GetStringKey()
    {
        return StringKey;
    }
}
