/*
 * GenericResponse used for the PCE calls, adding two named result codes for email cases.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PCE
{
    public class PCEResponse : GenericResponse
    {
        public const int PCEEmailNotExistCR = 50;
        public const int PCEEmailInvalidCR = 51;
    }
}
