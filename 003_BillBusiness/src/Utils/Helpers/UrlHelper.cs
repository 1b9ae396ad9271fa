/*
 * URL utilities: downloading a file into the app's local folder, filling placeholder keys in a URL
 * from the app context, and checking that a string is an absolute, well-formed http or https URL.
 */
using PCLStorage;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;


namespace Bill.Business.Utils.Helpers
{
    public static class UrlHelper
    {
        #region Constantes
        private static readonly string[] LST_SCHEMES_ALLOWED = { "http", "https" };

        public const string NO_MAG_KEY = "*NO_MAGASIN*";
        public const string NO_JETON_KEY = "*NO_JETON*";
        public const string NO_FID_KEY = "*NO_FID*";
        #endregion

        #region Méthodes statiques
        /// <summary>
        /// Returns the saved file's path, or an empty string on any failure from file creation
        /// through download and write. With replaceOldFile false, an existing name gets a unique
        /// variant, so the returned path may differ from fileName.
        /// </summary>
        public static async Task<string> DownloadFileAsync(string url, string fileName, bool replaceOldFile = true)
        {

            try
            {
                IFolder folder = SpecialFolder.Current.Local;
                IFile file;

                if (replaceOldFile)
                {
                    file = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                }
                else
                {
                    file = await folder.CreateFileAsync(fileName, CreationCollisionOption.GenerateUniqueName);
                }

                var httpClient = new HttpClient();
                var fileBytes = await httpClient.GetByteArrayAsync(url);

                using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    await stream.WriteAsync(fileBytes, 0, fileBytes.Length);
                }

                return file.Path;
            }
            catch
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// Null input is returned as null. A missing store id or card number becomes an empty
        /// string, and String.Replace removes the token key when Token is null.
        /// </summary>
        public static string UrlEncode(string urlBrut)
        {
            string url = urlBrut;

            if (url == null) return url;

            // Post-traitement pour affectation des valeurs techniques
            if (url.Contains(NO_MAG_KEY))
            {
                url = url.Replace
                    (NO_MAG_KEY,
                        AppContext.Context.CurrentMagasin?.Id ?? string.Empty
                    );
            }
            // Post-traitement pour affectation des valeurs techniques
            if (url.Contains(NO_JETON_KEY))
            {
                url = url.Replace
                    (NO_JETON_KEY,
                        AppContext.Context.Token
                    );
            }
            // Post-traitement pour affectation des valeurs techniques
            if (url.Contains(NO_FID_KEY))
            {
                url = url.Replace
                    (NO_FID_KEY,
                        AppContext.Context.FidelityCardNumber ?? string.Empty
                    );
            }

            return url;
        }

        public static bool CheckWebUrl(ref string url)
        {
            if (url.StartsWith("www.", StringComparison.Ordinal))
            {
                url = LST_SCHEMES_ALLOWED.First() + "://" + url;
            }

            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) &&
                   uri.IsWellFormedOriginalString() &&
                   LST_SCHEMES_ALLOWED.Contains(uri.Scheme);
        } 
        #endregion
    }
}
