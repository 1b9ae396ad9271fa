/*
 * Builds the app-wide resource dictionary in code and installs it as the App's Resources. It holds
 * converters, configuration-name strings, colours, sizes, font family names, a type scale,
 * implicit and keyed styles, and five control templates that load only when used. Entries must be
 * added in this order, because many later entries read earlier ones back through the dictionary
 * indexer, and that indexer throws KeyNotFoundException for a key not yet present. Each such read
 * happens once, so a style keeps the object that was in the dictionary at that moment and does not
 * follow a later replacement of the entry.
 */
using Bill.Controls.Buttons;
using Bill.Controls.Navigation;
using Bill.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill {
    public partial class App {
        /// <summary>
        /// A fresh dictionary is made on every call. Add throws ArgumentException for a key already
        /// present, so every key below must stay unique within this method.
        /// </summary>
        private void InitializeComponent () {
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            // Resources points at the new dictionary while it is still empty. The lookups below go
            // through the local variable rather than Resources, and the last statement assigns
            // this same instance again.
            Resources = resourceDictionary;

            // Each converter is a single instance shared by every binding that names its key. It
            // must therefore keep no state that belongs to one binding.
            resourceDictionary.Add("BoolToNotEmptyConverter", new BoolToNotEmptyConverter());
            resourceDictionary.Add("BoolToTextConverter", new BoolToTextConverter());
            resourceDictionary.Add("BoolToReversedBoolConverter", new BoolToReversedBoolConverter());
            resourceDictionary.Add("LabelTextToVisibilityConverter", new LabelTextToVisibilityConverter());
            resourceDictionary.Add("BoolToOpacityConverter", new BoolToOpacityConverter());

            // Configuration names stored as plain strings, each equal to its key without the
            // _CONFIG suffix: MOCK_LOCAL_CONFIG holds "MOCK_LOCAL". Nothing in this method reads
            // them.
            resourceDictionary.Add("DEV_CONFIG", "DEV");
            resourceDictionary.Add("RCT_CONFIG", "RCT");
            resourceDictionary.Add("IMG_CONFIG", "IMG");
            resourceDictionary.Add("PRD_CONFIG", "PRD");
            resourceDictionary.Add("MOCK_CONFIG", "MOCK");
            resourceDictionary.Add("MOCK_LOCAL_CONFIG", "MOCK_LOCAL");

            // Colours take red, green, blue and alpha channels, each in the 0 to 1 range. Every
            // colour here has alpha 1, so all are fully opaque.
            resourceDictionary.Add("TormeliaBackgroundColor", new Color(0.9058823585510254d, 0.9058823585510254d, 0.9058823585510254d, 1d));
            resourceDictionary.Add("TormeliaPrimaryColor", new Color(0d, 0.4000000059604645d, 0.800000011920929d, 1d));
            resourceDictionary.Add("TormeliaSecondaryColor", new Color(1d, 0.4000000059604645d, 0.20000000298023224d, 1d));
            resourceDictionary.Add("TormeliaDisabledColor", new Color(0.6000000238418579d, 0.6000000238418579d, 0.6000000238418579d, 1d));
            resourceDictionary.Add("SuccessColor", new Color(0.21960784494876862d, 0.6823529601097107d, 0.11764705926179886d, 1d));
            resourceDictionary.Add("TormeliaGrattageColor", new Color(0.40784314274787903d, 0.22745098173618317d, 0.7450980544090271d, 1d));
            resourceDictionary.Add("ErrorColor", new Color(0.9137254953384399d, 0.10588235408067703d, 0.2705882489681244d, 1d));
            resourceDictionary.Add("SecondaryTextColor", new Color(0.7215686440467834d, 0.7215686440467834d, 0.7215686440467834d, 1d));
            resourceDictionary.Add("FidelityBackgroundColor", new Color(0.95686274766922d, 0.9490196108818054d, 0.9411764740943909d, 1d));
            resourceDictionary.Add("MemoYellowColor", new Color(1d, 0.7568627595901489d, 0d, 1d));
            resourceDictionary.Add("TombolaColor", new Color(0.501960813999176d, 0.800000011920929d, 0.4000000059604645d, 1d));
            resourceDictionary.Add("CreationFidLegalColor", new Color(0.35686275362968445d, 0.35686275362968445d, 0.35686275362968445d, 1d));
            resourceDictionary.Add("NotificationCenterColor", new Color(0.6196078658103943d, 0.8274509906768799d, 0.8313725590705872d, 1d));

            // NavBarHeight and GridLengthHeightNavBar both hold 80 but are separate entries, so
            // changing one does not change the other. The GridLength form is the one a row or
            // column definition can take; a plain double cannot be used there.
            resourceDictionary.Add("HeightTabBar", 64d);
            resourceDictionary.Add("DeltaScanView", 5d);
            resourceDictionary.Add("NavBarHeight", 80d);
            resourceDictionary.Add("GridLengthHeightNavBar", new GridLength(80d, GridUnitType.Absolute));
            // Thickness order is left, top, right, bottom: 12 on the left and right, 8 above and
            // below.
            resourceDictionary.Add("basePadding", new Thickness(12d, 8d, 12d, 8d));

            // These font keys map to the names of Roboto families bundled with the app.
            // SemiBoldFont uses the Medium weight, PriceBoldFont uses Black, and ItalicFont (the
            // offers' validity, settings and account footers) uses Italic.
            resourceDictionary.Add("LightFont", "RobotoLight");
            resourceDictionary.Add("RegularFont", "RobotoRegular");
            resourceDictionary.Add("SemiBoldFont", "RobotoMedium");
            resourceDictionary.Add("BoldFont", "RobotoBold");
            resourceDictionary.Add("PriceBoldFont", "RobotoBlack");
            resourceDictionary.Add("ItalicFont", "RobotoItalic");

            resourceDictionary.Add("LineHeightLarge", 1.3d);
            // Heading sizes rise as the heading number falls, from FontSizeH7 at 20 to FontSizeH1
            // at 70. FontSizeBody1 (18) is larger than FontSizeSubtitle1 (16), so the body and
            // subtitle names do not follow the order of their values.
            resourceDictionary.Add("FontSizeOverline", 11d);
            resourceDictionary.Add("FontSizeCaption", 12d);
            resourceDictionary.Add("FontSizeBody2", 14d);
            resourceDictionary.Add("FontSizeSubtitle2", 15d);
            resourceDictionary.Add("FontSizeSubtitle1", 16d);
            resourceDictionary.Add("FontSizeBody1", 18d);
            resourceDictionary.Add("FontSizeH7", 20d);
            resourceDictionary.Add("FontSizeH6", 22d);
            resourceDictionary.Add("FontSizeH5", 30d);
            resourceDictionary.Add("FontSizeH4", 40d);
            resourceDictionary.Add("FontSizeH3", 45d);
            resourceDictionary.Add("FontSizeH2", 50d);
            resourceDictionary.Add("FontSizeH1", 70d);

            // Implicit Label style. Because it has no key, it applies to every Label without an
            // explicit Style. It does not reach Label subclasses, since ApplyToDerivedTypes stays
            // false. It reads FontSizeBody2 (14) and RegularFont, so both must already be in the
            // dictionary.
            Style labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = resourceDictionary["FontSizeBody2"] });
            labelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = resourceDictionary["RegularFont"] });
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            resourceDictionary.Add(labelStyle);

            // Implicit Button style. The implicit key is derived from the target type, so a second
            // keyless Button style would throw on Add. The ActionButton family below uses explicit
            // keys instead.
            Style buttonStyle = new Style(typeof(Button));
            buttonStyle.Setters.Add(new Setter { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            buttonStyle.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = resourceDictionary["FontSizeCaption"] });
            resourceDictionary.Add(buttonStyle);

            // Search bars get the same size 14 as plain labels.
            Style searchBarStyle = new Style(typeof(SearchBar));
            searchBarStyle.Setters.Add(new Setter { Property = SearchBar.FontSizeProperty, Value = resourceDictionary["FontSizeBody2"] });
            resourceDictionary.Add(searchBarStyle);

            // Matched by the exact type NavbarActionButton. A margin is given only for Android,
            // where Thickness(-8, 0) pushes the button 8 units outward on both the left and the
            // right, with no vertical change.
            Style navbarActionButtonStyle = new Style(typeof(NavbarActionButton));
            OnPlatform<Thickness> navbarActionButtonMargin = new OnPlatform<Thickness>();
            navbarActionButtonMargin.Android = new Thickness(-8d, 0d);
            navbarActionButtonStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = navbarActionButtonMargin });
            navbarActionButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = resourceDictionary["TormeliaPrimaryColor"] });
            navbarActionButtonStyle.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = resourceDictionary["FontSizeSubtitle1"] });
            navbarActionButtonStyle.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = resourceDictionary["SemiBoldFont"] });
            // A zero border and a transparent background leave only the primary-coloured text
            // showing.
            navbarActionButtonStyle.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 0d });
            navbarActionButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            navbarActionButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            resourceDictionary.Add(navbarActionButtonStyle);

            // Pull-to-refresh spinners and, further down, activity indicators both take the
            // primary colour.
            Style refreshViewStyle = new Style(typeof(RefreshView));
            refreshViewStyle.Setters.Add(new Setter { Property = RefreshView.RefreshColorProperty, Value = resourceDictionary["TormeliaPrimaryColor"] });
            resourceDictionary.Add(refreshViewStyle);

            // Image variant of the navbar button, requested as a 40 by 40 square. On Android the
            // padding of 8 on every side leaves 40 - 8 - 8 = 24 units each way for the image. It
            // also gets the same -8 horizontal margin as the text buttons.
            Style navbarActionImageButtonStyle = new Style(typeof(NavbarActionImageButton));
            OnPlatform<Thickness> navbarActionImageButtonPadding = new OnPlatform<Thickness>();
            navbarActionImageButtonPadding.Android = new Thickness(8d);
            navbarActionImageButtonStyle.Setters.Add(new Setter { Property = ImageButton.PaddingProperty, Value = navbarActionImageButtonPadding });
            OnPlatform<Thickness> navbarActionImageButtonMargin = new OnPlatform<Thickness>();
            navbarActionImageButtonMargin.Android = new Thickness(-8d, 0d);
            navbarActionImageButtonStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = navbarActionImageButtonMargin });
            // These two properties are declared by ImageButtonExtended. The image colour is white
            // and the highlight colour is the primary colour.
            navbarActionImageButtonStyle.Setters.Add(new Setter { Property = ImageButtonExtended.ImageHightlightColorProperty, Value = resourceDictionary["TormeliaPrimaryColor"] });
            navbarActionImageButtonStyle.Setters.Add(new Setter { Property = ImageButtonExtended.ImageColorProperty, Value = Color.White });
            navbarActionImageButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            navbarActionImageButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 40d });
            resourceDictionary.Add(navbarActionImageButtonStyle);

            Style activityIndicatorStyle = new Style(typeof(ActivityIndicator));
            activityIndicatorStyle.Setters.Add(new Setter { Property = ActivityIndicator.ColorProperty, Value = resourceDictionary["TormeliaPrimaryColor"] });
            resourceDictionary.Add(activityIndicatorStyle);

            // ApplyToDerivedTypes lets this implicit style reach subclasses of CarouselView as
            // well. With Loop false, the carousel stops at its first and last items instead of
            // wrapping around.
            Style carouselViewStyle = new Style(typeof(CarouselView));
            carouselViewStyle.ApplyToDerivedTypes = true;
            carouselViewStyle.Setters.Add(new Setter { Property = ItemsView.HorizontalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never });
            carouselViewStyle.Setters.Add(new Setter { Property = CarouselView.LoopProperty, Value = false });
            resourceDictionary.Add(carouselViewStyle);

            Style indicatorViewStyle = new Style(typeof(IndicatorView));
            // Also reaches IndicatorView subclasses. The unselected dots use the faint colour
            // below, the current dot uses the full primary colour, and every dot is 7 units in
            // size.
            indicatorViewStyle.ApplyToDerivedTypes = true;
            // This is TormeliaPrimaryColor at 0.2 alpha, written out in full. Changing the primary
            // colour does not update it.
            indicatorViewStyle.Setters.Add(new Setter { Property = IndicatorView.IndicatorColorProperty, Value = new Color(0d, 0.4000000059604645d, 0.800000011920929d, 0.20000000298023224d) });
            indicatorViewStyle.Setters.Add(new Setter { Property = IndicatorView.SelectedIndicatorColorProperty, Value = resourceDictionary["TormeliaPrimaryColor"] });
            indicatorViewStyle.Setters.Add(new Setter { Property = IndicatorView.IndicatorSizeProperty, Value = 7d });
            resourceDictionary.Add(indicatorViewStyle);

            // Keyed primary action button; only controls that ask for the ActionButton key get it.
            // Button.CornerRadius is an int property, so the value is the int 25, not a double. At
            // the requested height of 50, that radius is half the height and rounds each end
            // fully.
            Style actionButton = new Style(typeof(Button));
            actionButton.Setters.Add(new Setter { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            actionButton.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = resourceDictionary["TormeliaPrimaryColor"] });
            actionButton.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
            actionButton.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 0d });
            actionButton.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 25 });
            actionButton.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 50d });
            actionButton.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = resourceDictionary["FontSizeSubtitle2"] });
            actionButton.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = resourceDictionary["SemiBoldFont"] });
            // The group and state names must be CommonStates, Normal and Disabled, because those
            // are the names the visual state manager switches between when IsEnabled changes.
            // Normal has no setters, so an enabled button shows the style's own values, while
            // Disabled swaps to a black background with white text.
            VisualStateGroup commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(new VisualState { Name = "Normal" });
            VisualState disabledState = new VisualState { Name = "Disabled" };
            disabledState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Black });
            disabledState.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
            commonStates.States.Add(disabledState);
            VisualStateGroupList visualStateGroups = new VisualStateGroupList();
            visualStateGroups.Add(commonStates);
            actionButton.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStateGroups });
            resourceDictionary.Add("ActionButton", actionButton);

            Style inactiveActionButton = new Style(typeof(Button));
            // The cast reads back the style stored under ActionButton just above, so that entry
            // must be added first. A derived style inherits every ActionButton setter, including
            // the visual state groups, and overrides only the setters it lists.
            inactiveActionButton.BasedOn = (Style)resourceDictionary["ActionButton"];
            // Only the look comes from this style. IsEnabled is not set, so a button using it
            // still responds to taps unless its page disables it.
            inactiveActionButton.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = resourceDictionary["TormeliaDisabledColor"] });
            inactiveActionButton.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
            resourceDictionary.Add("InactiveActionButton", inactiveActionButton);

            Style secondaryActionButton = new Style(typeof(Button));
            secondaryActionButton.BasedOn = (Style)resourceDictionary["ActionButton"];
            // Reversed colours: the page background colour behind primary-coloured text.
            secondaryActionButton.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = resourceDictionary["TormeliaBackgroundColor"] });
            secondaryActionButton.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = resourceDictionary["TormeliaPrimaryColor"] });
            resourceDictionary.Add("SecondaryActionButton", secondaryActionButton);

            Style outlinedButtonStyle = new Style(typeof(Button));
            outlinedButtonStyle.BasedOn = (Style)resourceDictionary["ActionButton"];
            outlinedButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            outlinedButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
            // A border width of 1 overrides the 0 inherited from ActionButton. With a transparent
            // background, only the white border and white text are drawn.
            outlinedButtonStyle.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 1d });
            outlinedButtonStyle.Setters.Add(new Setter { Property = Button.BorderColorProperty, Value = Color.White });
            resourceDictionary.Add("OutlinedButtonStyle", outlinedButtonStyle);

            // Product titles use the medium-weight family at 16 with the 1.3 line-height
            // multiplier, so LineHeightLarge must be added before this lookup.
            Style labelProductTitleStyle = new Style(typeof(Label));
            labelProductTitleStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = resourceDictionary["FontSizeSubtitle1"] });
            labelProductTitleStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = resourceDictionary["SemiBoldFont"] });
            labelProductTitleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            labelProductTitleStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = resourceDictionary["LineHeightLarge"] });
            resourceDictionary.Add("LabelProductTitleStyle", labelProductTitleStyle);

            Style labelTextOnboardingStyle = new Style(typeof(Label));
            labelTextOnboardingStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = resourceDictionary["FontSizeSubtitle1"] });
            labelTextOnboardingStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            // Centring the label in its layout and its text inside it keeps wrapped lines centred
            // too.
            labelTextOnboardingStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            labelTextOnboardingStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            resourceDictionary.Add("LabelTextOnboardingStyle", labelTextOnboardingStyle);

            // The title variant repeats the onboarding body setters instead of using BasedOn, and
            // adds the medium-weight family and the Bold attribute. A change to the body style
            // does not reach it.
            Style labelTitreTextOnboardingStyle = new Style(typeof(Label));
            labelTitreTextOnboardingStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = resourceDictionary["FontSizeSubtitle1"] });
            labelTitreTextOnboardingStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = resourceDictionary["SemiBoldFont"] });
            labelTitreTextOnboardingStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            labelTitreTextOnboardingStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            labelTitreTextOnboardingStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            labelTitreTextOnboardingStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            resourceDictionary.Add("LabelTitreTextOnboardingStyle", labelTitreTextOnboardingStyle);

            // Section headers use the literal size 18 and an opaque black written as channels, not
            // the FontSizeBody1 key (also 18) or Color.Black. Changing those entries leaves
            // headers as they are.
            Style labelSectionHeaderStyle = new Style(typeof(Label));
            labelSectionHeaderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d, 0d, 0d) });
            labelSectionHeaderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            labelSectionHeaderStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            labelSectionHeaderStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            labelSectionHeaderStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 18d });
            labelSectionHeaderStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Color(0d, 0d, 0d, 1d) });
            resourceDictionary.Add("LabelSectionHeaderStyle", labelSectionHeaderStyle);
            // The home blocks' titles (news, market, games, shopping) are section headers.
            resourceDictionary.Add("LabelHomeSectionHeaderStyle", new Style(typeof(Label)) { BasedOn = labelSectionHeaderStyle });

            // The activated-offers count and its caption (home shopping block, offers home).
            Style labelBonChargesTitleSectionStyle = new Style(typeof(Label));
            // The family names are literal strings equal to the BoldFont and RegularFont values
            // but not linked to them, and the sizes 16 and 13 are literals too. Changing the font
            // or size keys does not reach these two styles.
            labelBonChargesTitleSectionStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "RobotoBold" });
            labelBonChargesTitleSectionStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
            labelBonChargesTitleSectionStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Color(0d, 0d, 0d, 1d) });
            resourceDictionary.Add("LabelBonChargesTitleSectionStyle", labelBonChargesTitleSectionStyle);
            Style labelBonChargesDescriptionSectionStyle = new Style(typeof(Label));
            labelBonChargesDescriptionSectionStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "RobotoRegular" });
            labelBonChargesDescriptionSectionStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 13d });
            labelBonChargesDescriptionSectionStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Color(0d, 0d, 0d, 1d) });
            resourceDictionary.Add("LabelBonChargesDescriptionSectionStyle", labelBonChargesDescriptionSectionStyle);

            // No template content is built here. LoadTemplate, reached through the IDataTemplate
            // interface, is set to the factory's LoadDataTemplate, and that delegate is called
            // whenever the template's content is created, so a template does no work until a
            // control uses it.
            ControlTemplate tabContentViewWithNavbar = new ControlTemplate();
            __TemplateFactory tabContentViewWithNavbarFactory = new __TemplateFactory();
            // The factory receives the template, this dictionary and the App in that order, and
            // the App again as root; the other four templates follow the same pattern.
            tabContentViewWithNavbarFactory.parentValues = new object[] { tabContentViewWithNavbar, resourceDictionary, this };
            tabContentViewWithNavbarFactory.root = this;
            ((IDataTemplate)tabContentViewWithNavbar).LoadTemplate = tabContentViewWithNavbarFactory.LoadDataTemplate;
            resourceDictionary.Add("TabContentViewWithNavbar", tabContentViewWithNavbar);

            // The modal template follows the same pattern with its own factory type.
            ControlTemplate modalTemplate = new ControlTemplate();
            __TemplateFactory1 modalTemplateFactory = new __TemplateFactory1();
            modalTemplateFactory.parentValues = new object[] { modalTemplate, resourceDictionary, this };
            modalTemplateFactory.root = this;
            ((IDataTemplate)modalTemplate).LoadTemplate = modalTemplateFactory.LoadDataTemplate;
            resourceDictionary.Add("ModalTemplate", modalTemplate);

            // Both popup templates below each get their own factory type, wired the same way.
            ControlTemplate popupTemplate = new ControlTemplate();
            __TemplateFactory2 popupTemplateFactory = new __TemplateFactory2();
            popupTemplateFactory.parentValues = new object[] { popupTemplate, resourceDictionary, this };
            popupTemplateFactory.root = this;
            ((IDataTemplate)popupTemplate).LoadTemplate = popupTemplateFactory.LoadDataTemplate;
            resourceDictionary.Add("PopupTemplate", popupTemplate);

            ControlTemplate titleAndClosePopupTemplate = new ControlTemplate();
            __TemplateFactory3 titleAndClosePopupTemplateFactory = new __TemplateFactory3();
            titleAndClosePopupTemplateFactory.parentValues = new object[] { titleAndClosePopupTemplate, resourceDictionary, this };
            titleAndClosePopupTemplateFactory.root = this;
            ((IDataTemplate)titleAndClosePopupTemplate).LoadTemplate = titleAndClosePopupTemplateFactory.LoadDataTemplate;
            resourceDictionary.Add("TitleAndClosePopupTemplate", titleAndClosePopupTemplate);

            // The fifth and last template. A page or view uses any of them by setting its
            // ControlTemplate to the matching key.
            ControlTemplate pageExtendedTemplate = new ControlTemplate();
            __TemplateFactory4 pageExtendedTemplateFactory = new __TemplateFactory4();
            pageExtendedTemplateFactory.parentValues = new object[] { pageExtendedTemplate, resourceDictionary, this };
            pageExtendedTemplateFactory.root = this;
            ((IDataTemplate)pageExtendedTemplate).LoadTemplate = pageExtendedTemplateFactory.LoadDataTemplate;
            resourceDictionary.Add("PageExtendedTemplate", pageExtendedTemplate);

            // Assigns the same dictionary, now complete; Resources has referred to it since the
            // start of the method.
            Resources = resourceDictionary;
        }
    }
}
