/*
 * Converts an HTML string into a PDF in local storage, using a platform converter resolved from
 * DependencyService. It reports progress through the caller's callback and returns the target
 * path.
 */
using PCLStorage;
using System;
using System.IO;
using Bill.Business.Models.PdfGeneration;
using Bill.Business.Services.Abstract;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class PdfGeneratorService
    {
        #region Public methods

        public string GeneratePdf(string fileName, string htmlString, Action<PdfGenerationStatus> onPdfGenerationStatus)
        {
            onPdfGenerationStatus(PdfGenerationStatus.Started);

            var htmlToPdfSettings = new HtmlToPdfSettings
            {
                FilePath = Path.Combine(FileSystem.Current.LocalStorage.Path, fileName.Replace("/", ".") + ".pdf")
            };

            // Each '#' in the HTML is replaced with a space before conversion.
            DependencyService.Get<IHtmlToPdfGenerator>().Convert(htmlString.Replace('#', ' '), onPdfGenerationStatus, htmlToPdfSettings);

            return htmlToPdfSettings.FilePath;
        }
        #endregion

        #region Structs, enums

        public class HtmlToPdfSettings
        {
            public string FilePath { get; set; }

            public int PageHeight { get; set; } = 1024;

            public int PageWidth { get; set; } = 512;

            public int PageDPI { get; set; } = 300;
        }
        #endregion
    }
}
