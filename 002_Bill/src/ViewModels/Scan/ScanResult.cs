/*
 * Carries one scanned or typed code with its format name and add-on. ConvertZXingFormatToString
 * stores a scanner format as its enum member name, so EAN_13 becomes "EAN_13".
 */
namespace Bill.ViewModels.Scan
{
    public class ScanResult
    {
        public const string ManualInputType = "SAISIE";
        public const string UnknownType = "SAISIE";

        public string BarcodeFormat { get; set; }
        public string BarcodeValue { get; set; }
        public string BarcodeAddon { get; set; }

        public static string ConvertZXingFormatToString(ZXing.BarcodeFormat format)
        {
            return format.ToString();
        }
    }
}
