/*
 * Builds a three-row form field (title, entry with an action button, error text) and passes its
 * bindable properties to the inner controls, most of them through bindings whose source is the
 * field itself. Validation runs in CheckValidationAndUpdateView, on every loss of focus or when a
 * caller asks for it. Its result is stored in IsValid, and the message of the first failing rule
 * is shown in the error row. UpdateLook applies the title, placeholder, mandatory mark and action
 * image whenever one of them changes. Focus, unfocus and completion of the entry are raised again
 * as this field's own events, with the field as the sender.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.Controls.Form
{
    /// <summary>
    /// A form's text field: title, entry (with an optional action image on its right), and the
    /// error of the last check under it. The field is checked when it loses the focus, and by
    /// CheckValidationAndUpdateView: mandatory and empty, shorter than MinLength, CustomValidation
    /// false, or IsEmailNotExist each give their message.
    /// </summary>
    public class TextField : Grid
    {
        #region Bindable properties

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TextField), string.Empty, propertyChanged: OnLookChanged);
        /// <summary>
        /// TwoWay, so text typed in the entry reaches a view model bound to Text.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextField), default(string), BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(TextField), default(string), propertyChanged: OnLookChanged);
        public static readonly BindableProperty PlaceholderOnFocusProperty = BindableProperty.Create(nameof(PlaceholderOnFocus), typeof(string), typeof(TextField), default(string));
        /// <summary>
        /// Passed to the entry, which limits what can be typed; int.MaxValue leaves the length
        /// unlimited.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(TextField), int.MaxValue);
        /// <summary>
        /// Checked only against non-empty text; the default of 0 never fails.
        /// </summary>
        public static readonly BindableProperty MinLengthProperty = BindableProperty.Create(nameof(MinLength), typeof(int), typeof(TextField), 0);
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(TextField), Keyboard.Default);
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(TextField), false);
        public static readonly BindableProperty IsTextPredictionEnabledProperty = BindableProperty.Create(nameof(IsTextPredictionEnabled), typeof(bool), typeof(TextField), true);
        public static readonly BindableProperty IsSpellCheckEnabledProperty = BindableProperty.Create(nameof(IsSpellCheckEnabled), typeof(bool), typeof(TextField), true);
        /// <summary>
        /// The mandatory flag changes the title's asterisk as well as validation, so it also
        /// triggers the look update.
        /// </summary>
        public static readonly BindableProperty IsMandatoryProperty = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(TextField), false, propertyChanged: OnLookChanged);
        public static readonly BindableProperty FieldLengthErrorMessageProperty = BindableProperty.Create(nameof(FieldLengthErrorMessage), typeof(string), typeof(TextField), default(string));
        /// <summary>
        /// Default true means no custom rule applies; false makes the check fail with
        /// CustomValidationMessage.
        /// </summary>
        public static readonly BindableProperty CustomValidationProperty = BindableProperty.Create(nameof(CustomValidation), typeof(bool), typeof(TextField), true, BindingMode.TwoWay);
        public static readonly BindableProperty CustomValidationMessageProperty = BindableProperty.Create(nameof(CustomValidationMessage), typeof(string), typeof(TextField), default(string));
        /// <summary>
        /// Checked only after every other rule has passed, so its message never hides an earlier
        /// error.
        /// </summary>
        public static readonly BindableProperty IsEmailNotExistProperty = BindableProperty.Create(nameof(IsEmailNotExist), typeof(bool), typeof(TextField), false);
        public static readonly BindableProperty TextFieldBackgroundColorProperty = BindableProperty.Create(nameof(TextFieldBackgroundColor), typeof(Color), typeof(TextField), Color.White);
        /// <summary>
        /// A null or empty image hides the action button; see UpdateLook.
        /// </summary>
        public static readonly BindableProperty ActionImageProperty = BindableProperty.Create(nameof(ActionImage), typeof(string), typeof(TextField), default(string), propertyChanged: OnLookChanged);
        public static readonly BindableProperty ActionButtonTappedProperty = BindableProperty.Create(nameof(ActionButtonTapped), typeof(ICommand), typeof(TextField));

        #endregion

        private readonly Label _titleLabel;
        private readonly Entry _entry;
        private readonly ImageButton _actionButton;
        private readonly Label _errorLabel;

        public event EventHandler<FocusEventArgs> TextFocused;
        public event EventHandler<FocusEventArgs> TextUnfocused;
        public event EventHandler Completed;

        public TextField()
        {
            RowSpacing = 4;
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            _titleLabel = new Label();
            Children.Add(_titleLabel, 0, 0);

            _entry = new Entry { BackgroundColor = Color.Transparent };
            // These bindings name this field as their source, so they keep working whatever
            // BindingContext the field inherits.
            _entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
            _entry.SetBinding(InputView.MaxLengthProperty, new Binding(nameof(MaxLength), source: this));
            _entry.SetBinding(InputView.KeyboardProperty, new Binding(nameof(Keyboard), source: this));
            _entry.SetBinding(Entry.IsPasswordProperty, new Binding(nameof(IsPassword), source: this));
            _entry.SetBinding(Entry.IsTextPredictionEnabledProperty, new Binding(nameof(IsTextPredictionEnabled), source: this));
            _entry.SetBinding(InputView.IsSpellCheckEnabledProperty, new Binding(nameof(IsSpellCheckEnabled), source: this));
            _entry.Focused += OnEntryFocused;
            _entry.Unfocused += OnEntryUnfocused;
            // Raised again with the field as the sender rather than the inner entry.
            _entry.Completed += (sender, e) => Completed?.Invoke(this, e);

            _actionButton = new ImageButton { BackgroundColor = Color.Transparent, WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
            // Tapping the image runs the ActionButtonTapped command; with no command bound, a tap
            // does nothing.
            _actionButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(ActionButtonTapped), source: this));

            // The entry and the button share one row inside a padded grid, so the field background
            // covers both of them.
            var field = new Grid { ColumnSpacing = 8, Padding = new Thickness(12, 0) };
            field.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            field.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            field.Children.Add(_entry, 0, 0);
            field.Children.Add(_actionButton, 1, 0);
            field.SetBinding(BackgroundColorProperty, new Binding(nameof(TextFieldBackgroundColor), source: this));
            Children.Add(field, 0, 1);

            _errorLabel = new Label { IsVisible = false, FontSize = 12 };
            // ErrorColor is read once, at construction, from the application's resources and cast
            // to Color; without that resource the label keeps its default colour.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("ErrorColor", out var errorColor))
            {
                _errorLabel.TextColor = (Color)errorColor;
            }
            Children.Add(_errorLabel, 0, 2);

            // Applies the initial title, placeholder and image, because property-changed callbacks
            // do not run for default values.
            UpdateLook();
        }

        #region Properties

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }

        /// <summary>
        /// Placeholder shown while the entry has the focus.
        /// </summary>
        public string PlaceholderOnFocus { get => (string)GetValue(PlaceholderOnFocusProperty); set => SetValue(PlaceholderOnFocusProperty, value); }

        public int MaxLength { get => (int)GetValue(MaxLengthProperty); set => SetValue(MaxLengthProperty, value); }
        public int MinLength { get => (int)GetValue(MinLengthProperty); set => SetValue(MinLengthProperty, value); }
        public Keyboard Keyboard { get => (Keyboard)GetValue(KeyboardProperty); set => SetValue(KeyboardProperty, value); }
        public bool IsPassword { get => (bool)GetValue(IsPasswordProperty); set => SetValue(IsPasswordProperty, value); }
        public bool IsTextPredictionEnabled { get => (bool)GetValue(IsTextPredictionEnabledProperty); set => SetValue(IsTextPredictionEnabledProperty, value); }
        public bool IsSpellCheckEnabled { get => (bool)GetValue(IsSpellCheckEnabledProperty); set => SetValue(IsSpellCheckEnabledProperty, value); }
        public bool IsMandatory { get => (bool)GetValue(IsMandatoryProperty); set => SetValue(IsMandatoryProperty, value); }
        public string FieldLengthErrorMessage { get => (string)GetValue(FieldLengthErrorMessageProperty); set => SetValue(FieldLengthErrorMessageProperty, value); }
        public bool CustomValidation { get => (bool)GetValue(CustomValidationProperty); set => SetValue(CustomValidationProperty, value); }
        public string CustomValidationMessage { get => (string)GetValue(CustomValidationMessageProperty); set => SetValue(CustomValidationMessageProperty, value); }
        public bool IsEmailNotExist { get => (bool)GetValue(IsEmailNotExistProperty); set => SetValue(IsEmailNotExistProperty, value); }
        public Color TextFieldBackgroundColor { get => (Color)GetValue(TextFieldBackgroundColorProperty); set => SetValue(TextFieldBackgroundColorProperty, value); }
        public string ActionImage { get => (string)GetValue(ActionImageProperty); set => SetValue(ActionImageProperty, value); }
        public ICommand ActionButtonTapped { get => (ICommand)GetValue(ActionButtonTappedProperty); set => SetValue(ActionButtonTappedProperty, value); }

        /// <summary>
        /// Behaviors of the inner entry (focus chaining, masks ...).
        /// </summary>
        public IList<Behavior> EntryBehaviors => _entry.Behaviors;

        /// <summary>
        /// True when the last check found no error.
        /// </summary>
        public bool IsValid { get; private set; } = true;

        #endregion

        /// <summary>
        /// Gives the focus to the entry itself.
        /// </summary>
        public void FocusOverride()
        {
            _entry.Focus();
        }

        /// <summary>
        /// Checks the field and shows the first error found, or hides the error.
        /// </summary>
        public void CheckValidationAndUpdateView()
        {
            // Null text is treated as empty, so a null Text counts as missing for a mandatory
            // field.
            var text = Text ?? string.Empty;
            var isValid = false;
            string error = null;

            // Rules are tried in order and only the first failure's message is shown. Example:
            // MinLength 5, text "abc", not mandatory; length 3 lies between 1 and 4, so
            // FieldLengthErrorMessage is shown and CustomValidation is never checked.
            if (IsMandatory && text.Length == 0)
            {
                error = TextResources.Compte_ModificationInfosPersonnelles_ChampObligatoire;
            }
            else if (text.Length > 0 && text.Length < MinLength)
            {
                // Empty text that is not mandatory skips the length rule, so an optional field may
                // be left blank.
                error = FieldLengthErrorMessage;
            }
            else if (!CustomValidation)
            {
                // If this message is null or empty, the field is still marked invalid but the
                // error row stays hidden.
                error = CustomValidationMessage;
            }
            else if (IsEmailNotExist)
            {
                // Reached only when the text passed every earlier rule.
                error = TextResources.PCE_IdentificationSaisieMail_ErreurMail;
            }
            else
            {
                // This is the only path that leaves the field valid.
                isValid = true;
            }

            // IsValid changes only here, so it reflects the last check and stays true until a
            // check runs.
            IsValid = isValid;
            _errorLabel.Text = error;
            // The error row is visible only while there is a message to show.
            _errorLabel.IsVisible = !string.IsNullOrEmpty(error);
        }

        private void OnEntryFocused(object sender, FocusEventArgs e)
        {
            // An empty PlaceholderOnFocus keeps the normal placeholder while the entry has the
            // focus.
            if (!string.IsNullOrEmpty(PlaceholderOnFocus))
            {
                _entry.Placeholder = PlaceholderOnFocus;
            }

            TextFocused?.Invoke(this, e);
        }

        private void OnEntryUnfocused(object sender, FocusEventArgs e)
        {
            // Restores the normal placeholder, replacing any placeholder shown during focus.
            _entry.Placeholder = Placeholder;
            // The check runs before TextUnfocused is raised, so handlers of that event can read an
            // up-to-date IsValid and error.
            CheckValidationAndUpdateView();
            TextUnfocused?.Invoke(this, e);
        }

        private static void OnLookChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TextField)bindable).UpdateLook();
        }

        /// <summary>
        /// A mandatory field's title ends with "*".
        /// </summary>
        private void UpdateLook()
        {
            // Skips the work while the inner controls are not yet created; the constructor calls
            // UpdateLook again once they exist.
            if (_titleLabel == null)
            {
                return;
            }

            // Example: Title "Name" on a mandatory field shows "Name*"; an empty title gets no
            // asterisk and is hidden by the next line.
            _titleLabel.Text = IsMandatory && !string.IsNullOrEmpty(Title) ? Title + "*" : Title;
            _titleLabel.IsVisible = !string.IsNullOrEmpty(Title);
            // Resets the entry's placeholder, which also replaces a focus placeholder if
            // Placeholder changes while the entry has the focus.
            _entry.Placeholder = Placeholder;
            _actionButton.Source = ActionImage;
            _actionButton.IsVisible = !string.IsNullOrEmpty(ActionImage);
        }
    }
}
