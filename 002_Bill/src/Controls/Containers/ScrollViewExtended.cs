/*
 * Extends ScrollView with swipe start and end events that callers raise through two methods. Each
 * method also toggles the enclosing RefreshView, so pull-to-refresh stays off while a swipe is in
 * progress.
 */
using System;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public class ScrollViewExtended : ScrollView
    {
        #region public variables

        #endregion

        #region Events

        public event EventHandler OnSwipingStarted;
        public event EventHandler OnSwipingEnded;

        #endregion

        public ScrollViewExtended()
        {

        }

        public void InvokeOnSwipingStarted()
        {
            // Refresh is switched off before the event fires, so handlers already run with it
            // disabled.
            ManageParentPullToRefresh(false);
            OnSwipingStarted?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeOnSwipingEnded()
        {
            // Refresh is turned back on before handlers hear that the swipe ended.
            ManageParentPullToRefresh(true);
            OnSwipingEnded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disable/Enable from parent to avoid interactions
        /// </summary>
        /// <param name="isEnabled"></param>
        private void ManageParentPullToRefresh(bool isEnabled)
        {
            var parentPullToRefresh = this.GetContainingView<RefreshView>();
            // Without an enclosing RefreshView, the methods only raise their events.
            if (parentPullToRefresh != null)
            {
                parentPullToRefresh.IsEnabled = isEnabled;
            }
        }
    }
}
