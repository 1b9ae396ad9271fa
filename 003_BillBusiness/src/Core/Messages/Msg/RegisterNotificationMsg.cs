using System;

namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// Asks the platform to register for notifications (the native prompt); the action runs once
    /// the user answered it.
    /// </summary>
    public class RegisterNotificationMsg
    {
        public Action OnNativeNotificationAnsweredAction { get; }

        public RegisterNotificationMsg(Action onNativeNotificationAnsweredAction)
        {
            OnNativeNotificationAnsweredAction = onNativeNotificationAnsweredAction;
        }
    }
}
