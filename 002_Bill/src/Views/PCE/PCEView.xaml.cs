/*
 * Builds, in code, a two-row grid that shows a user's contact details and three yes/no consent
 * switches (mail, SMS, personalised offers), and adapts what it shows to the context held in
 * CurrentCase. Bindable properties bring data in from the parent view model. Their change
 * callbacks raise notifications for the computed flags DisplayEmailPart, DisplayPhonePart,
 * IsPreferencesMode and IsNetworkConnectedAndIsPreferencesMode, which the elements built in
 * InitializeComponent bind to with this view as source. The constructor must run
 * InitializeComponent first, because that creates EmailControl, which the constructor's later
 * bindings configure. The link spans and the modify button reach the navigation service through
 * the command properties.
 */
using Bill.ViewModels.Compte.PersonalData;
using Bill.ViewModels.Divers;
using System.CodeDom.Compiler;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System;
using Bill.Business.Resources;
using System.Reactive.Linq;

namespace Bill.Views.PCE
{
	[XamlFilePath("Views/PCE/PCEView.xaml")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PCEView : Grid
	{

        /// <summary>
        /// Set after the first Email change, so EmailChanged runs the field's validation only once.
        /// </summary>
        bool _onlyOnce = false;
        private readonly Services.NavigationService _navigationService;

        private PCEView OptinViewRoot;

        /// <summary>
        /// Editable email field, created in InitializeComponent and shown only outside the
        /// Preferences case; it is null until InitializeComponent has run.
        /// </summary>
        private Controls.Form.TextField EmailControl;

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
            Incitation,

            /// <summary>
            /// Connection screen: the phone part shows there only when SMS is available.
            /// </summary>
            Connection
        }

        /// <summary>
        /// Each change raises DisplayEmailPart and, the first time only, re-runs EmailControl's
        /// validation (see EmailChanged).
        /// </summary>
        public static readonly BindableProperty EmailProperty =
            BindableProperty.Create(nameof(Email),
                typeof(string),
                typeof(OptinIncitationView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: EmailChanged);

        public static readonly BindableProperty IsEmailValidProperty =
            BindableProperty.Create(nameof(IsEmailValid),
                typeof(bool),
                typeof(PCEView),
                true,
                BindingMode.OneWay);

        /// <summary>
        /// True hides the whole contact block (title, description, details and email field); the
        /// mail and SMS switches below it stay governed by DisplayEmailPart.
        /// </summary>
        public static readonly BindableProperty ForceHideContactProperty =
            BindableProperty.Create(nameof(ForceHideContact),
                typeof(bool),
                typeof(PCEView),
                false,
                BindingMode.TwoWay);

        public static readonly BindableProperty IsEmailNotExistProperty =
            BindableProperty.Create(nameof(IsEmailNotExist),
                typeof(bool),
                typeof(PCEView),
                true,
                BindingMode.OneWay);

        /// <summary>
        /// Shares its change callback with IsSmsAvailable, since both feed DisplayPhonePart.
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
        /// stays distinct from false. Two-way: the choice made on its yes/no switch goes back to the
        /// bound data.
        /// </summary>
        public static readonly BindableProperty IsOptinMailActiveProperty =
            BindableProperty.Create(nameof(IsOptinMailActive),
                typeof(bool?),
                typeof(OptinIncitationView),
                null,
                BindingMode.TwoWay);

        public static readonly BindableProperty IsOptinSmsActiveProperty =
            BindableProperty.Create(nameof(IsOptinSmsActive),
                typeof(bool?),
                typeof(OptinIncitationView),
                null,
                BindingMode.TwoWay);

        public static readonly BindableProperty IsOptinComActiveProperty =
            BindableProperty.Create(nameof(IsOptinComActive),
                typeof(bool?),
                typeof(OptinIncitationView),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// Defaults to Preferences; each change re-raises the four computed flags that read it.
        /// </summary>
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

        /// <summary>
        /// Only matters in the Connection case, where it alone decides DisplayEmailPart.
        /// </summary>
        public static readonly BindableProperty IsMailAvailableProperty =
            BindableProperty.Create(nameof(IsMailAvailable),
                typeof(bool),
                typeof(OptinIncitationView),
                false,
                BindingMode.TwoWay,
                propertyChanged: MailDispoChanged);

        public
            string Email
        {
            get { return (string)GetValue(EmailProperty); }
            set { SetValue(EmailProperty, value); }
        }
        public
            bool IsEmailValid
        {
            get { return (bool)GetValue(IsEmailValidProperty); }
            set { SetValue(IsEmailValidProperty, value); }
        }
        public
            bool ForceHideContact
        {
            get { return (bool)GetValue(ForceHideContactProperty); }
            set { SetValue(ForceHideContactProperty, value); }
        }
        public
            bool IsEmailNotExist
        {
            get { return (bool)GetValue(IsEmailNotExistProperty); }
            set { SetValue(IsEmailNotExistProperty, value); }
        }
        public
            string PhoneNumber
        {
            get { return (string)GetValue(PhoneNumberProperty); }
            set { SetValue(PhoneNumberProperty, value); }
        }
        public
            bool? IsOptinMailActive
        {
            get { return (bool?)GetValue(IsOptinMailActiveProperty); }
            set { SetValue(IsOptinMailActiveProperty, value); }
        }
        public
            bool? IsOptinSmsActive
        {
            get { return (bool?)GetValue(IsOptinSmsActiveProperty); }
            set { SetValue(IsOptinSmsActiveProperty, value); }
        }
        public
            bool? IsOptinComActive
        {
            get { return (bool?)GetValue(IsOptinComActiveProperty); }
            set { SetValue(IsOptinComActiveProperty, value); }
        }

        public
            PCEViewContext CurrentCase
        {
            get { return (PCEViewContext)GetValue(CurrentCaseProperty); }
            set { SetValue(CurrentCaseProperty, value); }
        }
        /// <summary>
        /// Enables the switches. Outside the Preferences case it is always true; in that case it is
        /// true only when Connectivity reports internet access, so a Preferences view opened
        /// offline gets false and its switches are disabled. Bindings re-read it when
        /// CurrentCaseChanged raises its name.
        /// </summary>
        public bool IsNetworkConnectedAndIsPreferencesMode
        {
            get
            {
                if (!IsPreferencesMode) return true;
                return Connectivity.NetworkAccess == NetworkAccess.Internet;
            }
        }
        public
            bool IsSmsAvailable
        {
            get { return (bool)GetValue(IsSmsAvailableProperty); }
            set { SetValue(IsSmsAvailableProperty, value); }
        }
        public
            bool IsMailAvailable
        {
            get { return (bool)GetValue(IsMailAvailableProperty); }
            set { SetValue(IsMailAvailableProperty, value); }
        }

        /// <summary>
        /// Outside Connection, a non-blank PhoneNumber is enough; in Connection only IsSmsAvailable
        /// counts, and IsSmsAvailable true shows the part in every case. Example: Connection with a
        /// number set and SMS false gives false; Encartement with a number set gives true.
        /// </summary>
        public bool DisplayPhonePart
        {
            get
            {
                return (CurrentCase != PCEViewContext.Connection && !string.IsNullOrWhiteSpace(PhoneNumber)) ||
                    IsSmsAvailable;
            }
        }
        /// <summary>
        /// Every case but Connection shows the communication section; in Connection the result
        /// follows IsMailAvailable.
        /// </summary>
        public bool DisplayEmailPart
        {
            get
            {
                return CurrentCase != PCEViewContext.Connection ||
                    IsMailAvailable;
            }
        }
        public bool IsPreferencesMode
        {
            get
            {
                return CurrentCase == PCEViewContext.Preferences;
            }
        }

        /// <summary>
        /// Each of the three command getters builds a fresh Command; the modify button and the link
        /// spans bind to them by name, with this view as source.
        /// </summary>
        public Command ModifyInformationCommand
        {
            get
            {
                return new Command(ModifyInformation);
            }
        }

        public Command OpenOptinEnseigneCommand
        {
            get
            {
                return new Command(OpenOptinEnseigne);
            }
        }

        public Command OpenOptinAchatCommand
        {
            get
            {
                return new Command(OpenOptinAchat);
            }
        }


        public PCEView()
        {
            // Must come first: it creates EmailControl, which the lines below configure.
            InitializeComponent();
            _navigationService = DependencyService.Get<Services.NavigationService>();
            // Unlike the other bindings, this one reads NoConnectionNoData from the
            // BindingContext; through the reversing converter, the whole view hides when that
            // value is true.
            this.SetBinding(IsVisibleProperty, "NoConnectionNoData", converter: App.Current.Resources["BoolToReversedBoolConverter"] as IValueConverter);

            EmailControl.PlaceholderOnFocus = TextResources.Compte_ModificationInfosPersonnelles_PlaceholderMail;
            // Validation state comes from the BindingContext's IsEmailValid, reached through this
            // view, and not from this view's own IsEmailValid property.
            EmailControl.SetBinding(Controls.Form.TextField.CustomValidationProperty, new Binding("BindingContext.IsEmailValid", source: this));
            EmailControl.CustomValidationMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMail;
            EmailControl.SetBinding(Controls.Form.TextField.IsEmailNotExistProperty, new Binding("IsEmailNotExist", source: this));


            // The editable field and the read-only preferencesInformation block exclude each
            // other: the field shows outside Preferences and the block inside it.
            EmailControl.SetBinding(Controls.Form.TextField.IsVisibleProperty, new Binding("IsPreferencesMode", BindingMode.OneWay
              , App.Current.Resources["BoolToReversedBoolConverter"] as IValueConverter, source: this));

            EmailControl.SetBinding(Controls.Form.TextField.TextProperty, new Binding("Email", source: this));
        }

        private static void EmailChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("DisplayEmailPart");
            //Permet de vérifier dès que la valeur du mail est affecté par le binding du viewmodel parent et changer les états de labels
            if (!pceView._onlyOnce)
            {
                // Runs on the first value only; _onlyOnce keeps later assignments from triggering
                // it again.
                pceView.EmailControl.CheckValidationAndUpdateView();
                pceView._onlyOnce = true;
            }
        }
        /// <summary>
        /// Raises every computed flag that reads CurrentCase, so bound elements query them again.
        /// </summary>
        private static void CurrentCaseChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("IsPreferencesMode");
            pceView.OnPropertyChanged("IsNetworkConnectedAndIsPreferencesMode");
            pceView.OnPropertyChanged("DisplayEmailPart");
            pceView.OnPropertyChanged("DisplayPhonePart");
        }
        private static void MailDispoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("DisplayEmailPart");
        }
        private static void PhoneNumberOrSmsDispoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("DisplayPhonePart");
        }
        private void ModifyInformation()
        {
            _navigationService.Push<ModifyPersonalDataViewModel>(true, false);
        }
        private void OpenOptinEnseigne()
        {
            var modal = new TutoHtmlLabelModalViewModel();
            // Passes the ShowCase member's name as text, Enseigne here and Achat in
            // OpenOptinAchat, as the modal's case parameter.
            modal.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Enseigne.ToString());
            _navigationService.PushModal(modal, true);
        }
        private void OpenOptinAchat()
        {
            var modal = new TutoHtmlLabelModalViewModel();
            modal.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Achat.ToString());
            _navigationService.PushModal(modal, true);
        }

        /// <summary>
        /// Row 0 holds the communication section (contact block plus mail and SMS switches), shown
        /// only when DisplayEmailPart is true. Row 1 holds the advertising section with the
        /// personalised-offers switch. The activity indicator is added last with no row set, so it
        /// lands in row 0 above the earlier children. Inside the contact block, ForceHideContact
        /// hides everything, while the phone title, number, separator and SMS row follow
        /// DisplayPhonePart. Every binding in this method uses this view as source, so it tracks
        /// the view's own properties rather than the BindingContext.
        /// </summary>
        private void InitializeComponent()
        {
            OptinViewRoot = this;

            Resources = new ResourceDictionary
            {
                new Style(typeof(Label))
                {
                    Setters =
                    {
                        new Setter { Property = Label.TextColorProperty, Value = Color.Black },
                        new Setter { Property = Label.FontSizeProperty, Value = new Xamarin.Forms.Internals.DynamicResource("FontSizeBody2") },
                    }
                },
                new Style(typeof(Switch))
                {
                    Setters =
                    {
                        new Setter { Property = VerticalOptionsProperty, Value = LayoutOptions.Center },
                    }
                },
            };
            VerticalOptions = LayoutOptions.Start;
            BackgroundColor = Color.White;
            AutomationId = "MesCommunicationsViewTestUI";

            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var contactDescription = new Label
            {
                Margin = new Thickness(0, 10, 0, 0),
                FontSize = GetResource<double>("FontSizeSubtitle1"),
                Text = TextResources.MesCommunications_Compte_DescriptionContact
            };
            contactDescription.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("CurrentCase", source: this),
                Value = "Encartement",
                Setters = {
                    new Setter{Property = Label.TextProperty, Value = TextResources.PCE_IdentificationSaisieMail_Description },
                }
            });
            contactDescription.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("CurrentCase", source: this),
                Value = "Incitation",
                Setters = {
                    new Setter{Property = Label.TextProperty, Value = TextResources.PCE_IncitationSaisieMail_Description },
                }
            });

            var emailLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 12),
                FontSize = GetResource<double>("FontSizeSubtitle1")
            };
            emailLabel.SetBinding(Label.TextProperty, new Binding("Email", source: this));

            var phoneTitle = new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                FontFamily = GetResource<string>("SemiBoldFont"),
                FontSize = GetResource<double>("FontSizeSubtitle1"),
                Text = TextResources.Compte_ModificationInfosPersonnelles_TelMobile
            };
            phoneTitle.SetBinding(IsVisibleProperty, new Binding("DisplayPhonePart", source: this));

            var phoneLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 12),
                FontSize = GetResource<double>("FontSizeSubtitle1")
            };
            phoneLabel.SetBinding(IsVisibleProperty, new Binding("DisplayPhonePart", source: this));
            phoneLabel.SetBinding(Label.TextProperty, new Binding("PhoneNumber", source: this));

            var phoneSeparator = CreateDottedSeparator(new Thickness(-5, 2, -5, 0));
            phoneSeparator.SetBinding(IsVisibleProperty, new Binding("DisplayPhonePart", source: this));

            var modifyButton = new Button
            {
                Margin = new Thickness(0, 12, 0, 20),
                WidthRequest = 250,
                HorizontalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("ActionButton"),
                Text = "Modifier"
            };
            modifyButton.SetBinding(Button.CommandProperty, new Binding("ModifyInformationCommand", source: this));

            var preferencesInformation = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 0),
                Spacing = 8,
                Children =
                {
                    new Label
                    {
                        FontFamily = GetResource<string>("SemiBoldFont"),
                        FontSize = GetResource<double>("FontSizeSubtitle1"),
                        Text = TextResources.Compte_ModificationInfosPersonnelles_Email
                    },
                    emailLabel,
                    CreateDottedSeparator(new Thickness(-5, 2, -5, 0)),
                    phoneTitle,
                    phoneLabel,
                    phoneSeparator,
                    modifyButton
                }
            };
            preferencesInformation.SetBinding(IsVisibleProperty, new Binding("IsPreferencesMode", source: this));

            EmailControl = new Controls.Form.TextField
            {
                Margin = new Thickness(0, 10, 0, 0),
                TextFieldBackgroundColor = GetResource<Color>("TormeliaBackgroundColor")
            };
            EmailControl.SetValue(Controls.Form.TextField.TitleProperty, TextResources.Compte_ModificationInfosPersonnelles_Email);
            EmailControl.SetValue(Controls.Form.TextField.MaxLengthProperty, 100);
            EmailControl.SetValue(Controls.Form.TextField.KeyboardProperty, Keyboard.Email);
            EmailControl.SetValue(Controls.Form.TextField.IsMandatoryProperty, true);

            var contactPart = new StackLayout
            {
                Children =
                {
                    new Label
                    {
                        Margin = new Thickness(0, 16),
                        FontFamily = GetResource<string>("SemiBoldFont"),
                        FontSize = GetResource<double>("FontSizeBody1"),
                        TextColor = Color.Black,
                        Text = TextResources.PCE_Contact_Titre
                    },
                    CreateColoredSeparator(1),
                    contactDescription,
                    preferencesInformation,
                    EmailControl,
                    CreateColoredSeparator(10)
                }
            };
            contactPart.SetBinding(IsVisibleProperty, new Binding("ForceHideContact", converter: App.Current.Resources["BoolToReversedBoolConverter"] as IValueConverter, source: this));

            var mailOptinText = new Label
            {
                Margin = new Thickness(0, 10, 0, 0),
                FontSize = GetResource<double>("FontSizeSubtitle1"),
                LineBreakMode = LineBreakMode.WordWrap,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = TextResources.MesCommunication_Compte_EntiteMail1 },
                        CreateLinkSpan(TextResources.MesCommunication_Compte_EntiteMail2, "OpenOptinEnseigneCommand")
                    }
                }
            };

            var mailOptinRow = CreateOptinRow(new Thickness(0, 20, 0, 0), TextResources.PCE_Communication_Email, "IsOptinMailActive");
            mailOptinRow.Triggers.Add(new DataTrigger(typeof(Grid))
            {
                Binding = new Binding("DisplayPhonePart", source: this),
                Value = "false",
                Setters = {
                    new Setter{Property = MarginProperty, Value = new Thickness(0, 20, 0, 20) },
                }
            });

            var smsOptinRow = CreateOptinRow(new Thickness(0, 0, 0, 20), TextResources.MesCommunications_Compte_EntiteTel, "IsOptinSmsActive");
            smsOptinRow.SetBinding(IsVisibleProperty, new Binding("DisplayPhonePart", source: this));

            var communicationSection = new StackLayout
            {
                Padding = new Thickness(25, 0),
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0,
                Children =
                {
                    contactPart,
                    new Label
                    {
                        Margin = new Thickness(0, 20),
                        FontFamily = GetResource<string>("SemiBoldFont"),
                        FontSize = GetResource<double>("FontSizeBody1"),
                        TextColor = Color.Black,
                        Text = TextResources.MesCommunications_Compte_TitreEntite
                    },
                    CreateColoredSeparator(1),
                    mailOptinText,
                    mailOptinRow,
                    CreateDottedSeparator(new Thickness(-8, 16)),
                    smsOptinRow,
                    CreateColoredSeparator(10)
                }
            };
            communicationSection.SetBinding(IsVisibleProperty, new Binding("DisplayEmailPart", source: this));
            Children.Add(communicationSection);

            var publicitySection = new StackLayout
            {
                Padding = new Thickness(25, 0),
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0,
                Children =
                {
                    new Label
                    {
                        Margin = new Thickness(0, 16),
                        FontFamily = GetResource<string>("SemiBoldFont"),
                        FontSize = GetResource<double>("FontSizeBody1"),
                        TextColor = Color.Black,
                        Text = TextResources.MesCommunications_Compte_TitrePub
                    },
                    CreateColoredSeparator(1),
                    new Label
                    {
                        Margin = new Thickness(0, 14, 0, 0),
                        FontSize = GetResource<double>("FontSizeSubtitle1"),
                        LineBreakMode = LineBreakMode.WordWrap,
                        FormattedText = new FormattedString
                        {
                            Spans =
                            {
                                new Span { Text = TextResources.MesCommunications_Compte_Pub1 },
                                CreateLinkSpan(TextResources.MesCommunications_Compte_Pub2, "OpenOptinEnseigneCommand"),
                                new Span { Text = TextResources.MesCommunications_Compte_Pub3 },
                                CreateLinkSpan(TextResources.MesCommunications_Compte_Pub4, "OpenOptinAchatCommand")
                            }
                        }
                    },
                    CreateOptinRow(new Thickness(0, 10, 0, 20), TextResources.PCE_Communication_OffrePerso, "IsOptinComActive")
                }
            };
            Grid.SetRow(publicitySection, 1);
            Children.Add(publicitySection);

            Children.Add(new Controls.ActivityIndicatorView());
        }

        /// <summary>
        /// Unboxes an app-level resource, so the stored value must already be a T; for example, an
        /// int stored under a font-size key and read as double throws InvalidCastException.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)App.Current.Resources[key];
        }

        /// <summary>
        /// The negative 25 horizontal margin cancels the sections' 25 padding, so the band spans
        /// the full width; a height of 1 draws a rule and 10 draws a gap band.
        /// </summary>
        private static BoxView CreateColoredSeparator(double height)
        {
            return new BoxView
            {
                Margin = new Thickness(-25, 0),
                HeightRequest = height,
                BackgroundColor = GetResource<Color>("TormeliaBackgroundColor")
            };
        }

        private static Image CreateDottedSeparator(Thickness margin)
        {
            return new Image
            {
                Margin = margin,
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.Fill,
                Source = ImageSource.FromFile("commun_separateur_tiret")
            };
        }

        private Span CreateLinkSpan(string text, string commandPath)
        {
            var tapGesture = new TapGestureRecognizer();
            // The command is bound by path on this view, so callers pass a property name such as
            // OpenOptinEnseigneCommand.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));

            var span = new Span
            {
                TextColor = GetResource<Color>("TormeliaPrimaryColor"),
                Text = text
            };
            // A tap on the span, rather than on the whole label, runs the command, which lets one
            // label mix plain text with several links.
            span.GestureRecognizers.Add(tapGesture);
            return span;
        }

        /// <summary>
        /// Two columns: the text takes the remaining width, and the switch in column 1 takes its
        /// natural width.
        /// </summary>
        private Grid CreateOptinRow(Thickness margin, string text, string isToggledPath)
        {
            var optinSwitch = new Controls.YesNoSwitch();
            Grid.SetColumn(optinSwitch, 1);
            // Switches are editable only while IsNetworkConnectedAndIsPreferencesMode is true.
            optinSwitch.SetBinding(IsEnabledProperty, new Binding("IsNetworkConnectedAndIsPreferencesMode", source: this));
            // isToggledPath names one of the nullable consent properties, so the switch and that
            // property share the consent value.
            optinSwitch.SetBinding(Controls.YesNoSwitch.IsToggledProperty, new Binding(isToggledPath, source: this));

            var row = new Grid
            {
                Margin = margin,
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            row.Children.Add(new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontFamily = GetResource<string>("SemiBoldFont"),
                FontSize = GetResource<double>("FontSizeSubtitle1"),
                Text = text
            });
            row.Children.Add(optinSwitch);
            return row;
        }
    }
}
