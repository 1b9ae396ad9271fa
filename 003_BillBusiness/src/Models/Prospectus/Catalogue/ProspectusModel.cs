using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Bill.Business.Models.Prospectus.Catalogue
{
    /// <summary>
    /// A catalogue open in the reader: its pages, their shape and its errata. The pages are filled
    /// by ProspectusManager.Load once the details are known; the page listener hears of each page
    /// image downloaded.
    /// </summary>
    public class ProspectusModel : INotifyPropertyChanged
    {
        private ProspectusPage[] _pages;
        private List<Erratum> _errata;

        public event PropertyChangedEventHandler PropertyChanged;

        public ProspectusModel(long id, int vitesse)
        {
            Id = id;
            Vitesse = vitesse;
        }

        public long Id { get; }

        public int Vitesse { get; }

        /// <summary>
        /// Names the catalogue's cached details and its folder of page images, e.g. "1234_5".
        /// </summary>
        public string UniqueKey => $"{Id}_{Vitesse}";

        /// <summary>
        /// Address of a page image, {0} the page number and {1} the image quality.
        /// </summary>
        public string UrlPages { get; set; }

        /// <summary>
        /// Width over height of a page.
        /// </summary>
        public double PageRatio { get; set; } = 1;

        public ProspectusPage[] Pages
        {
            get => _pages;
            set
            {
                _pages = value;
                OnPropertyChanged();
            }
        }

        public List<Erratum> Errata
        {
            get => _errata;
            set
            {
                _errata = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(GotErrata));
                OnPropertyChanged(nameof(ErrataCount));
            }
        }

        public bool GotErrata => Errata?.Any() == true;

        public int ErrataCount => Errata?.Count ?? 0;

        public IPageListener PageListener { get; private set; }

        public void SetPageListener(IPageListener pageListener)
        {
            PageListener = pageListener;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// One page of a catalogue open in the reader: its number (from 1), the image shown and its
    /// quality, the thumbnail of the mosaic and the products placed on it.
    /// </summary>
    public class ProspectusPage : INotifyPropertyChanged
    {
        private string _thumbnail;
        private string _image;

        public event PropertyChangedEventHandler PropertyChanged;

        public ProspectusPage(int number, List<ProspectusProductResponse> produits)
        {
            Number = number;
            Produits = produits ?? new List<ProspectusProductResponse>();
        }

        public int Number { get; }

        public List<ProspectusProductResponse> Produits { get; }

        public string Thumbnail
        {
            get => _thumbnail;
            set
            {
                _thumbnail = value;
                OnPropertyChanged();
            }
        }

        public string Image
        {
            get => _image;
            set
            {
                _image = value;
                OnPropertyChanged();
            }
        }

        public ProspectusManager.ImageQuality CurrentImageQuality { get; set; }

        /// <summary>
        /// The product whose place holds the point, given in fractions of the page's width and
        /// height; null when none does.
        /// </summary>
        public ProspectusProductResponse ProduitAt(Point point)
        {
            return Produits.FirstOrDefault(produit => produit.Rect.Contains(point));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
