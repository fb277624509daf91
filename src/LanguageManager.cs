using UnityEngine;

/// <summary>
/// The language chosen on the splash screen as a Language, for the dialogue scripts that read
/// LanguageManager. It follows SplashScreenManager.setLanguage, so every dialogue speaks the same
/// language; Bahasa Malaysia until English is chosen.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public static Language language
    {
        get { return SplashScreenManager.setLanguage == "English" ? Language.English : Language.BahasaMalaysia; }
    }
}

public enum Language
{
    BahasaMalaysia,
    English
}
