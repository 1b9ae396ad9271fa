using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace Bill.Core
{
    /// <summary>
    /// Ties an object's lifetime to a page.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Disposes the object (when it is IDisposable) once the page leaves the navigation for
        /// good, i.e. when its parent is taken away; a later binding-context change does not.
        /// </summary>
        public static void DisposeOnContentPageDispose(object disposable, Page page)
        {
            if (!(disposable is IDisposable toDispose))
            {
                return;
            }

            void OnParentChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == nameof(Page.Parent) && page.Parent == null)
                {
                    page.PropertyChanged -= OnParentChanged;
                    toDispose.Dispose();
                }
            }

            page.PropertyChanged += OnParentChanged;
        }
    }
}
