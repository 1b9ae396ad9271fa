/*
 * Receives the SMS Retriever broadcast and takes the first run of digits from a successfully
 * retrieved message. It publishes that run as an automatic OTP code through the MVVM Light
 * messenger, for whichever screen subscribed to that message.
 */
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.Phone;
using Android.OS;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Text.RegularExpressions;
using Bill.Tools.Messages.Msg;

namespace Bill.Droid.Services
{
    /// <summary>
    /// Requires the sender to hold the SMS Retriever send permission, so other apps cannot post
    /// this action here.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = true, Permission = SmsRetriever.SendPermission)]
    [IntentFilter(new string[] { SmsRetriever.SmsRetrievedAction })]
    public class SmsReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action != SmsRetriever.SmsRetrievedAction)
                {
                    return;
                }

                Bundle extra = intent.Extras;
                if (extra == null)
                {
                    return;
                }

                var status = (Android.Gms.Common.Apis.Statuses)extra.Get(SmsRetriever.ExtraStatus);
                // Timeout and other statuses publish nothing. Any exception in the handler is
                // swallowed, so a malformed broadcast does not crash the receiver.
                switch (status.StatusCode)
                {
                    case Android.Gms.Common.Apis.CommonStatusCodes.Success:
                        string message = (string)extra.Get(SmsRetriever.ExtraSmsMessage);
                        string pin = ExtractNumber(message);
                        Messenger.Default.Send(new AutoOTPForAndroid { Code = pin });
                        break;
                    case Android.Gms.Common.Apis.CommonStatusCodes.Timeout:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        // Returns the first digit sequence: "Your code is 4821, valid 5 min" gives "4821". Null,
        // empty or digit-free text gives an empty string.
        static string ExtractNumber(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            var result = Regex.Match(text, @"\d+").Value;
            return result;
        }
    }
}
