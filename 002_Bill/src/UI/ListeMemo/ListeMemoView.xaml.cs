/*
 * Code-behind for a XAML-compiled tab content view that adds no logic beyond building its markup.
 */
using Bill.Configuration;
using Bill.Data;
using Bill.Enums;
using Bill.Messages;
using Bill.UI.Model;
using Bill.Utils;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.ListeMemo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListeMemoView : Controls.Navigation.TabContentView
    {
        public ListeMemoView()
        {
            // Builds the elements defined in XAML, which exist only after this call.
            InitializeComponent();
        }
    }
}
