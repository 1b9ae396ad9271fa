/*
 * A composite button control. Label and ImageSource read and write the named child elements
 * directly. Command is a bindable property whose change callback copies each new value onto the
 * inner button, so a binding on this control drives that button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin
{
    public partial class MagasinActionButton : Grid
    {
        #region Public properties

        /// <summary>
        /// Not bindable: the value lives only in LabelAction.Text and raises no property change of
        /// its own.
        /// </summary>
        public string Label
        {
            get { return LabelAction.Text; }
            set { LabelAction.Text = value; }
        }

        public ImageSource ImageSource
        {
            get { return ImageAction.Source; }
            set { ImageAction.Source = value; }
        }


        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(Command), typeof(MagasinActionButton), null, BindingMode.OneWay, null, CommandChanged);

        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion

        #region Bindables

        /// <summary>
        /// The "as" cast turns a value that is not a Command into null, which clears the inner
        /// button's command.
        /// </summary>
        private static void CommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as MagasinActionButton).ButtonAction.Command = newValue as Command;
        }

        #endregion

        #region Constructors

        public MagasinActionButton()
        {
            // This must run before any property setter, because Label and ImageSource use child
            // elements created here.
            InitializeComponent();
        }

        #endregion
    }
}
