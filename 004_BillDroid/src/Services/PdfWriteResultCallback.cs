/*
 * Translates the print framework's write results into a PdfGenerationStatus: a finished write
 * reports Saved, while a cancelled or failed write reports Error.
 */
using Android.Print;
using Android.Runtime;
using Bill.Models.PdfGeneration;
using Java.Lang;
using System;

namespace Bill.Droid.Services
{
    /// <summary>
    /// WriteResultCallback's constructor is package-private in Java, so the generated Java peer
    /// must be registered inside the android.print package to subclass it.
    /// </summary>
    [Register("android/print/PdfWriteResult")]
    public class PdfWriteResultCallback : PrintDocumentAdapter.WriteResultCallback
    {
        private readonly Action<PdfGenerationStatus> _onPdfGenerationStatusChanged;

        public PdfWriteResultCallback(Action<PdfGenerationStatus> onPdfGenerationStatusChanged)
        {
            _onPdfGenerationStatusChanged = onPdfGenerationStatusChanged;
        }

        public override void OnWriteFinished(PageRange[] pages)
        {
            base.OnWriteFinished(pages);
            _onPdfGenerationStatusChanged(PdfGenerationStatus.Saved);
        }

        public override void OnWriteCancelled()
        {
            base.OnWriteCancelled();
            _onPdfGenerationStatusChanged(PdfGenerationStatus.Error);
        }

        public override void OnWriteFailed(ICharSequence error)
        {
            base.OnWriteFailed(error);
            _onPdfGenerationStatusChanged(PdfGenerationStatus.Error);
        }
    }
}
