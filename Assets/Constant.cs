/*
 * Reads settings from PlayerPrefs. Sound and music count as on when the stored value is 0 or the
 * key is missing. Initialize sets TotalLevelsUnlock to 1 only when that key is absent.
 */
using UnityEngine;

public class Constant : MonoBehaviour {

    public static bool IsSoundOn()
    {
        if (PlayerPrefs.GetInt("IsSoundOn", 0) == 0)
            return true;
        else
            return false;
    }
    public static bool IsMusicOn()
    {
        if (PlayerPrefs.GetInt("IsMusicOn", 0) == 0)
            return true;
        else
            return false;
    }
    static void Initialize()
    {
        if (!PlayerPrefs.HasKey("TotalLevelsUnlock"))
            PlayerPrefs.SetInt("TotalLevelsUnlock", 1);
    }
}
