/*
 * Contract for a view that reports scroll offsets and adapts to a header height.
 */
using System;
namespace Bill.Controls.Containers
{
    public interface ICollapsibleControlTrigger
    {
        event EventHandler<double> OnContentScroll;
        void UpdateViewOnCollapsibleHeaderDefined(double headerHeight);
    }
}
