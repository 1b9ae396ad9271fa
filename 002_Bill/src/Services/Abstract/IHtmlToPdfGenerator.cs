/*
 * Converts HTML to PDF with the given settings, reporting status through a callback rather than a
 * return value.
 */
using System;
using Bill.Business.Models.PdfGeneration;


namespace Bill.Business.Services.Abstract
{
    public interface IHtmlToPdfGenerator
    {
        void Convert(string htmlString, Action<PdfGenerationStatus> onPdfGenerationStatusChanged, PdfGeneratorService.HtmlToPdfSettings htmlToPdfSettings);
    }
}
