/*
 * A three-state yes/no selector laid out as a Grid, whose nullable IsToggled value is bound
 * two-way. Setting the value, whether from a binding or from the Yes or No command, runs
 * IsToggledChanged. That callback recolors the yes and no labels, frames and box views using
 * colors from the application's resource dictionary. True highlights the yes side, false
 * highlights the no side, and null leaves both sides unhighlighted.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace Bill.Controls
{
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    public partial class YesNoSwitch : Grid
    {
        /// <summary>
        /// The default is null, meaning neither answer chosen. TwoWay mode lets the commands'
        /// changes flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(
            nameof(IsToggled),
            typeof(bool?),
            typeof(YesNoSwitch),
            null,
            BindingMode.TwoWay,
            propertyChanged: IsToggledChanged);

        /// <summary>
        /// These fields hold the named views that InitializeComponent creates.
        /// </summary>
        private readonly Label _yesLabel;
        private readonly Label _noLabel;
        private readonly Frame _yesFrame;
        private readonly Frame _noFrame;

        public YesNoSwitch()
        {
            // This must run first, since the named views it builds are null until then.
            InitializeComponent();
            _yesLabel = YesLabelView;
            _noLabel = NoLabelView;
            _yesFrame = YesFrameView;
            _noFrame = NoFrameView;
        }

        private static void IsToggledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var yn = (YesNoSwitch) bindable;
            // The selected side gets the primary color as its background, and its label text turns
            // white. The other side gets the background color.
            if (newValue is true)
            {
                yn._yesLabel.TextColor = Color.White;
                yn._yesLabel.BackgroundColor = (Color) Application.Current.Resources["TormeliaPrimaryColor"];
                yn._yesFrame.BackgroundColor = (Color) Application.Current.Resources["TormeliaPrimaryColor"];
                yn._noLabel.TextColor = (Color) Application.Current.Resources["TormeliaPrimaryColor"];
                yn._noLabel.BackgroundColor = (Color) Application.Current.Resources["TormeliaBackgroundColor"];
                yn._noFrame.BackgroundColor = (Color) Application.Current.Resources["TormeliaBackgroundColor"];
                yn.YesBoxView.BackgroundColor = (Color) Application.Current.Resources["TormeliaPrimaryColor"];
                yn.NoBoxView.BackgroundColor = (Color) Application.Current.Resources["TormeliaBackgroundColor"];
            }
            else
            {
                // This branch handles both false and null. The ternaries below pick the primary
                // color only for false, so null gives both sides the background color.
                yn._yesLabel.TextColor = (Color) Application.Current.Resources["TormeliaPrimaryColor"];
                yn._yesLabel.BackgroundColor = (Color) Application.Current.Resources["TormeliaBackgroundColor"];
                yn._yesFrame.BackgroundColor = (Color) Application.Current.Resources["TormeliaBackgroundColor"];
                yn._noLabel.TextColor = newValue is false ? Color.White : (Color) Application.Current.Resources["TormeliaPrimaryColor"];
                yn._noLabel.BackgroundColor = (Color) Application.Current.Resources[newValue is false ? "TormeliaPrimaryColor" : "TormeliaBackgroundColor"];
                yn._noFrame.BackgroundColor = (Color) Application.Current.Resources[newValue is false ? "TormeliaPrimaryColor" : "TormeliaBackgroundColor"];
                yn.YesBoxView.BackgroundColor = (Color) Application.Current.Resources["TormeliaBackgroundColor"];
                yn.NoBoxView.BackgroundColor = (Color) Application.Current.Resources[newValue is false ? "TormeliaPrimaryColor" : "TormeliaBackgroundColor"];
            }
        }

        /// <summary>
        /// Null means no answer selected.
        /// </summary>
        public bool? IsToggled
        {
            get => (bool?) GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        /// <summary>
        /// Each read creates a new Command instance.
        /// </summary>
        public Command YesCommand => new Command(YesClicked);

        public Command NoCommand => new Command(NoClicked);

        private void YesClicked()
        {
            // Returns early if yes is already selected.
            if (IsToggled is true)
                return;
            IsToggled = true;
        }

        private void NoClicked()
        {
            // Returns early if no is already selected. Otherwise it sets false, including when the
            // value was null.
            if (IsToggled is false)
                return;
            IsToggled = false;
        }
    }
}
