/*
 * Platform contract that forces screen brightness to full or back to normal.
 */
namespace Bill.Business.Services.Abstract
{
    public interface IBrightnessManagement
    {
        void ForceBrightnessFull();
        void ForceBrightnessNormal();
    }
}
