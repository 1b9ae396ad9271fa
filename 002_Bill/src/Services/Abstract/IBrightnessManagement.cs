namespace Bill.Services.Abstract
{
    public interface IBrightnessManagement
    {
        void ForceBrightnessFull();
        void ForceBrightnessNormal();
    }
}
