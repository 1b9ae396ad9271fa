/*
 * Represents one invoice link on a ticket detail and fetches that invoice as a duplicate on
 * demand. The command posts the invoice id and store id to the duplicate service. On success it
 * decodes the Base64 PDF from the response, writes it to a local file and opens it with the PDF
 * MIME type. On failure it shows a retry message instead. The owner's loader callback is switched
 * on before the request and off on each of these two outcomes.
 */
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Helpers;
using Bill.Services;
using PCLStorage;
using System;
using System.IO;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets
{
    public class TicketFactureItemViewModel
    {
        /// <summary>
        /// Callback from the owning view, called with true when the request starts and false once
        /// it completes.
        /// </summary>
        private Action<bool> _setLoader;

        private string _id;
        private string _idMagasin;

        public string Label { get; }


        public CommandAsync ShowFactureCommand
        {
            get
            {
                return new CommandAsync(ShowFactureAsync);
            }
        }

        private readonly OpenFileHelper _openFileHelper = new OpenFileHelper();

        public TicketFactureItemViewModel(TicketFacture facture, string idMagasin, Action<bool> setLoader)
        {
            _id = facture.Id;
            _idMagasin = idMagasin;
            _setLoader = setLoader;

            // The visible text is the resource format filled with the invoice id.
            Label = string.Format(TextResources.TicketFacture_DetailTicket_VoirFacture, _id);
        }

        private async System.Threading.Tasks.Task ShowFactureAsync()
        {
            _setLoader(true);
            HttpService httpService = DependencyService.Get<HttpService>();

            TicketFactureDuplicataPayload payload = new TicketFactureDuplicataPayload
            {
                IdFacture = _id,
                IdMagasin = _idMagasin
            };

            TicketFactureDuplicataResponse response = await httpService.Post<TicketFactureDuplicataResponse>(ServiceDescriptor.GET_TICKET_FACTURE_DUPLICATA, payload);
            // On failure the loader is hidden before the message is shown, so the message is not
            // covered by it.
            if (response.IsSuccessful)
            {
                // The file name comes from a resource format filled with the invoice id, so
                // opening the same invoice again reuses that name.
                await CreatePDFFileAsync(response.FactureBase64, string.Format(TextResources.Ticket_GenerationFichier_Nom, _id));
                _setLoader(false);
            }
            else
            {
                _setLoader(false);
                MessageHelper.DisplayInformation(TextResources.Ticket_Liste_DuplicataTitre,
                                                 TextResources.Ticket_Liste_Reessayer);
            }
        }


        private async System.Threading.Tasks.Task CreatePDFFileAsync(string base64StringPDF, string fileName)
        {
            // The whole PDF is decoded into memory. Text that is not valid Base64 makes Convert
            // throw a FormatException.
            var bytes = Convert.FromBase64String(base64StringPDF);

            // ReplaceExisting overwrites any earlier copy saved under the same name.
            IFile file = await SpecialFolder.Current.Local.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
            // The stream is disposed before the file is opened, so the written bytes are flushed
            // and the file is closed first.
            using (Stream stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
            {
                await stream.WriteAsync(bytes, 0, bytes.Length);
            }
            _openFileHelper.OpenFileFromPath(file.Path, "application/pdf");
        }
    }
}
