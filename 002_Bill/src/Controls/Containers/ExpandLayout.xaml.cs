/*
 * Expandable section made of a header view and a content pad; invoking the open/close command
 * animates the pad's height between zero and a measured height while a chevron rotates. Setting
 * either pad replaces the child in its container and arms a one-shot handler that records
 * Content's first laid-out height and then hides Content, so the section starts collapsed.
 * OpenClose relies on that recorded height, and if it is still 0, opening animates from 0 to 0.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Containers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpandLayout : Grid
    {
        /// <summary>
        /// Height taken from Content's first Height change after a pad is set, and reset to 0
        /// whenever either pad is replaced.
        /// </summary>
        private double _expandedPadHeight;
        private View _expandedPad;
        private View _headerPad;
        private bool _controlIsExpended;

        public static readonly BindableProperty SeparatorColorProperty =
            BindableProperty.Create(
                nameof(SeparatorColor),
                typeof(Color),
                typeof(ExpandLayout),
                (Color) Application.Current.Resources["TormeliaBackgroundColor"],
                BindingMode.OneWay,
                propertyChanged: SeparatorColorPropertyChanged);

        private static void SeparatorColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandLayout) bindable).SeparatorColor = (Color) newValue;
        }

        public Color SeparatorColor
        {
            get => (Color) GetValue(SeparatorColorProperty);
            set
            {
                SetValue(SeparatorColorProperty, value);
                OnPropertyChanged();
            }
        }

        public ExpandLayout() {
            InitializeComponent();
        }

        public Command OpenCloseCommand => new Command(OpenClose);

        public View ExpandedPad
        {
            get => _expandedPad;
            set
            {
                if (_expandedPad != value)
                {
                    _expandedPad = value;
                    UpdateContent();
                }
            }
        }

        public View HeaderPad
        {
            get => _headerPad;
            set
            {
                if (_headerPad != value)
                {
                    _headerPad = value;
                    UpdateHeader();
                }
            }
        }
        
        public View Chevron { get; set; }
        
        private void UpdateHeader()
        {
            _expandedPadHeight = 0;
            HeaderContainer.Children.Clear();
            HeaderContainer.Children.Add(HeaderPad);

            // Removing the handler before adding it keeps exactly one subscription, even when both
            // pads are set or one pad is set twice.
            Content.PropertyChanged -= Content_PropertyChanged;
            Content.PropertyChanged += Content_PropertyChanged;
        }

        private void UpdateContent()
        {
            _expandedPadHeight = 0;
            Content.Children.Clear();
            Content.Children.Add(ExpandedPad);

            Content.PropertyChanged -= Content_PropertyChanged;
            Content.PropertyChanged += Content_PropertyChanged;
        }

        public bool ControlIsExpended
        {
            get => _controlIsExpended;

            set
            {
                if (_controlIsExpended != value)
                {
                    _controlIsExpended = value;
                    OnPropertyChanged();
                }
            }
        }

        private void Content_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the first Height notification is used: it becomes the expanded size, then
            // Content is hidden and the handler detaches.
            if (e.PropertyName != "Height") return;

            _expandedPadHeight = Content.Height;
            Content.IsVisible = false;

            Content.PropertyChanged -= Content_PropertyChanged;
        }

        private void OpenClose()
        {
            // Input stays blocked until the animation's finished callback, so a second tap cannot
            // start a competing animation part-way through.
            InputTransparent = true;
            
            double angle;
            double from;
            double to;
            
            // Rotation
            if (!ControlIsExpended)
            {
                // Opening makes the content and separator visible before the height grows from 0
                // and turns the chevron to 0 degrees; closing swaps the heights and turns it to
                // 180.
                angle = 0;
                from = 0;
                to = _expandedPadHeight;
                Content.IsVisible = true;
                Separator.IsVisible = true;
            }
            else
            {
                angle = 180;
                from = _expandedPadHeight;
                to = 0;
            }

            // The start height is set before the animation begins; with a recorded height of 120,
            // opening animates HeightRequest from 0 to 120 and closing from 120 to 0.
            ExpandedPad.HeightRequest = from;

            // Apply Animation
            Chevron.RotateTo(angle, 250, null);
            // Runs for 250 ms at a 16 ms rate with SinInOut easing, alongside the 250 ms chevron
            // rotation.
            new Animation
            {
                {
                    0d,
                    1d,
                    new Animation(c => { ExpandedPad.HeightRequest = c; }, from, to,
                        Easing.SinInOut)
                }
            }.Commit(this, "animationExpand", 16, 250, null, (ev, s) =>
            {
                // The flag flips only here, so during the animation ControlIsExpended still
                // reports the previous state.
                ControlIsExpended = !ControlIsExpended;

                // Check si on doit masquer ou pas le content
                if (!ControlIsExpended)
                {
                    Content.IsVisible = false;
                    Separator.IsVisible = false;
                }
                else
                {
                    // A HeightRequest of -1 clears the fixed height, so the open pad sizes to its
                    // content again.
                    ExpandedPad.HeightRequest = -1;
                }

                InputTransparent = false;
            });
        }
    }
}
