using Bill.Contract;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PCE
{
	public partial class PCEView : Grid
	{
        /// <summary>
        /// Says which screen opened the preferences modal. CurrentCase holds it, defaults to
        /// Preferences, and each change runs CurrentCaseChanged.
        /// </summary>
        public enum PCEViewContext
        {
            /// <summary>
            /// Modal de choix des préférences accessible depuis le profil utilisateur
            /// </summary>
            Preferences,

            /// <summary>
            /// Modal de choix des préférences accessible depuis l'aperçu encart
            /// </summary>
            Encartement,

            /// <summary>
            /// Modal de choix des préférences accessible depuis le magasin d'achat de la facture
            /// </summary>
            Incitation
        }

        /// <summary>
        /// Defaults to an empty string, not null. EmailChanged runs only when the new value differs
        /// from the old one.
        /// </summary>
        public static readonly BindableProperty EmailProperty =
            BindableProperty.Create(nameof(Email),
                typeof(string),
                typeof(OptinIncitationView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: EmailChanged);

        /// <summary>
        /// Starts true, so the email counts as valid until something sets it false.
        /// </summary>
        public static readonly BindableProperty IsEmailValidProperty =
            BindableProperty.Create(nameof(IsEmailValid),
                typeof(bool),
                typeof(PCEView),
                true,
                BindingMode.OneWay);

        /// <summary>
        /// Two-way, so a value the view sets here is written back to the bound source.
        /// </summary>
        public static readonly BindableProperty ForceHideContactProperty =
            BindableProperty.Create(nameof(ForceHideContact),
                typeof(bool),
                typeof(PCEView),
                false,
                BindingMode.TwoWay);

        /// <summary>
        /// Also starts true rather than false.
        /// </summary>
        public static readonly BindableProperty IsEmailNotExistProperty =
            BindableProperty.Create(nameof(IsEmailNotExist),
                typeof(bool),
                typeof(PCEView),
                true,
                BindingMode.OneWay);

        /// <summary>
        /// Shares its handler with IsSmsAvailable, so changing either reruns the same logic.
        /// </summary>
        public static readonly BindableProperty PhoneNumberProperty =
            BindableProperty.Create(nameof(PhoneNumber),
                typeof(string),
                typeof(OptinIncitationView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: PhoneNumberOrSmsDispoChanged);

        /// <summary>
        /// Nullable with a null default, like the SMS and marketing consents, so an unset choice
        /// stays distinct from false.
        /// </summary>
        public static readonly BindableProperty IsOptinMailActiveProperty =
            BindableProperty.Create(nameof(IsOptinMailActive),
                typeof(bool?),
                typeof(OptinIncitationView),
                null,
                BindingMode.OneWay);

        public static readonly BindableProperty IsOptinSmsActiveProperty =
            BindableProperty.Create(nameof(IsOptinSmsActive),
                typeof(bool?),
                typeof(OptinIncitationView),
                null,
                BindingMode.OneWay);

        public static readonly BindableProperty IsOptinComActiveProperty =
            BindableProperty.Create(nameof(IsOptinComActive),
                typeof(bool?),
                typeof(OptinIncitationView),
                null,
                BindingMode.OneWay);

        public static readonly BindableProperty CurrentCaseProperty =
            BindableProperty.Create(nameof(CurrentCase),
                typeof(PCEViewContext),
                typeof(OptinIncitationView),
                PCEViewContext.Preferences,
                BindingMode.TwoWay,
                propertyChanged: CurrentCaseChanged);

        public static readonly BindableProperty IsSmsAvailableProperty =
            BindableProperty.Create(nameof(IsSmsAvailable),
                typeof(bool),
                typeof(OptinIncitationView),
                false,
                BindingMode.TwoWay,
                propertyChanged: PhoneNumberOrSmsDispoChanged);

        public static readonly BindableProperty IsMailAvailableProperty =
            BindableProperty.Create(nameof(IsMailAvailable),
                typeof(bool),
                typeof(OptinIncitationView),
                false,
                BindingMode.TwoWay,
                propertyChanged: MailDispoChanged);
    }
}
