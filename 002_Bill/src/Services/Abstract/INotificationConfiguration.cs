namespace Bill.Business.Services.Abstract
{
    /// <summary>
    /// Callers use this to check notification permission and reach the settings.
    /// </summary>
    public interface INotificationConfiguration
    {
        bool IsNotificationEnabled();
        void GoToSetting();
    }
}
