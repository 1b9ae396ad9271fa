/*
 * Describes a scratch card view through fixed coordinates and font sizes for its title image,
 * date, text lines and images, plus bindable properties for its content. The image, product,
 * provider and Date properties bind TwoWay. Percent and IsScratching are OneWayToSource, so the
 * control reports scratch progress to its binding source. The computed date strings format Date
 * with a fixed French culture.
 */
using System;
using System.Globalization;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.Controls
{
    public class ScratchControl : View
    {
        /// <summary>
        /// Title image bounds: x 43, y 0, 150 wide and 70 tall, so it spans x 43 to 193.
        /// </summary>
        public static readonly Rectangle TitleImageBounds = new Rectangle(43, 0, 150, 70);
        public static readonly Color TextColor = Color.Black;

        public const int TextFontSize = 10;
        public const int DateFontSize = 12;
        public const int FinFontSize = 9;

        /// <summary>
        /// The day line sits at y 75, and the month-year line sits 15 below it at y 90.
        /// </summary>
        public const double DateInformationYPosition = 75;
        public const double DateInformationYearsYPosition = 90;
        public const double DateInformationRightMargin = 6;

        /// <summary>
        /// The three information lines are 10 apart, at y 190, 200 and 210, and all use x 50.
        /// </summary>
        public const double TextLine1YPosition = 190;
        public const double TextLine2YPosition = 200;
        public const double TextLine3YPosition = 210;

        public const double TextLineXPosition = 50;

        public const double ProductImageTopMarginFromCenter = 35;
        public const double ProductImageHeight = 70;

        public const double ProviderImageLeftMarginFromCenter = 25;
        public const double ProviderImageTopMarginFromCenter = 100;
        public const double ProviderImageHeight = 20;

        #region Bindable Properties

        public static readonly BindableProperty BackgroundImageProperty = BindableProperty.Create(nameof(BackgroundImage), typeof(string), typeof(ScratchControl), null, BindingMode.TwoWay);

        public string BackgroundImage
        {
            get => (string)GetValue(BackgroundImageProperty);
            set => SetValue(BackgroundImageProperty, value);
        }

        /// <summary>
        /// With OneWayToSource, the control writes this value to the source, and later changes on
        /// the source do not update it. The default is 0.
        /// </summary>
        public static readonly BindableProperty PercentProperty = BindableProperty.Create(nameof(Percent), typeof(int), typeof(ScratchControl), 0, BindingMode.OneWayToSource);

        public int Percent
        {
            get => (int)GetValue(PercentProperty);
            set => SetValue(PercentProperty, value);
        }

        /// <summary>
        /// Flows the same way as Percent, so the source learns whether scratching is under way.
        /// </summary>
        public static readonly BindableProperty IsScratchingProperty = BindableProperty.Create(nameof(IsScratching), typeof(bool), typeof(ScratchControl), false, BindingMode.OneWayToSource);

        public bool IsScratching
        {
            get => (bool)GetValue(IsScratchingProperty);
            set => SetValue(IsScratchingProperty, value);
        }



        public static readonly BindableProperty ProductNameProperty = BindableProperty.Create(nameof(ProductName), typeof(string), typeof(ScratchControl), string.Empty, BindingMode.TwoWay);

        public string ProductName
        {
            get => (string)GetValue(ProductNameProperty);
            set => SetValue(ProductNameProperty, value);
        }

        public static readonly BindableProperty ProductImageUrlProperty = BindableProperty.Create(nameof(ProductImageUrl), typeof(string), typeof(ScratchControl), string.Empty, BindingMode.TwoWay);

        /// <summary>
        ///     URL de l'image du produit (et non de l'opérateur)
        /// </summary>
        public string ProductImageUrl
        {
            get => (string)GetValue(ProductImageUrlProperty);
            set => SetValue(ProductImageUrlProperty, value);
        }

        public static readonly BindableProperty ProviderImageUrlProperty = BindableProperty.Create(nameof(ProviderImageUrl), typeof(string), typeof(ScratchControl), null, BindingMode.TwoWay);

        public string ProviderImageUrl
        {
            get => (string)GetValue(ProviderImageUrlProperty);
            set => SetValue(ProviderImageUrlProperty, value);
        }

        /// <summary>
        /// DateTime.Now is read once, when this static field is created. Every instance therefore
        /// defaults to that same moment, not to its own creation time.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(ScratchControl), DateTime.Now, BindingMode.TwoWay);

        public DateTime Date
        {
            get => (DateTime)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        #endregion

        #region Calculated Properties

        /// <summary>
        ///     Date de fin avec le jour de la semaine et le jour du mois, par exemple "dimanche 25"
        /// </summary>
        public string DateFormated
        {
            get
            {
                // If the resource text has a placeholder that string.Format cannot fill, the
                // FormatException is caught. The raw resource text is then returned without a date
                // or a trailing newline.
                try
                {
                    return string.Format(TextResources.Jeux_GrattageControle_DateFin, Date.ToString("dddd dd", _cultureInfo)) + Environment.NewLine;
                }
                catch
                {
                    return TextResources.Jeux_GrattageControle_DateFin;
                }
            }
        }

        /// <summary>
        /// Produces the full French month name followed by the four-digit year, whatever the device
        /// culture.
        /// </summary>
        public string DateYears => Date.ToString("MMMM yyyy", _cultureInfo);

        /// <summary>
        /// Instance field initialisers run at construction, so this culture is ready before any
        /// getter above is called, even though it is declared after them.
        /// </summary>
        private readonly CultureInfo _cultureInfo = new CultureInfo("fr-FR");

        /// <summary>
        ///     Texte d'information affiché au dessus du ticket à gratter
        /// </summary>
        public string TextLigne1 => TextResources.Jeux_GrattageControle_Titre;

        /// <summary>
        ///     Texte d'information affiché au dessus du ticket à gratter
        /// </summary>
        public string TextLigne2 => TextResources.Jeux_GrattageControle_SousTitre;

        #endregion
    }
}
