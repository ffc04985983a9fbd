namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A main window that follows the language, units, prices and security of the current user.
    /// </summary>
    public interface IUICustomize
    {
        event MessageEventHandler ShowMessage;

        void UpdateLanguage();

        void UpdateMU();

        void UpdatePrices();

        void UpdateSecurity();
    }
}
