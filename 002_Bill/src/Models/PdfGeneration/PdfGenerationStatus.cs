/*
 * Status values reported during PDF generation: started, failed or completed.
 */
namespace Bill.Business.Models.PdfGeneration
{
    public enum PdfGenerationStatus
    {
        Started,
        Failed,
        Completed
    }
}
