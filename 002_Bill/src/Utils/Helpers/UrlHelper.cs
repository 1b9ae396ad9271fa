using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using PCLStorage;

namespace Bill.Utils.Helpers
{
    /// <summary>
    /// Classe permettant de manipuler les uri/url
    /// </summary>
    public static class UrlHelper
    {
        /// <summary>
        /// Placeholders are matched and replaced literally, asterisks included. Inserted values are
        /// not URL-escaped.
        /// </summary>
        public const string NO_MAG_KEY = "*NO_MAGASIN*";
        public const string NO_JETON_KEY = "*NO_JETON*";
        public const string NO_FID_KEY = "*NO_FID*";

        /// <summary>
        /// Download a file from remote
        /// </summary>
        /// <param name="url">The remote url of the file to download</param>
        /// <param name="fileName">The name of the file to download in the specialized</param>
        /// <param name="replaceOldFile">True to replace the existing file by the new downloaded if it already exists and False to keep the existing file and create one with a unique name</param>
        /// <returns>A path of the file downloaded</returns>
        public static async Task<string> DownloadFileAsync(string url, string fileName, bool replaceOldFile = true)
        {
            try
            {
                IFolder folder = SpecialFolder.Current.Local;
                IFile file;
                // With replaceOldFile false, a clashing name gets a generated unique name, so the
                // returned path can differ from fileName.
                if (replaceOldFile)
                    file = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                else
                    file = await folder.CreateFileAsync(fileName, CreationCollisionOption.GenerateUniqueName);

                // The file is created before the request is made, so it remains in the folder if
                // the download fails.
                var httpClient = new HttpClient();
                var bytes = await httpClient.GetByteArrayAsync(url);
                using (Stream fs = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    await fs.WriteAsync(bytes, 0, bytes.Length);
                }

                return file.Path;
            }
            catch
            {
                // Every failure, network or storage, becomes an empty string. Callers must test
                // for it rather than catch.
                return string.Empty;
            }
        }

        /// <summary>
        /// Services paramètres spécifique BillList permettant de remplacer les expressions rationelles par des valeurs
        /// </summary>
        /// <param name="urlBrut">Url contenant des expressions rationnelles</param>
        /// <returns>Url avec des valeurs utilisateur</returns>
        public static string UrlEncode(string urlBrut)
        {
            // Null comes back unchanged. Each placeholder is replaced at every occurrence. A
            // missing store or card number becomes empty; for example, "?mag=*NO_MAGASIN*" with no
            // store gives "?mag=".
            string result = urlBrut;
            if (null == urlBrut)
                return urlBrut;
            if (urlBrut.Contains(NO_MAG_KEY))
            {
                if (App.AppContext.CurrentMagasin == null)
                {
                    result = result.Replace(NO_MAG_KEY, string.Empty);
                }
                else
                {
                    result = result.Replace(NO_MAG_KEY, App.AppContext.CurrentMagasin.Id ?? string.Empty);
                }
            }
            if (urlBrut.Contains(NO_JETON_KEY))
            {
                // A null Token removes the placeholder, since string.Replace treats a null
                // replacement as empty.
                result = result.Replace(NO_JETON_KEY, App.AppContext.Token);
            }
            if (urlBrut.Contains(NO_FID_KEY))
            {
                result = result.Replace(NO_FID_KEY, App.AppContext.FidelityCardNumber ?? string.Empty);
            }
            return result;
        }

        private static readonly string[] LST_SCHEMES_ALLOWED = new[] { "http", "https" };

        public static bool CheckWebUrl(ref string url)
        {
            if (url.StartsWith("www.", System.StringComparison.Ordinal))
            {
                url = LST_SCHEMES_ALLOWED[0] + "://" + url;
            }
            Uri uriResult;
            bool result = Uri.TryCreate(url, UriKind.Absolute, out uriResult)
                && uriResult.IsWellFormedOriginalString()
                && LST_SCHEMES_ALLOWED.Contains(uriResult.Scheme);

            return result;
        }
    }
}
