namespace Bill.Business.Services.Abstract
{
    /// <summary>
    /// Callers use this to check notification permission and reach the settings.
    /// </summary>
    public interface INotificationConfiguration
    {
        bool IsNotificationEnabled();
        void GoToSetting();

        /// <summary>
        /// The name other callers (and the Android head) give to the same settings page.
        /// </summary>
        void GoToOSSettings() => GoToSetting();
    }
}
