// Stands in for 004_BillDroid HtmlToPdfConverterImplementation (an Android WebView printed to PDF):
// writes the HTML's text, page by page, into a plain PDF file at the settings' path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Bill.Business.Models.PdfGeneration;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostHtmlToPdfGenerator : IHtmlToPdfGenerator
    {
        const int FontSize = 10, Leading = 13, Margin = 36;

        public void Convert(string htmlString, Action<PdfGenerationStatus> onPdfGenerationStatusChanged, PdfGeneratorService.HtmlToPdfSettings htmlToPdfSettings)
        {
            try
            {
                // Unlike a WebView printed to PDF, only the HTML's text reaches the file, in
                // 10-point Helvetica and cut after a fixed number of characters even mid-word, so
                // layout, images and styles are dropped. The width takes a character as half the
                // font size wide: a 595-point page gives (595 - 72) * 2 / 10 = 104 characters.
                WritePdf(htmlToPdfSettings.FilePath, TextLines(htmlString, (htmlToPdfSettings.PageWidth - 2 * Margin) * 2 / FontSize),
                         htmlToPdfSettings.PageWidth, htmlToPdfSettings.PageHeight);
                onPdfGenerationStatusChanged(PdfGenerationStatus.Completed);
            }
            catch (Exception e)
            {
                DeviceLog.Log("PDF failed: " + e.Message);
                onPdfGenerationStatusChanged(PdfGenerationStatus.Failed);
            }
        }

        /// <summary>The text of the HTML, a line per block, wrapped to width characters.</summary>
        static List<string> TextLines(string html, int width)
        {
            html = Regex.Replace(html ?? "", @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<(br|/p|/div|/tr|/h\d|/li|/table)[^>]*>", "\n", RegexOptions.IgnoreCase);
            var text = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " "));
            var lines = new List<string>();
            foreach (var block in text.Split('\n').Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l.Length > 0))
                for (int i = 0; i < block.Length; i += width)
                    lines.Add(block.Substring(i, Math.Min(width, block.Length - i)));
            return lines;
        }

        static void WritePdf(string path, List<string> lines, int pageWidth, int pageHeight)
        {
            int perPage = Math.Max(1, (pageHeight - 2 * Margin) / Leading);
            var pages = Enumerable.Range(0, Math.Max(1, (lines.Count + perPage - 1) / perPage))
                .Select(p => lines.Skip(p * perPage).Take(perPage).ToList()).ToList();
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((_, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 " + FontSize + " Tf " + Leading + " TL " + Margin + " " + (pageHeight - Margin) + " Td\n");
                foreach (var line in pages[i])
                    content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + pageWidth + " " + pageHeight + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = new MemoryStream())
            {
                void Write(string s) { var bytes = Latin1.GetBytes(s); file.Write(bytes, 0, bytes.Length); }
                Write("%PDF-1.4\n");
                var offsets = new List<long>();
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(file.Position);
                    Write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = file.Position;
                Write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
                Write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                File.WriteAllBytes(path, file.ToArray());
            }
        }

        // The WinAnsi encoding of the PDF font is Windows-1252.
        static readonly Encoding Latin1 = CodePagesEncodingProvider.Instance.GetEncoding(1252);
    }
}
