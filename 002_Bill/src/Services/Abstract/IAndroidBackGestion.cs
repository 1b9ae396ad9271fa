namespace Bill.Services.Abstract
{
    public interface IAndroidBackGestion
    {
        void BackGestionAndroid();
    }
}
