/*
 * An audio-only media control whose previous and next buttons forward to actions that callers
 * supply through bindable properties. Setting either action to a non-null value turns on its
 * matching enabled flag, and clearing it turns the flag off. A hidden video view is added to the
 * layout so that the VideoView override still returns a real view.
 */
using System;
using Plugin.MediaManager.Abstractions.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VideoView = Plugin.MediaManager.Forms.VideoView;

namespace Bill.Controls.Media
{
    public partial class MediaSoundControl : MediaControl
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(MediaSoundControl));
		
		// Needs to be registered so that XAML can use this property as target
		public static readonly BindableProperty PreviousActionProperty = BindableProperty.Create("PreviousAction", typeof(Action), typeof(MediaControl), propertyChanged: PreviousActionChanged);
		/// <summary>
		/// Works like PreviousActionProperty: its change callback sets NextMusicEnabled.
		/// </summary>
		public static readonly BindableProperty NextActionProperty = BindableProperty.Create("NextAction", typeof(Action), typeof(MediaControl), propertyChanged: NextActionChanged);

        private readonly VideoView _fakeVideoView;
        /// <summary>
        /// Both flags start false, which matches the null default of the actions.
        /// </summary>
        private bool _previousMusicEnabled;
        private bool _nextMusicEnabled;

        public override MediaFileType MediaType => MediaFileType.Audio;
        public Command PreviousMusicCommand { get; private set; }
		public Command NextMusicCommand { get; private set; }
		public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

		public Action PreviousAction 
		{ 
			get => (Action)GetValue(PreviousActionProperty); 
			set => SetValue(PreviousActionProperty, value); 
		}

		public Action NextAction
		{ 
			get => (Action)GetValue(NextActionProperty); 
			set => SetValue(NextActionProperty, value); 
		}

		public bool PreviousMusicEnabled
		{
			get => _previousMusicEnabled;
			set
			{
				// Notifies only on a real change, so setting the same value again raises no
				// PropertyChanged event.
				if (_previousMusicEnabled != value)
				{
					_previousMusicEnabled = value;
					OnPropertyChanged(nameof(PreviousMusicEnabled));
				}
			}
		}

		public bool NextMusicEnabled
		{
			get => _nextMusicEnabled;
			set
			{
				if (_nextMusicEnabled != value)
				{
					_nextMusicEnabled = value;
					OnPropertyChanged(nameof(NextMusicEnabled));
				}
			}
		}

		public override VideoView VideoView => _fakeVideoView;
		public override ProgressBar MediaProgressionBar => MediaProgressionBarControl;

		public MediaSoundControl()
		{
			// The commands have no change notification, so they are created before
			// InitializeComponent for XAML bindings to find them already set.
			PreviousMusicCommand = new Command(PlayPreviousMusic);
			NextMusicCommand = new Command(PlayNextMusic);

			InitializeComponent();

			// This must run after InitializeComponent, because GridRoot is created there.
			_fakeVideoView = new VideoView { Opacity = 0 };
			GridRoot.Children.Add(_fakeVideoView);
		}

		private static void PreviousActionChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((MediaSoundControl)bindable).PreviousMusicEnabled = newValue != null;
		}

		private static void NextActionChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((MediaSoundControl) bindable).NextMusicEnabled = newValue != null;
		}

		/// <summary>
		/// The command can still run when no action is set; the null check turns the call into a
		/// no-op.
		/// </summary>
		private void PlayPreviousMusic()
		{
			PreviousAction?.Invoke();
		}

		private void PlayNextMusic()
		{
			NextAction?.Invoke();
		}
		
    }
}
