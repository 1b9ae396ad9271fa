/*
 * Holds the text and severity of a status banner; built from a general message, it takes the text
 * from GetText and keeps the message in General, while one built from plain text leaves General at
 * its default, None.
 */
using Bill.Business.Resources;

namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// A status banner for the page on screen: a text, or one of the general messages, with a
    /// severity. Callers name some values in two spellings; each pair is one value.
    /// </summary>
    public class DisplayStatusMessage
    {
        public enum Severity
        {
            /// <summary>
            /// Each alias has the same underlying value as its target, so Severity.INFO ==
            /// Severity.Info and a switch cannot list both as separate cases.
            /// </summary>
            Info,
            INFO = Info,
            Information = Info,
            Low = Info,
            Success,
            SUCCESS = Success,
            Warning,
            WARNING = Warning,
            Error,
            ERROR = Error,
            Unknown,
        }

        public enum GeneralMessage
        {
            /// <summary>
            /// None is the first member, so it is the value General keeps when the string
            /// constructor is used.
            /// </summary>
            None,
            NoConnection,
            /// <summary>
            /// Every spelling down to NoInternetToast equals NoConnection, so GetText gives each of
            /// them the no-internet text.
            /// </summary>
            NoConnexion = NoConnection,
            NoInternetConnection = NoConnection,
            NO_INTERNET = NoConnection,
            NoNetwork = NoConnection,
            NoNetWork = NoConnection,
            PAS_DE_RESEAU = NoConnection,
            NoInternetToast = NoConnection,
            Error,
            ERROR = Error,
            GenericErrors = Error,
            SERVICE_UNAVAILABLE,
            IN_CAHCE,
        }

        public string Message { get; }

        public GeneralMessage General { get; }

        public Severity Level { get; }

        public DisplayStatusMessage(string message, Severity severity = Severity.Info)
        {
            Message = message;
            Level = severity;
        }

        /// <summary>
        /// The chained constructor runs first, so Message and Level are set from GetText before
        /// this body sets General.
        /// </summary>
        public DisplayStatusMessage(GeneralMessage generalMessage, Severity severity = Severity.Info)
            : this(GetText(generalMessage), severity)
        {
            General = generalMessage;
        }

        private static string GetText(GeneralMessage generalMessage)
        {
            switch (generalMessage)
            {
                case GeneralMessage.NoConnection:
                    return TextResources.Commun_Bandeau_PasInternet;
                case GeneralMessage.Error:
                    return TextResources.Commun_Bandeau_ErreurServeur;
                case GeneralMessage.SERVICE_UNAVAILABLE:
                    return TextResources.Commun_ErreurServerIndisponible_Message;
                case GeneralMessage.IN_CAHCE:
                    return TextResources.Commun_EmptyMode_PasConnexion;
                // None, and any value outside the enum, leaves Message null.
                default:
                    return null;
            }
        }
    }
}
