/*
 * Shows an info dialog with close, social page, feedback email and rate buttons. ShowDialog
 * instantiates the prefab and uses the InfoDialog component already on it, so the prefab must
 * carry that component. SuperAwake swaps the social button icon when the language setting is
 * Chinese. SuperStart makes a click on the mask close the dialog. OnButtonClick works out which
 * button was pressed from the name of UIButton.current.
 */
using UnityEngine;

public class InfoDialog : PopupBoxBase
{
    protected NGUIEventDelegate maskDelegate = null;

    public static void ShowDialog()
    {
        GameObject prefab = Common.InstantiateDump("UI/InfoDialog", GameObject.Find("UI Root"),true);
        // Puts the dialog at a fixed depth of -600 on the z axis under the UI root.
        prefab.transform.localPosition = new Vector3(0,0,-600);
        InfoDialog infoDialog = prefab.GetComponent<InfoDialog>();
        
        infoDialog.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        string language = TORVILOR.SettingReader.ScriptableObject.Language.ToString().ToLower();
        // The language enum is lower-cased, so only a value that prints as "chinese" swaps the
        // icons; other languages keep the prefab's default.
        if (language == "chinese") {
            UIButton btn1 = WJUtils.FindComponent<UIButton> (gameObject, "ButtonFacebook");
            WJUtils.FindGameObjectByNameInAllChildren (btn1.gameObject, "icon_Ch").SetActive (true);
            WJUtils.FindGameObjectByNameInAllChildren (btn1.gameObject, "icon_Eng").SetActive (false);
        } 
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        
        maskDelegate = WJUtils.FindComponent<NGUIEventDelegate>(gameObject, "mask");
        maskDelegate.OnSingleClick += OnClickMask;
    }
    
    protected void OnClickMask(NGUIEventDelegate sender)
    {
        Hide();
    }

    public void OnButtonClick()
    {
        // Which button was pressed comes only from its object name, so renaming a button in the
        // prefab silently stops it from responding.
        string btnName = UIButton.current.name;

        if(btnName == "ButtonClose")
        {            
            Hide();
        }
        else if( btnName == "ButtonFacebook" )
        {
            Common.PlaySoundEffect("Common:003");
            WJUtils.OpenURL("http://www.facebook.com/ExampleGameStudio");
        }         
        else if( btnName == "ButtonEmail" )
        {
            Common.PlaySoundEffect("Common:003");
            // Address and subject travel as one string split by a pipe, with the app version
            // appended to the subject.
            WJUtils.SendEMail("contact@studio.example" +"|"+"Feedback about Cheerleader Superstar!(Android) V" + WJUtils.GetThisAppVerName ());
        }   
        else if (btnName == "ButtonRate")
        {
            Common.PlaySoundEffect("Common:003");
            WJUtils.PromptForRating("", "If you like this game please rate it to keep free updates coming. Thanks!", "https://play.google.com/store/apps/details?id=com.example.cheercaptain", false);
        }
    }
}
