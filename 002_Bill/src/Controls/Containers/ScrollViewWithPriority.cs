/*
 * Declares a ScrollView subclass whose empty constructor and regions add nothing beyond the base
 * class.
 */
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public class ScrollViewWithPriority : ScrollView
    {
        #region Public variables

        #endregion

        #region Events

        #endregion
        public ScrollViewWithPriority() 
        {

        }
    }
}
