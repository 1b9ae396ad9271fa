/*
 * Code-behind for a tab view that shrinks the JeuAcessWidth and JeuAcessHeight resources whenever
 * its collection view becomes narrower than the stored width.
 */
using Bill.Controls;
using Bill.Controls.Navigation;
using Bill.Data;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JeuxView : TabContentView
    {
        public JeuxView()
        {
            InitializeComponent();
        }

        void CollectionViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CollectionView.WidthProperty.PropertyName)
            {
                var collectionView = (CollectionView)sender;
                double width = (double)Resources["JeuAcessWidth"];

                if (collectionView.Width < width)
                {
                    // Both sizes scale by one ratio, keeping their proportion: a 150-wide view
                    // against width 200 gives 0.75. The resources are overwritten, so they never
                    // grow back.
                    var factor = collectionView.Width / width;

                    Resources["JeuAcessWidth"] = width * factor;
                    Resources["JeuAcessHeight"] = (double)Resources["JeuAcessHeight"] * factor;
                }
            }
        }
    }
}
