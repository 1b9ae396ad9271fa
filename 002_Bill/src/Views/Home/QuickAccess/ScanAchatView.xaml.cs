/*
 * Xamarin.Forms Frame code-behind whose only logic is building its XAML layout.
 */
using Bill.AttachedProperties;
using Bill.Business.Resources;
using System.CodeDom.Compiler;
using Xamarin.Forms;

namespace Bill.Views.Home.QuickAccess
{
    public partial class ScanAchatView : Frame
    {
        public ScanAchatView()
        {
            // Named child elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
