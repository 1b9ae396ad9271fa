/*
 * Platform hook for handling Android back navigation.
 */
namespace Bill.Business.Services.Abstract
{
    public interface IAndroidBackGestion
    {
        void BackGestionAndroid();
    }
}
