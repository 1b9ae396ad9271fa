using Xamarin.Forms;
using ZXing.Common;
using ZXing.Net.Mobile.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// The app's barcode (card, vouchers): the value drawn in the given format as a pure barcode,
    /// without a quiet-zone margin, filling the requested size.
    /// </summary>
    public class BarcodeImageView : ZXingBarcodeImageView
    {
        public BarcodeImageView()
        {
            BarcodeOptions = new EncodingOptions { PureBarcode = true, Margin = 0 };
        }
    }
}
