/*
 * Declares one operation: opening the file at a given path, with its MIME type supplied.
 */
namespace Bill.Business.Services
{
    public interface IOpenFileHelper
    {
        void OpenFileFromPath(string filePath, string mimeType);
    }
}
