/*
 * Declares a list adapter contract with a settable mMobileCellPosition and a swap of the items at
 * two positions.
 */
namespace Bill.Droid.Renderer.ListViewWithDragAndDrop
{
    public interface IDraggableListAdapter
    {
        int mMobileCellPosition { get; set; }

        void SwapItems(int from, int to);
    }
}
