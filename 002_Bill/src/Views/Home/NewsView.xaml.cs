/*
 * A news grid with a fixed 300 height that, whenever its collection view's items source changes,
 * sets that list's background colour from how many news items the bound home view model holds.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.ViewModels.Home;

namespace Bill.Views.Home
{
    public partial class NewsView : Grid
    {
        public NewsView()
        {
            HeightRequest = 300;
            InitializeComponent();
        }

        private void CollectionViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ItemsSource")
            {
                if (BindingContext is HomeViewModel homeViewModel && homeViewModel.News != null)
                {
                    // Two or more items give a transparent background; zero or one, such as a
                    // single story, gives white.
                    CollectionViewNews.BackgroundColor = homeViewModel.News.Count > 1 ? Color.Transparent : Color.White;
                }
            }
        }
    }
}
