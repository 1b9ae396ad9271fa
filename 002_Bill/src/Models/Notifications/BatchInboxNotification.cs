/*
 * Inbox notification for the notification centre: title, body, receipt time and an optional deep
 * link, with read-only members that build a relative date label, an icon name from the link and
 * clickability. Only IsUnread raises change notices, and it also notifies IsClickable because that
 * value depends on it. Equality and hashing use title, body, receipt time and link, so copies with
 * those equal match whatever their read, new or deleted state.
 */
using Bill.Business.Resources;
using Bill.UI.TabControl;
using Bill.Utils.Extensions;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Bill.Business.Models.Notifications
{
    public class BatchInboxNotification : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills the name when called from a property; IsUnread passes names
        /// explicitly.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public string Title { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// Compared with DateTime.UtcNow in DateFormatted, so it is treated as UTC; a local time
        /// shifts the label by the offset.
        /// </summary>
        public DateTime DateTimeReceived { get; set; }

        /// <summary>
        /// Starts true and raises no change notice.
        /// </summary>
        public bool IsNew { get; set; } = true;

        bool isUnread = true;
        public bool IsUnread
        {
            get => isUnread;
            set
            {
                if (value != isUnread)
                {
                    isUnread = value;

                    OnPropertyChanged(nameof(IsUnread));
                    // IsClickable depends on IsUnread, so bound views need this second notice to
                    // refresh it.
                    OnPropertyChanged(nameof(IsClickable));
                }
            }
        }

        public string DeepLink { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// A read notification stays clickable only when it has a deep link.
        /// </summary>
        public bool IsClickable => this.DeepLink != null || this.IsUnread;

        /// <summary>
        /// Chooses by age: under 1 hour the recent text, under 1 day whole hours, under 3 days
        /// whole days, else the short date. E.g. 30 hours old gives the days text with 1; a future
        /// time gives the recent text.
        /// </summary>
        public string DateFormatted
        {
            get
            {
                TimeSpan span = DateTime.UtcNow - this.DateTimeReceived;

                if (span.TotalHours < 1)
                {
                    return TextResources.CentreNotification_Notification_DateRecent;
                }
                if (span.TotalDays < 1)
                {
                    return string.Format(TextResources.CentreNotification_Notification_DateNHeures, (int)span.TotalHours);
                }
                if (span.TotalDays < 3)
                {
                    return string.Format(TextResources.CentreNotification_Notification_DateNJours, (int)span.TotalDays);
                }

                return this.DateTimeReceived.ToFormattedShortDate();
            }
        }

        /// <summary>
        /// Tests the link in order with case-sensitive substring checks, so a link containing
        /// "prospectus" and "jeux" gets the promo icon; no link or no match gives the info icon.
        /// </summary>
        public string IconCategory
        {
            get
            {
                var deepLink = DeepLink;
                if (deepLink != null)
                {
                    if (deepLink.Contains("prospectus") || deepLink.Contains(Tabs.MesBons.RootLink))
                    {
                        return "notifications_centre_categoriepromo";
                    }
                    else if (deepLink.Contains("jeux"))
                    {
                        return "notifications_centre_categoriejeu";
                    }
                    else if (deepLink.Contains("filesAttente"))
                    {
                        return "notifications_centre_categoriefileattente";
                    }
                }

                return "notifications_centre_categorieinfo";
            }
        }

        public override bool Equals(object obj)
        {
            // IsUnread, IsNew and IsDeleted are left out, so marking a notification read keeps it
            // equal to an earlier copy.
            return obj is BatchInboxNotification notification &&
                Title == notification.Title &&
                Body == notification.Body &&
                DateTimeReceived == notification.DateTimeReceived &&
                DeepLink == notification.DeepLink;
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields as Equals, so equal objects share a hash in sets and
            // dictionaries.
            return System.HashCode.Combine(Title, Body, DateTimeReceived, DeepLink);
        }
    }
}
