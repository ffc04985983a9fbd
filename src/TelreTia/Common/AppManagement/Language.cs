namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// Languages of the user interface; the value is stored in the AppSetting "Language".
    /// </summary>
    public enum Language
    {
        English
    }
}
