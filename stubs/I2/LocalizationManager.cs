// Stand-in for I2 Localization's LocalizationManager: the app's current language.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage;
    }
}
