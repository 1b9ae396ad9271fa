// Stand-in for ZXing.Net.Mobile.Forms.ZXingBarcodeImageView of the ZXing.Net.Mobile.Forms package:
// an Image showing BarcodeValue encoded as BarcodeFormat with BarcodeOptions. The served ZXing.Net
// encodes it (pure barcode, sized by WidthRequest/HeightRequest, else by the laid-out size) and the
// pixels become the image's Source as a BMP. A value the format cannot encode leaves no image.
using System;
using System.Diagnostics;
using System.IO;
using ZXing.Common;
using ZXing.Rendering;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView), default(string));
        public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE);
        public static readonly BindableProperty BarcodeOptionsProperty = BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), default(EncodingOptions));

        public string BarcodeValue
        {
            get => (string)GetValue(BarcodeValueProperty);
            set => SetValue(BarcodeValueProperty, value);
        }

        public BarcodeFormat BarcodeFormat
        {
            get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
            set => SetValue(BarcodeFormatProperty, value);
        }

        public EncodingOptions BarcodeOptions
        {
            get => (EncodingOptions)GetValue(BarcodeOptionsProperty);
            set => SetValue(BarcodeOptionsProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == BarcodeValueProperty.PropertyName || propertyName == BarcodeFormatProperty.PropertyName
                || propertyName == BarcodeOptionsProperty.PropertyName || propertyName == WidthRequestProperty.PropertyName
                || propertyName == HeightRequestProperty.PropertyName || propertyName == WidthProperty.PropertyName
                || propertyName == HeightProperty.PropertyName)
            {
                Regenerate();
            }
        }

        void Regenerate()
        {
            if (string.IsNullOrEmpty(BarcodeValue))
            {
                Source = null;
                return;
            }

            var options = BarcodeOptions ?? new EncodingOptions();
            options.PureBarcode = true;
            if (WidthRequest > 0)
                options.Width = (int)WidthRequest;
            else if (Width > 0)
                options.Width = (int)Width;
            if (HeightRequest > 0)
                options.Height = (int)HeightRequest;
            else if (Height > 0)
                options.Height = (int)Height;

            // This view encodes the barcode itself and sets the pixels as Source. In
            // ZXing.Net.Mobile.Forms, the platform renderer does the encoding and puts the bitmap
            // on the native image view.
            var writer = new BarcodeWriterPixelData { Format = BarcodeFormat, Options = options };
            PixelData pixels;
            try
            {
                pixels = writer.Write(BarcodeValue);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is WriterException)
            {
                Debug.WriteLine($"ZXingBarcodeImageView: cannot encode '{BarcodeValue}' as {BarcodeFormat}: {ex.Message}");
                Source = null;
                return;
            }

            var bmp = ToBmp(pixels);
            Source = ImageSource.FromStream(() => new MemoryStream(bmp));
        }

        /// <summary>A 32-bit top-down BMP file of ZXing's BGRA pixels.</summary>
        static byte[] ToBmp(PixelData pixels)
        {
            const int HeaderSize = 14 + 40;
            using var stream = new MemoryStream(HeaderSize + pixels.Pixels.Length);
            using var writer = new BinaryWriter(stream);
            writer.Write((byte)'B');
            writer.Write((byte)'M');
            writer.Write(HeaderSize + pixels.Pixels.Length);
            writer.Write(0);
            writer.Write(HeaderSize);
            writer.Write(40);
            writer.Write(pixels.Width);
            writer.Write(-pixels.Height);
            writer.Write((short)1);
            writer.Write((short)32);
            writer.Write(0);
            writer.Write(pixels.Pixels.Length);
            writer.Write(2835);
            writer.Write(2835);
            writer.Write(0);
            writer.Write(0);
            writer.Write(pixels.Pixels);
            writer.Flush();
            return stream.ToArray();
        }
    }
}
