/*
 * Serves as a Grid base for form fields that hosts one main control, which a subclass supplies
 * through SetMainControl and which is bound to this element. Unfocused subscriptions are passed
 * straight to that control, Title switches IsTitleVisible, and FieldAutomationId is copied onto
 * the control when it changes.
 */
using System;
using Xamarin.Forms;

namespace Bill.Controls.Form
{
    public partial class FormElement : Grid
    {
        public event EventHandler<FocusEventArgs> Unfocused
        {
            // Handlers attach only to the control present at that moment; with no control set they
            // are not stored anywhere.
            add { if (_mainControl != null) { _mainControl.Unfocused += value; } }
            remove { if (_mainControl != null) { _mainControl.Unfocused -= value; } }
        }

        private View _mainControl;
        private string _title;
        /// <summary>
        /// A null or empty title hides the title; any other text shows it.
        /// </summary>
        public string Title { get => _title; set { _title = value; IsTitleVisible = !string.IsNullOrEmpty(value); OnPropertyChanged(nameof(Title)); } }

        private bool _isTitleVisible;
        public bool IsTitleVisible { get => _isTitleVisible; set { _isTitleVisible = value; OnPropertyChanged(nameof(IsTitleVisible)); } }

        public static readonly BindableProperty FieldAutomationIdProperty = BindableProperty.Create(nameof(FieldAutomationId), typeof(string), typeof(FormElement), default(string), BindingMode.TwoWay, propertyChanged: EntryAutomationIdChanged);

        public string FieldAutomationId { get => (string)GetValue(FieldAutomationIdProperty); set => SetValue(FieldAutomationIdProperty, value); }

        static void EntryAutomationIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (FormElement)bindable;

            // The id is applied only when the property changes, so a control set afterwards does
            // not receive it here.
            if (label._mainControl != null)
                label._mainControl.AutomationId = label.FieldAutomationId;
        }

        protected void SetMainControl(View mainControl)
        {
            // A control set before (the options given again) is replaced, not stacked under the new one.
            if (_mainControl != null)
                Children.Remove(_mainControl);
            _mainControl = mainControl;
            // With this element as binding context, bindings inside the control read this
            // element's properties.
            _mainControl.BindingContext = this;
            Children.Add(_mainControl);
        }

        protected Label LabelDescription => LabelDescriptionControl;

        public FormElement()
        {
            InitializeComponent();
        }
    }
}
