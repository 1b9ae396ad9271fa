using Com.Infomil.Terminauxmobiles.Libaidl;

namespace Bill.Droid.AIDLFramework
{
    /// <summary>
    /// Informations about the current scan 
    /// </summary>
    public class InfoScanIxnelia
    {
        /// <summary>
        ///     Copy constructor
        /// </summary>
        /// <param name="_toCopy">Scan to copy</param>
        public InfoScanIxnelia(InfoScan _toCopy)
        {
            codeBarre = _toCopy.Get_codeBarre();
            dateScan = _toCopy.Get_dateScan();
            codeType = _toCopy.Get_codeType().ToString();
            // Stores this object's own hash at construction. It tells instances apart rather than
            // equal scans, and it does not follow later property changes.
            hashCode = GetHashCode();
        }

        /// <summary>
        ///     Barcode name
        /// </summary>
        public string codeBarre { get; set; }

        /// <summary>
        ///     Scan date
        /// </summary>
        public string dateScan { get; set; }

        /// <summary>
        ///     Barcode type
        /// </summary>
        public string codeType { get; set; }

        /// <summary>
        /// Hashcode
        /// </summary>
        public int hashCode { get; set; }
    }
}
