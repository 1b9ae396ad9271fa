using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Bill.Data;
using Bill.Data.Network;
using Bill.Extensions;
using Bill.Helpers;
using Bill.Localization;
using Bill.Models;
using Bill.Models.FileAttente;
using Bill.Services;
using Bill.Services.Analytics;
using Bill.Services.Dialog;
using Bill.Services.Network;
using Bill.Tools;
using Bill.Tools.Logs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Tools.Timers;
using Microsoft.AppCenter.Crashes;
using Bill.Controls.Navigation;

using Device = Xamarin.Forms.Device;

namespace Bill.UI.FileAttente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilesAttenteView : TabContentView
    {
        #region Constructors

        #endregion
    }
}
