/*
 * Defines a nested contract for platform code that opens a file by path and MIME type.
 */
using Xamarin.Forms;

namespace Bill.Services
{
    public class OpenFileService
    {
        public OpenFileService()
        {
        }

        public interface IOpenFileHelper
        {
            void OpenFileFromPath(string filePath, string mimeType);
        }
    }
}
