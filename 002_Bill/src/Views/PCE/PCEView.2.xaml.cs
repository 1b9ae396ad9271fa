using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Business.Resources;
using System.Reactive.Linq;

namespace Bill.Views.PCE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PCEView : Grid
    {
        public PCEView()
        {
            // Must run first: it creates EmailControl, which the lines below configure.
            InitializeComponent();
            // This binding has no source, so it reads the binding context and hides the whole view
            // when offline with no data.
            SetBinding(IsVisibleProperty, "NoConnectionNoData", converter: App.Current.Resources["BoolToReversedBoolConverter"] as IValueConverter);

            EmailControl.PlaceholderOnFocus = TextResources.Compte_ModificationInfosPersonnelles_PlaceholderMail;
            // With source set to this view, the path must go through BindingContext to reach
            // IsEmailValid.
            EmailControl.SetBinding(Controls.Form.TextField.CustomValidationProperty, new Binding("BindingContext.IsEmailValid", source: this));
            EmailControl.CustomValidationMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMail;
            EmailControl.SetBinding(Controls.Form.TextField.IsEmailNotExistProperty, new Binding("IsEmailNotExist", source: this));


            // The editable field and the read-only preferencesInformation block are shown in turn,
            // never together, by IsPreferencesMode.
            EmailControl.SetBinding(Controls.Form.TextField.IsVisibleProperty, new Binding("IsPreferencesMode", BindingMode.OneWay
              , App.Current.Resources["BoolToReversedBoolConverter"] as IValueConverter, source: this));

            EmailControl.SetBinding(Controls.Form.TextField.TextProperty, new Binding("Email", source: this));
        }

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

        private static T GetResource<T>(string key)
        {
            // Throws if the key is absent or holds a value of another type.
            return (T)App.Current.Resources[key];
        }

        private static BoxView CreateColoredSeparator(double height)
        {
            // The -25 side margin cancels the sections' 25 padding so the bar spans the full
            // width.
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
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));

            var span = new Span
            {
                TextColor = GetResource<Color>("TormeliaPrimaryColor"),
                Text = text
            };
            span.GestureRecognizers.Add(tapGesture);
            return span;
        }

        private Grid CreateOptinRow(Thickness margin, string text, string isToggledPath)
        {
            var optinSwitch = new Controls.YesNoSwitch();
            Grid.SetColumn(optinSwitch, 1);
            // Switches can be toggled only when connected and in preferences mode.
            optinSwitch.SetBinding(IsEnabledProperty, new Binding("IsNetworkConnectedAndIsPreferencesMode", source: this));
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
