using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Settings
{
	[XamlFilePath("UI/Settings/SettingsView.xaml")]
	public partial class SettingsView : TabContentView
	{
		public SettingsView()
		{
			// Loads the XAML layout; named elements stay null until this runs.
			InitializeComponent();
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private void InitializeComponent()
		{
			if (Xamarin.Forms.Internals.ResourceLoader.IsEnabled)
			{
				Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery resourceLoadingQuery = new Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery();
				resourceLoadingQuery.AssemblyName = System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(SettingsView)).Assembly.GetName();
				resourceLoadingQuery.ResourcePath = "UI/Settings/SettingsView.xaml";
				resourceLoadingQuery.Instance = this;
				if (Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(resourceLoadingQuery))
				{
					this.__InitComponentRuntime();
					return;
				}
			}
			if ((Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null) &&
				(Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(GetType()) != null))
			{
				this.__InitComponentRuntime();
				return;
			}
			var title = global::Bill.Data.TextResources.Reglages_General_TitreVue;
			this.SetValue(Bill.Controls.Navigation.TabContentView.TitleProperty, title);
			this.SetValue(Bill.Controls.Navigation.TabContentView.HasBackButtonProperty, true);

			var scrollView = new Xamarin.Forms.ScrollView();
			scrollView.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");

			var rootLayout = new Xamarin.Forms.StackLayout();
			rootLayout.Margin = new Xamarin.Forms.Thickness(0, 0, 0, 40);
			rootLayout.Padding = new Xamarin.Forms.Thickness(0, 0, 0, 40);
			rootLayout.Spacing = 10;

			// Loyalty card section
			var fidelityCardSection = new Xamarin.Forms.StackLayout();
			fidelityCardSection.Spacing = 0;
			fidelityCardSection.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("ShowFidelityCardSection"));

			var fidelityCardHeader = new Xamarin.Forms.Grid();
			fidelityCardHeader.HeightRequest = 160;
			fidelityCardHeader.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("FidelityBackgroundColor");

			var fidelityCardIllustration = new Xamarin.Forms.Image();
			fidelityCardIllustration.WidthRequest = 220;
			fidelityCardIllustration.HeightRequest = 150;
			fidelityCardIllustration.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
			fidelityCardIllustration.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
			fidelityCardIllustration.Aspect = Xamarin.Forms.Aspect.Fill;
			fidelityCardIllustration.Source = "commun_carteFid_illustration";
			fidelityCardHeader.Children.Add(fidelityCardIllustration);

			var fidelityCardTitleLayout = new Xamarin.Forms.StackLayout();
			fidelityCardTitleLayout.Padding = new Xamarin.Forms.Thickness(20, 0, 0, 0);
			fidelityCardTitleLayout.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			fidelityCardTitleLayout.Spacing = 7;
			var fidelityCardTitle = new Xamarin.Forms.Label();
			fidelityCardTitle.FontFamily = (string) GetStaticResource("SemiBoldFont");
			fidelityCardTitle.FontSize = (double) GetStaticResource("FontSizeBody1");
			fidelityCardTitle.Text = global::Bill.Data.TextResources.Reglages_CarteTormelia_Titre;
			fidelityCardTitleLayout.Children.Add(fidelityCardTitle);
			fidelityCardHeader.Children.Add(fidelityCardTitleLayout);

			var deletingCardOverlay = new Xamarin.Forms.Grid();
			deletingCardOverlay.BackgroundColor = new Xamarin.Forms.Color(1, 1, 1, 0.2);
			deletingCardOverlay.AutomationId = "ActivityIndicatorView";
			deletingCardOverlay.SetBinding(Xamarin.Forms.VisualElement.InputTransparentProperty,
										   new Xamarin.Forms.Binding("IsDeletingCard",
																	 converter: (Xamarin.Forms.IValueConverter) GetStaticResource("BoolToReversedBoolConverter")));
			deletingCardOverlay.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("IsDeletingCard"));
			var loadingAnimation = new Lottie.Forms.AnimationView();
			loadingAnimation.WidthRequest = 150;
			loadingAnimation.HeightRequest = 150;
			loadingAnimation.HorizontalOptions = Xamarin.Forms.LayoutOptions.Center;
			loadingAnimation.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			loadingAnimation.SetValue(Lottie.Forms.AnimationView.AnimationProperty, "loading_tormelia.json");
			loadingAnimation.SetValue(Lottie.Forms.AnimationView.LoopProperty, true);
			loadingAnimation.SetValue(Lottie.Forms.AnimationView.AutoPlayProperty, true);
			loadingAnimation.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("IsDeletingCard"));
			deletingCardOverlay.Children.Add(loadingAnimation);
			fidelityCardHeader.Children.Add(deletingCardOverlay);
			fidelityCardSection.Children.Add(fidelityCardHeader);

			var deleteCardLayout = new Xamarin.Forms.StackLayout();
			deleteCardLayout.Padding = new Xamarin.Forms.Thickness(15);
			deleteCardLayout.Spacing = 2;
			deleteCardLayout.BackgroundColor = Xamarin.Forms.Color.White;
			var deleteCardTap = new Xamarin.Forms.TapGestureRecognizer();
			deleteCardTap.NumberOfTapsRequired = 1;
			deleteCardTap.SetBinding(Xamarin.Forms.TapGestureRecognizer.CommandProperty, new Xamarin.Forms.Binding("DeleteFidelityCardCommand"));
			deleteCardLayout.GestureRecognizers.Add(deleteCardTap);
			var deleteCardLabel = new Xamarin.Forms.Label();
			deleteCardLabel.FontSize = (double) GetStaticResource("FontSizeBody2");
			deleteCardLabel.FontFamily = (string) GetStaticResource("SemiBoldFont");
			deleteCardLabel.TextColor = new Xamarin.Forms.Color(0.9137254953384399, 0.10588235408067703, 0.2705882489681244, 1);
			deleteCardLabel.SetValue(Bill.AttachedProperties.AccessibilityProperty.VoiceOverProperty, "Supprimer ma carte de ce téléphone");
			deleteCardLabel.Text = global::Bill.Data.TextResources.Reglages_CarteTormelia_Supprimer;
			deleteCardLayout.Children.Add(deleteCardLabel);
			var deleteCardSubtitle = new Xamarin.Forms.Label();
			deleteCardSubtitle.FontSize = (double) GetStaticResource("FontSizeCaption");
			deleteCardSubtitle.TextColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaDisabledColor");
			deleteCardSubtitle.Text = global::Bill.Data.TextResources.Reglages_CarteTormelia_Supprimer_SousTitre;
			deleteCardLayout.Children.Add(deleteCardSubtitle);
			fidelityCardSection.Children.Add(deleteCardLayout);

			var editSecretCodeLayout = new Xamarin.Forms.StackLayout();
			editSecretCodeLayout.Spacing = 20;
			editSecretCodeLayout.BackgroundColor = Xamarin.Forms.Color.White;
			var editSecretCodeTap = new Xamarin.Forms.TapGestureRecognizer();
			editSecretCodeTap.NumberOfTapsRequired = 1;
			editSecretCodeTap.SetBinding(Xamarin.Forms.TapGestureRecognizer.CommandProperty, new Xamarin.Forms.Binding("EditSecretCodeFidCardCommand"));
			editSecretCodeLayout.GestureRecognizers.Add(editSecretCodeTap);
			var editSecretCodeSeparator = new Xamarin.Forms.BoxView();
			editSecretCodeSeparator.HeightRequest = 1;
			editSecretCodeSeparator.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");
			editSecretCodeLayout.Children.Add(editSecretCodeSeparator);
			var editSecretCodeLabel = new Xamarin.Forms.Label();
			editSecretCodeLabel.Padding = new Xamarin.Forms.Thickness(15, 0, 15, 20);
			editSecretCodeLabel.FontSize = (double) GetStaticResource("FontSizeBody2");
			editSecretCodeLabel.FontFamily = (string) GetStaticResource("SemiBoldFont");
			editSecretCodeLabel.SetValue(Bill.AttachedProperties.AccessibilityProperty.VoiceOverProperty, "Modifier mon code secret");
			editSecretCodeLabel.Text = global::Bill.Data.TextResources.Reglages_CarteTormelia_ModifierCodeSecret;
			editSecretCodeLayout.Children.Add(editSecretCodeLabel);
			fidelityCardSection.Children.Add(editSecretCodeLayout);
			rootLayout.Children.Add(fidelityCardSection);

			// Standby section
			var standbySection = new Xamarin.Forms.StackLayout();
			standbySection.Spacing = 0;
			standbySection.BackgroundColor = Xamarin.Forms.Color.White;
			var standbyHeader = new Xamarin.Forms.Grid();
			var standbyTitle = new Xamarin.Forms.Label();
			standbyTitle.Padding = new Xamarin.Forms.Thickness(20, 20, 0, 20);
			standbyTitle.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			standbyTitle.FontSize = (double) GetStaticResource("FontSizeBody1");
			standbyTitle.FontFamily = (string) GetStaticResource("SemiBoldFont");
			standbyTitle.Text = global::Bill.Data.TextResources.Reglages_Veille_Titre;
			standbyHeader.Children.Add(standbyTitle);
			var standbyHeaderSeparator = new Xamarin.Forms.BoxView();
			standbyHeaderSeparator.HeightRequest = 1;
			standbyHeaderSeparator.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
			standbyHeaderSeparator.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");
			standbyHeader.Children.Add(standbyHeaderSeparator);
			standbySection.Children.Add(standbyHeader);

			var autoStandbyRow = new Xamarin.Forms.Grid();
			autoStandbyRow.Padding = new Xamarin.Forms.Thickness(20);
			autoStandbyRow.ColumnSpacing = 5;
			autoStandbyRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition());
			autoStandbyRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
			var autoStandbyLabel = new Xamarin.Forms.Label();
			autoStandbyLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			autoStandbyLabel.FontFamily = (string) GetStaticResource("SemiBoldFont");
			autoStandbyLabel.FontSize = (double) GetStaticResource("FontSizeSubtitle1");
			autoStandbyLabel.Text = global::Bill.Data.TextResources.Reglages_Veille_Desactiver;
			autoStandbyRow.Children.Add(autoStandbyLabel);
			var autoStandbySwitch = new Bill.Controls.YesNoSwitch();
			Xamarin.Forms.Grid.SetColumn(autoStandbySwitch, 1);
			autoStandbySwitch.Margin = new Xamarin.Forms.Thickness(15, 0, 0, 0);
			autoStandbySwitch.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
			autoStandbySwitch.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			autoStandbySwitch.SetBinding(Bill.Controls.YesNoSwitch.IsToggledProperty, new Xamarin.Forms.Binding("AutoStandby", Xamarin.Forms.BindingMode.TwoWay));
			autoStandbyRow.Children.Add(autoStandbySwitch);
			standbySection.Children.Add(autoStandbyRow);
			rootLayout.Children.Add(standbySection);

			// Privacy section
			var privacySection = new Xamarin.Forms.StackLayout();
			privacySection.Spacing = 0;
			privacySection.BackgroundColor = Xamarin.Forms.Color.White;
			var dataStatusColor = new Xamarin.Forms.Color(0.7215686440467834, 0.7215686440467834, 0.7215686440467834, 1);
			privacySection.Resources.Add("DataStatusColor", dataStatusColor);

			var privacyHeader = new Xamarin.Forms.Grid();
			var privacyTitle = new Xamarin.Forms.Label();
			privacyTitle.Padding = new Xamarin.Forms.Thickness(20, 20, 0, 20);
			privacyTitle.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			privacyTitle.FontSize = (double) GetStaticResource("FontSizeBody1");
			privacyTitle.FontFamily = (string) GetStaticResource("SemiBoldFont");
			privacyTitle.Text = global::Bill.Data.TextResources.Reglages_RGPD_Titre;
			privacyHeader.Children.Add(privacyTitle);
			var privacyHeaderSeparator = new Xamarin.Forms.BoxView();
			privacyHeaderSeparator.HeightRequest = 1;
			privacyHeaderSeparator.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
			privacyHeaderSeparator.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");
			privacyHeader.Children.Add(privacyHeaderSeparator);
			privacySection.Children.Add(privacyHeader);

			var geolocRow = new Xamarin.Forms.Grid();
			geolocRow.Padding = new Xamarin.Forms.Thickness(20);
			geolocRow.HeightRequest = 40;
			geolocRow.ColumnSpacing = 5;
			geolocRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition());
			geolocRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
			var geolocLabel = new Xamarin.Forms.Label();
			geolocLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			geolocLabel.FontFamily = (string) GetStaticResource("SemiBoldFont");
			geolocLabel.FontSize = (double) GetStaticResource("FontSizeSubtitle1");
			geolocLabel.Text = global::Bill.Data.TextResources.Reglages_RGPD_Position;
			geolocRow.Children.Add(geolocLabel);
			var geolocStatus = new Xamarin.Forms.Label();
			Xamarin.Forms.Grid.SetColumn(geolocStatus, 1);
			geolocStatus.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
			geolocStatus.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			geolocStatus.FontSize = (double) GetStaticResource("FontSizeSubtitle1");
			geolocStatus.TextColor = dataStatusColor;
			geolocStatus.SetBinding(Xamarin.Forms.Label.TextProperty,
									new Xamarin.Forms.Binding("IsGeolocEnabled",
															  converter: (Xamarin.Forms.IValueConverter) GetStaticResource("BoolToTextConverter")));
			geolocRow.Children.Add(geolocStatus);
			privacySection.Children.Add(geolocRow);

			var privacySeparator = new Xamarin.Forms.Image();
			privacySeparator.Margin = new Xamarin.Forms.Thickness(15, 0);
			privacySeparator.HeightRequest = 1;
			privacySeparator.Aspect = Xamarin.Forms.Aspect.Fill;
			privacySeparator.Source = "commun_separateur_tiret";
			privacySection.Children.Add(privacySeparator);

			var notificationRow = new Xamarin.Forms.Grid();
			notificationRow.Padding = new Xamarin.Forms.Thickness(20);
			notificationRow.HeightRequest = 40;
			notificationRow.ColumnSpacing = 5;
			notificationRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition());
			notificationRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
			var notificationLabel = new Xamarin.Forms.Label();
			notificationLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			notificationLabel.FontFamily = (string) GetStaticResource("SemiBoldFont");
			notificationLabel.FontSize = (double) GetStaticResource("FontSizeSubtitle1");
			notificationLabel.Text = global::Bill.Data.TextResources.Reglages_Notification_Titre;
			notificationRow.Children.Add(notificationLabel);
			var notificationStatus = new Xamarin.Forms.Label();
			Xamarin.Forms.Grid.SetColumn(notificationStatus, 1);
			notificationStatus.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
			notificationStatus.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			notificationStatus.FontSize = (double) GetStaticResource("FontSizeSubtitle1");
			notificationStatus.TextColor = dataStatusColor;
			notificationStatus.SetBinding(Xamarin.Forms.Label.TextProperty,
										  new Xamarin.Forms.Binding("IsNotificationEnabled",
																	converter: (Xamarin.Forms.IValueConverter) GetStaticResource("BoolToTextConverter")));
			notificationRow.Children.Add(notificationStatus);
			privacySection.Children.Add(notificationRow);

			var systemSettingsSeparator = new Xamarin.Forms.BoxView();
			systemSettingsSeparator.HeightRequest = 1;
			systemSettingsSeparator.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");
			privacySection.Children.Add(systemSettingsSeparator);

			var openSettingsButton = new Bill.Controls.Buttons.CTALarge();
			openSettingsButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			openSettingsButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			openSettingsButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.Reglages_Notification_system);
			openSettingsButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("OpenSettingsCommand"));
			privacySection.Children.Add(openSettingsButton);
			rootLayout.Children.Add(privacySection);

			// Notification preferences section
			var notificationPreferencesSection = new Xamarin.Forms.Grid();
			notificationPreferencesSection.BackgroundColor = Xamarin.Forms.Color.White;
			var notificationPreferencesLayout = new Xamarin.Forms.StackLayout();
			notificationPreferencesLayout.Spacing = 0;

			var notificationPreferencesHeader = new Xamarin.Forms.Grid();
			var notificationPreferencesTitle = new Xamarin.Forms.Label();
			notificationPreferencesTitle.Padding = new Xamarin.Forms.Thickness(20, 20, 0, 20);
			notificationPreferencesTitle.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			notificationPreferencesTitle.FontSize = (double) GetStaticResource("FontSizeBody1");
			notificationPreferencesTitle.FontFamily = (string) GetStaticResource("SemiBoldFont");
			notificationPreferencesTitle.Text = global::Bill.Data.TextResources.Reglages_RGPD_Notification;
			notificationPreferencesHeader.Children.Add(notificationPreferencesTitle);
			var notificationPreferencesSeparator = new Xamarin.Forms.BoxView();
			notificationPreferencesSeparator.HeightRequest = 1;
			notificationPreferencesSeparator.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
			notificationPreferencesSeparator.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");
			notificationPreferencesHeader.Children.Add(notificationPreferencesSeparator);
			notificationPreferencesLayout.Children.Add(notificationPreferencesHeader);

			var promoRow = new Xamarin.Forms.Grid();
			promoRow.Padding = new Xamarin.Forms.Thickness(20);
			promoRow.ColumnSpacing = 5;
			promoRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition());
			promoRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
			var promoLabel = new Xamarin.Forms.Label();
			promoLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			promoLabel.FontFamily = (string) GetStaticResource("SemiBoldFont");
			promoLabel.FontSize = (double) GetStaticResource("FontSizeSubtitle1");
			promoLabel.Text = global::Bill.Data.TextResources.Reglages_Notification_Promo;
			promoRow.Children.Add(promoLabel);
			var promoSwitch = new Bill.Controls.YesNoSwitch();
			Xamarin.Forms.Grid.SetColumn(promoSwitch, 1);
			promoSwitch.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
			promoSwitch.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			promoSwitch.SetBinding(Xamarin.Forms.VisualElement.IsEnabledProperty, new Xamarin.Forms.Binding("IsNotificationToogleEnabled"));
			promoSwitch.SetBinding(Bill.Controls.YesNoSwitch.IsToggledProperty, new Xamarin.Forms.Binding("PromoOffersNotifications", Xamarin.Forms.BindingMode.TwoWay));
			promoRow.Children.Add(promoSwitch);
			notificationPreferencesLayout.Children.Add(promoRow);

			var notificationPreferencesDashedSeparator = new Xamarin.Forms.Image();
			notificationPreferencesDashedSeparator.Margin = new Xamarin.Forms.Thickness(15, 0);
			notificationPreferencesDashedSeparator.HeightRequest = 1;
			notificationPreferencesDashedSeparator.Aspect = Xamarin.Forms.Aspect.Fill;
			notificationPreferencesDashedSeparator.Source = "commun_separateur_tiret";
			notificationPreferencesLayout.Children.Add(notificationPreferencesDashedSeparator);

			var gamesRow = new Xamarin.Forms.Grid();
			gamesRow.Padding = new Xamarin.Forms.Thickness(20);
			gamesRow.ColumnSpacing = 5;
			gamesRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition());
			gamesRow.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
			var gamesLabel = new Xamarin.Forms.Label();
			gamesLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			gamesLabel.FontFamily = (string) GetStaticResource("SemiBoldFont");
			gamesLabel.FontSize = (double) GetStaticResource("FontSizeSubtitle1");
			gamesLabel.Text = global::Bill.Data.TextResources.Reglages_Notification_Jeux;
			gamesRow.Children.Add(gamesLabel);
			var gamesSwitch = new Bill.Controls.YesNoSwitch();
			Xamarin.Forms.Grid.SetColumn(gamesSwitch, 1);
			gamesSwitch.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
			gamesSwitch.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			gamesSwitch.SetBinding(Xamarin.Forms.VisualElement.IsEnabledProperty, new Xamarin.Forms.Binding("IsNotificationToogleEnabled"));
			gamesSwitch.SetBinding(Bill.Controls.YesNoSwitch.IsToggledProperty, new Xamarin.Forms.Binding("GamesNotifications", Xamarin.Forms.BindingMode.TwoWay));
			gamesRow.Children.Add(gamesSwitch);
			notificationPreferencesLayout.Children.Add(gamesRow);

			notificationPreferencesSection.Children.Add(notificationPreferencesLayout);
			var activityIndicatorView = new Bill.Controls.ActivityIndicatorView();
			notificationPreferencesSection.Children.Add(activityIndicatorView);
			rootLayout.Children.Add(notificationPreferencesSection);

			// Support section
			var supportSection = new Xamarin.Forms.StackLayout();
			supportSection.Spacing = 0;
			var supportHeader = new Xamarin.Forms.Grid();
			supportHeader.BackgroundColor = Xamarin.Forms.Color.White;
			supportHeader.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
			supportHeader.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition());
			var supportTitle = new Xamarin.Forms.Label();
			supportTitle.Padding = new Xamarin.Forms.Thickness(20, 20, 0, 20);
			supportTitle.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			supportTitle.FontSize = (double) GetStaticResource("FontSizeBody1");
			supportTitle.FontFamily = (string) GetStaticResource("SemiBoldFont");
			supportTitle.Text = global::Bill.Data.TextResources.Reglages_Support_Titre;
			supportHeader.Children.Add(supportTitle);
			var appVersionLabel = new Xamarin.Forms.Label();
			Xamarin.Forms.Grid.SetColumn(appVersionLabel, 1);
			appVersionLabel.Padding = new Xamarin.Forms.Thickness(0, 0, 20, 0);
			appVersionLabel.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
			appVersionLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
			appVersionLabel.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End;
			appVersionLabel.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			appVersionLabel.FontSize = (double) GetStaticResource("FontSizeCaption");
			appVersionLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding("AppVersionLong"));
			supportHeader.Children.Add(appVersionLabel);
			var supportHeaderSeparator = new Xamarin.Forms.BoxView();
			Xamarin.Forms.Grid.SetColumnSpan(supportHeaderSeparator, 2);
			supportHeaderSeparator.HeightRequest = 1;
			supportHeaderSeparator.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
			supportHeaderSeparator.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");
			supportHeader.Children.Add(supportHeaderSeparator);
			supportSection.Children.Add(supportHeader);

			var tutorialButton = new Bill.Controls.Buttons.CTALarge();
			tutorialButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			tutorialButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			tutorialButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.Reglages_Support_Tuto);
			tutorialButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("OpenTutorialCommand"));
			supportSection.Children.Add(tutorialButton);

			var hotlineButton = new Bill.Controls.Buttons.CTALarge();
			hotlineButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			hotlineButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			hotlineButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.Reglages_Support_AlloTormelia);
			hotlineButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("OpenAlloTormeliaCommand"));
			supportSection.Children.Add(hotlineButton);

			var termsButton = new Bill.Controls.Buttons.CTALarge();
			termsButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			termsButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			termsButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.Reglages_Support_CGU);
			termsButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("OpenTermsAndConditionsCommand"));
			supportSection.Children.Add(termsButton);

			var article5Button = new Bill.Controls.Buttons.CTALarge();
			article5Button.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			article5Button.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			article5Button.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.Reglages_Article5_Titre);
			article5Button.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("OpenArticle5Command"));
			supportSection.Children.Add(article5Button);

			var oneTrustButton = new Bill.Controls.Buttons.CTALarge();
			oneTrustButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			oneTrustButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			oneTrustButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.OneTrust_Traceur_access);
			oneTrustButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("GoToOneTrustPreferencesCommand"));
			supportSection.Children.Add(oneTrustButton);
			rootLayout.Children.Add(supportSection);

			// Developer section
			var devSection = new Xamarin.Forms.StackLayout();
			devSection.Spacing = 0;
			devSection.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("ShowDevSection"));
			var devHeader = new Xamarin.Forms.Grid();
			devHeader.BackgroundColor = Xamarin.Forms.Color.White;
			var devTitle = new Xamarin.Forms.Label();
			devTitle.Padding = new Xamarin.Forms.Thickness(20, 20, 0, 20);
			devTitle.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			devTitle.FontSize = (double) GetStaticResource("FontSizeBody1");
			devTitle.FontFamily = (string) GetStaticResource("SemiBoldFont");
			devTitle.Text = global::Bill.Data.TextResources.Reglages_Dev_Titre;
			devHeader.Children.Add(devTitle);
			var devHeaderSeparator = new Xamarin.Forms.BoxView();
			devHeaderSeparator.HeightRequest = 1;
			devHeaderSeparator.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
			devHeaderSeparator.BackgroundColor = (Xamarin.Forms.Color) GetStaticResource("TormeliaBackgroundColor");
			devHeader.Children.Add(devHeaderSeparator);
			devSection.Children.Add(devHeader);

			var clearCacheButton = new Bill.Controls.Buttons.CTALarge();
			clearCacheButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			clearCacheButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			clearCacheButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.Reglages_Dev_ViderCache);
			clearCacheButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("ClearCacheCommand"));
			devSection.Children.Add(clearCacheButton);

			var sendTokenButton = new Bill.Controls.Buttons.CTALarge();
			sendTokenButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			sendTokenButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			sendTokenButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, global::Bill.Data.TextResources.Reglages_Dev_EnvoyerToken);
			sendTokenButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("SendTokenCommand"));
			devSection.Children.Add(sendTokenButton);

			var installationIdButton = new Bill.Controls.Buttons.CTALarge();
			installationIdButton.SetValue(Bill.Controls.Buttons.CTALarge.ImageTextSpacingProperty, 0d);
			installationIdButton.SetValue(Bill.Controls.Buttons.CTALarge.HorizontalControlPaddingProperty, new Xamarin.Forms.Thickness(20, 0, 27, 0));
			installationIdButton.SetValue(Bill.Controls.Buttons.CTALarge.TextProperty, "Batch - Installation ID");
			installationIdButton.SetBinding(Bill.Controls.Buttons.CTALarge.CommandProperty, new Xamarin.Forms.Binding("ShowInstallationIdCommand"));
			devSection.Children.Add(installationIdButton);
			rootLayout.Children.Add(devSection);

			scrollView.Content = rootLayout;
			this.SetValue(Xamarin.Forms.ContentView.ContentProperty, scrollView);
		}

		private object GetStaticResource(string key)
		{
			if (Resources.TryGetValue(key, out object value))
			{
				return value;
			}
			return Xamarin.Forms.Application.Current.Resources[key];
		}

		private void __InitComponentRuntime() => global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SettingsView));
	}
}
