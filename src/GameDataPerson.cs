/*
 * Stores the chosen figure number and a love-letter flag in PlayerPrefs and keeps a few static
 * values for the session.
 */
using UnityEngine;

public class GameDataPerson : Singleton<GameDataPerson>
{
    public static int chooseManIndex = 0;

    public static string lovelrtterName = string.Empty;

    public static bool fromMainToP022 = false;
    
    public void SaveManIndex(int index)
    {
        PlayerPrefs.SetInt("Man", index);
    }
    
    public int GetManIndex()
    {
        // If nothing has been saved yet, this returns 2.
        return PlayerPrefs.GetInt("Man", 2);
    }

    public bool HaveLovelrtter()
    {
        // Only a stored value of exactly 1 counts as having one. A missing key reads as 0, which
        // gives false.
        int num = PlayerPrefs.GetInt("Lovelrtter");
        if (num == 1)
            return true;
        else
            return false;
    }

    public void SaveLovelrtter(int num)
    {
        PlayerPrefs.SetInt("Lovelrtter", num);
    }
}
