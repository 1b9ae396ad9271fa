// Stand-in for Rg.Plugins.Popup: the XAML namespace "http://rotorgames.com" under which XAML names PopupPage.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]
