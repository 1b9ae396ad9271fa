/*
 * Fits a modal page's card grid inside its root area: on the grid's first size change, it scales
 * the grid to the smaller of two margin-adjusted ratios and moves it to the root's vertical
 * centre.
 */
using System;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.SAV.DetailDossier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullscreenDossierPage : ContentPageBaseModal
    {
        const double marginVertical = 80;
        const double marginHorizontal = 20;
        public FullscreenDossierPage() : base(false, false)
        {
            InitializeComponent();
        }
        
        void FullScreenCardGrid_SizeChanged(object sender, EventArgs e)
        {
            // Root height is measured against the grid's width, and root width against its height.
            // For example, a root 800 high and a grid 360 wide give (800 - 80) / 360 = 2.
            var scaleVertical = (Root.Height - marginVertical) / FullScreenCardGrid.Width;
            var scaleHorizontal = (Root.Width - marginHorizontal) / FullScreenCardGrid.Height;
            FullScreenCardGrid.Scale = Math.Min(scaleVertical, scaleHorizontal);

            // Compte tenu de la manipulation en mode Fullscreen, on force la position de la card fullscreen pour qu'elle soit parfaitement centrée.
            FullScreenCardGrid.TranslationY = (Root.Height / 2) - FullScreenCardGrid.Bounds.Center.Y;
            // Detaching makes the scale and offset apply only once, on the first size change.
            FullScreenCardGrid.SizeChanged -= FullScreenCardGrid_SizeChanged;
        } 
    }
}
