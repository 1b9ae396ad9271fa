/*
 * Carries the result of the password popup back to its listener: the server reply and whether one
 * arrived.
 */
using Bill.Services.Http;

namespace Bill.UI.Compte.ModifyPersonalData
{
    public class VerifyPasswordEventArgs
    {
        public GenericResponse ServerResponse { get; set; }
        public bool ServerHasResponded { get; set; }
    }
}
