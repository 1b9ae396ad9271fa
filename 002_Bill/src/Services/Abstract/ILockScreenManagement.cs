/*
 * Turns prevention of the automatic screen lock on or off.
 */
namespace Bill.Business.Services.Abstract
{
    public interface ILockScreenManagement
    {
        void PreventLockScreen(bool value);
    }
}
