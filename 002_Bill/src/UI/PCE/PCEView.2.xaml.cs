using System.Reactive.Linq;
using Bill.Constants;
using Bill.UI.Template;
using Bill.ViewModel.Optin;
using Bill.ViewModel.Profile;
using Bill.ViewModel.Refacto.Profile;
using Bill.Controls.Form;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.ViewModel.Refacto;
using GalaSoft.MvvmLight.Command;
using Bill.Tools;
using GalaSoft.MvvmLight.Messaging;
using Bill.Events.Messages;
using Bill.Components.Alert;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using Bill.PopupPages;
using Bill.ViewModel.Encartement;
using Bill.ViewModel.Incitation;
using Bill.ViewModel.Facturation;

namespace Bill.UI.PCE
{
    public partial class PCEView : Grid
    {
        #region bindable properties

        /// <summary>
        /// Registered with OptinIncitationView as the declaring type, as several properties below
        /// are, while IsEmailValid, ForceHideContact and IsEmailNotExist use PCEView. Any edit to
        /// the owner type should keep the set consistent with where the properties are actually
        /// used.
        /// </summary>
        public static readonly BindableProperty EmailProperty = BindableProperty.Create("Email", typeof(string), typeof(OptinIncitationView), string.Empty, BindingMode.TwoWay,
                                                                        null, EmailChanged);
        /// <summary>
        /// Starts true so the section does not report an invalid e-mail before anything has been
        /// typed.
        /// </summary>
        public static readonly BindableProperty IsEmailValidProperty =
                    BindableProperty.Create("IsEmailValid", typeof(bool), typeof(PCEView), true, BindingMode.TwoWay);
        public static readonly BindableProperty ForceHideContactProperty =
            BindableProperty.Create("ForceHideContact", typeof(bool), typeof(PCEView), false);
        public static readonly BindableProperty IsEmailNotExistProperty =
                    BindableProperty.Create("IsEmailNotExist", typeof(bool), typeof(PCEView), true, BindingMode.TwoWay);
        /// <summary>
        /// Shares its change handler with IsSmsAvailable, so a new number and a change in SMS
        /// availability take the same path.
        /// </summary>
        public static readonly BindableProperty PhoneNumberProperty = BindableProperty.Create("PhoneNumber", typeof(string), typeof(OptinIncitationView), string.Empty, BindingMode.TwoWay,
                                                                        null, PhoneNumberOrSmsDispoChanged);
        /// <summary>
        /// Nullable so that "no choice made yet" stays distinct from an explicit refusal; false
        /// must not be used as the default.
        /// </summary>
        public static readonly BindableProperty IsOptinMailActiveProperty = BindableProperty.Create("IsOptinMailActive", typeof(bool?), typeof(OptinIncitationView), null, BindingMode.TwoWay,
                                                                        null, null);

        public static readonly BindableProperty IsOptinSmsActiveProperty =
                    BindableProperty.Create("IsOptinSmsActive", typeof(bool?), typeof(OptinIncitationView), null, BindingMode.TwoWay);

        public static readonly BindableProperty IsOptinComActiveProperty =
                    BindableProperty.Create("IsOptinComActive", typeof(bool?), typeof(OptinIncitationView), null, BindingMode.TwoWay);

        /// <summary>
        /// OneWay: the host screen sets the context and the view never writes it back. Changing it
        /// runs CurrentCaseChanged.
        /// </summary>
        public static readonly BindableProperty CurrentCaseProperty =
                    BindableProperty.Create(nameof(CurrentCase), typeof(PCEViewContext), typeof(OptinIncitationView), PCEViewContext.Preferences, BindingMode.OneWay,
                                            propertyChanged: CurrentCaseChanged);

        /// <summary>
        /// Defaults to false, so SMS is treated as unavailable until the host binds a value.
        /// </summary>
        public static readonly BindableProperty IsSmsAvailableProperty =
                    BindableProperty.Create(nameof(IsSmsAvailable), typeof(bool), typeof(OptinIncitationView), default(bool), BindingMode.OneWay,
                                            propertyChanged: PhoneNumberOrSmsDispoChanged);

        public static readonly BindableProperty IsMailAvailableProperty =
                    BindableProperty.Create(nameof(IsMailAvailable), typeof(bool), typeof(OptinIncitationView), default(bool), BindingMode.OneWay,
                                            propertyChanged: MailDispoChanged);
        #endregion

        /// <summary>
        /// The explicit values keep the mapping stable if members are reordered; Preferences (0) is
        /// also the default for CurrentCase.
        /// </summary>
        public enum PCEViewContext
        {
            Preferences = 0,
            Encartement = 1,
            Incitation = 2,
        }
    }
}
