using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls.Proxy;

namespace Bill.Controls.Navigation
{
	/// <summary>
	/// Shared Xamarin.Forms Control that displays a popin on top of the screen
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopinView : ContentView
	{
		/// <summary>
		/// Show/Hide the frame surrounding the popins child content.
		/// </summary>
		public bool IsFrameVisible
		{
			get { return (bool)GetValue(IsFrameVisibleProperty); }
			set { SetValue(IsFrameVisibleProperty, value); }
		}

		/// <summary>
		/// Xamarin.Forms Content Page that is shown inside the popin
		/// </summary>
		public View ChildContent
		{
			get { return (View)GetValue(ChildContentProperty); }
			set { SetValue(ChildContentProperty, value); }
		}

		/// <summary>
		/// Define the wanted height of the popin
		/// </summary>
		public double ContentHeightRequest
		{
			get { return (double)GetValue(ContentHeightRequestProperty); }
			set { SetValue(ContentHeightRequestProperty, value); }
		}

		/// <summary>
		/// Define the wanted width of the popin
		/// </summary>
		public double ContentWidthRequest
		{
			get { return (double)GetValue(ContentWidthRequestProperty); }
			set { SetValue(ContentWidthRequestProperty, value); }
		}

		/// <summary>
		/// Define if the popin should close if clicked upon on the background
		/// </summary>
		public bool CloseWhenBackgroundIsClicked
		{
			get { return (bool)GetValue(CloseWhenBackgroundIsClickedProperty); }
			set { SetValue(CloseWhenBackgroundIsClickedProperty, value); }
		}

		/// <summary>
		/// Set a command that should be executed when the user clicks on the overlay which closes the popin instead of closing it
		/// </summary>
		public Command CloseCommandOverride
		{
			get { return (Command)GetValue(CloseCommandOverrideProperty); }
			set { SetValue(CloseCommandOverrideProperty, value); }
		}

		/// <summary>
		/// Command for closing the popin
		/// </summary>
		public Command CloseCommand
		{
			get
			{
				// A new Command is built on each read. The overlay's tap recognizer reads it
				// through its binding.
				return new Command(Close);
			}
		}

		/// <summary>
		/// Set to true if the popin should scale to the size of the window and overwrite any height and width request
		/// </summary>
		public bool IsContentFullscreen
		{
			get { return (bool)GetValue(IsContentFullscreenProperty); }
			set { SetValue(IsContentFullscreenProperty, value); }
		}

		/// <summary>
		/// True if this should be on top of all other popins
		/// </summary>
		public bool TopMost { get; internal set; }

		public PopinView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The back button follows the same rules as a tap on the background, including the
		/// override and the CloseWhenBackgroundIsClicked flag.
		/// </summary>
		public void OnBackButtonPressed()
		{
			Close();
		}

		/// <summary>
		/// The frame is shown by default. Content added before this changes stays in the container
		/// chosen at that time.
		/// </summary>
		public static readonly BindableProperty IsFrameVisibleProperty
			= BindableProperty.Create("IsFrameVisible", typeof(bool), typeof(PopinView), true, BindingMode.OneWay);

		public static readonly BindableProperty ChildContentProperty
			= BindableProperty.Create("ChildContent", typeof(View), typeof(PopinView), null, BindingMode.OneWay, null, OnChildContentChanged);

		public static readonly BindableProperty ContentHeightRequestProperty
			= BindableProperty.Create("ContentHeightRequest", typeof(Double), typeof(PopinView), 0.0, BindingMode.OneWay);

		public static readonly BindableProperty ContentWidthRequestProperty
			= BindableProperty.Create("ContentWidthRequest", typeof(Double), typeof(PopinView), 0.0, BindingMode.OneWay);

		public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty
			= BindableProperty.Create("CloseWhenBackgroundIsClicked", typeof(bool), typeof(PopinView), true, BindingMode.OneWay);

		public static readonly BindableProperty CloseCommandOverrideProperty
			= BindableProperty.Create("CloseCommandOverride", typeof(Command), typeof(PageModal), null, BindingMode.OneWay);

		public static readonly BindableProperty IsContentFullscreenProperty
			= BindableProperty.Create("IsContentFullscreen", typeof(bool), typeof(PopinView), false, BindingMode.OneWay, null, IsContentFullscreenChanged);

		/// <summary>
		/// The content goes into the bordered Frame or the borderless grid depending on
		/// IsFrameVisible at the moment ChildContent is set, so IsFrameVisible must be assigned
		/// first. Only the chosen container is left visible.
		/// </summary>
		private static void OnChildContentChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var diet = (PopinView)bindable;
			if(diet.IsFrameVisible)
			{
				diet.GridDynamicContent.Children.Add(diet.ChildContent);
			}
			else
			{
				diet.GridDynamicContentNoBorder.Children.Add(diet.ChildContent);
			}
			diet.DynamicContentContainer.IsVisible = diet.IsFrameVisible;
			diet.GridDynamicContentNoBorder.IsVisible = !diet.IsFrameVisible;
		}

		public virtual void OnAppearing()
		{
			// The overlay starts at opacity 0.1 in the XAML and fades to fully opaque over 350 ms
			// each time the popin appears.
			Overlay.FadeTo(1, 350, Easing.SinIn);
			// Lifecycle calls reach the view model only when the BindingContext is a
			// PageViewModelBase. Any other context is skipped without error.
			var model = this.BindingContext as PageViewModelBase;
			if (model != null)
			{
				model.OnAppearing();
			}
		}

		public virtual void OnDisappearing()
		{
			var model = this.BindingContext as PageViewModelBase;
			if (model != null)
			{
				model.OnDisappearing(false);
			}
		}

		/// <summary>
		/// A size request of -1 clears the width and height, so the Fill options can stretch both
		/// containers to the whole window. Setting these values locally replaces the XAML bindings
		/// to ContentWidthRequest and ContentHeightRequest.
		/// </summary>
		private static void IsContentFullscreenChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var diet = (PopinView)bindable;
			diet.DynamicContentContainer.HeightRequest = -1;
			diet.DynamicContentContainer.WidthRequest = -1;
			diet.GridDynamicContentNoBorder.HeightRequest = -1;
			diet.GridDynamicContentNoBorder.WidthRequest = -1;
			diet.DynamicContentContainer.HorizontalOptions = LayoutOptions.Fill;
			diet.DynamicContentContainer.VerticalOptions = LayoutOptions.Fill;
			diet.GridDynamicContentNoBorder.HorizontalOptions = LayoutOptions.Fill;
			diet.GridDynamicContentNoBorder.VerticalOptions = LayoutOptions.Fill;
		}

		/// <summary>
		/// When CloseWhenBackgroundIsClicked is false this does nothing, so both the background tap
		/// and the back button leave the popin open.
		/// </summary>
		private void Close()
		{
			if (this.CloseWhenBackgroundIsClicked)
			{
				// A set override runs instead of the navigation pop and fully replaces it, so the
				// override must close the popin itself if that is wanted.
				if (CloseCommandOverride != null)
				{
					CloseCommandOverride.Execute(null);
					return;
				}
				DependencyService.Get<Services.NavigationService>().PopPopin();
			}
		}
	}
}
