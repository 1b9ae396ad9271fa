/*
 * Shows the consent banner as a popup whose information text is split into plain and tappable
 * spans. The constructor wires the built-in link to the view model's navigation command. It then
 * gives the view model a static formatter before binding it. The formatter finds each link text in
 * the raw text, orders the matches by position and emits alternating plain and coloured spans. The
 * Android back button is swallowed so the banner stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneTrust.ViewModels;
using static OneTrust.OneTrustBuilder;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneTrust.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BandeauConsentementPage : PopupPage
    {
        /// <summary>
        /// Built-in link with no URL; its tap runs the custom action set in the constructor instead
        /// of opening a browser.
        /// </summary>
        private readonly UrlLinkOnTextPart LinkToConsentementPage = new UrlLinkOnTextPart("fonctionnement, pour personnaliser son contenu et ses publicités et pour analyser son trafic.", null);

        internal BandeauConsentementPage()
        {
            InitializeComponent();

            // BindingContext is read at tap time, so the action reaches the view model bound
            // below; with no such view model the tap does nothing.
            LinkToConsentementPage.CustomAction = () => (BindingContext as BandeauConsentementViewModel)?.GoToConsentementCommand.Execute(null);
            // Static member, so each new page replaces the formatter set by the previous one.
            BandeauConsentementViewModel.FormatConsentInfomationFunc = FormatConsentInfomation;

            BindingContext = new BandeauConsentementViewModel();
        }

        private FormattedString FormatConsentInfomation(string informationRawText)
        {
            FormattedString formattedInformation = new FormattedString();

            List<UrlLinkOnTextPart> urlLinkOnTextParts = new List<UrlLinkOnTextPart>(new[] { LinkToConsentementPage });
            if (OneTrustBuilder.Instance.UrlLinkOnTextPartList != null)
            {
                urlLinkOnTextParts.AddRange(OneTrustBuilder.Instance.UrlLinkOnTextPartList);
            }

            // Only the first occurrence of each link text is used, and texts not found (index -1)
            // are dropped; links found at 40 and 10 are processed as 10, then 40.
            IOrderedEnumerable<(int Index, UrlLinkOnTextPart UrlLinkOnTextPart)> urlLinkOnTextPartsWithIndex = urlLinkOnTextParts
                .Select(urlLinkOnTextPart => (Index: informationRawText.IndexOf(urlLinkOnTextPart.Text), UrlLinkOnTextPart: urlLinkOnTextPart))
                .Where(urlLinkOnTextPartWithIndex => urlLinkOnTextPartWithIndex.Index >= 0)
                .OrderBy(urlLinkOnTextPartWithIndex => urlLinkOnTextPartWithIndex.Index);

            int characterIndex = 0;
            foreach ((int Index, UrlLinkOnTextPart UrlLinkOnTextPart) urlLinkWithLocation in urlLinkOnTextPartsWithIndex)
            {
                // Plain text between the end of the previous link and this one; with
                // characterIndex 0 and a link at 10 it takes characters 0 to 9.
                string informationPriorToCharacterIndex = informationRawText.Substring(characterIndex, urlLinkWithLocation.Index - characterIndex);
                formattedInformation.Spans.Add(new Span
                {
                    Text = informationPriorToCharacterIndex
                });

                Color linkTextColor = (Color)Resources["TormeliaPrimaryColor"];
                Span consentementLocationSpan = new Span
                {
                    TextColor = linkTextColor,
                    Text = urlLinkWithLocation.UrlLinkOnTextPart.Text
                };
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        // A custom action takes precedence over the URL.
                        if (urlLinkWithLocation.UrlLinkOnTextPart.CustomAction != null)
                        {
                            urlLinkWithLocation.UrlLinkOnTextPart.CustomAction();
                        }
                        else
                        {
                            // Not awaited, so the command returns before the browser opens.
                            Browser.OpenAsync(urlLinkWithLocation.UrlLinkOnTextPart.UrlTarget);
                        }
                    })
                };
                consentementLocationSpan.GestureRecognizers.Add(tapGestureRecognizer);
                formattedInformation.Spans.Add(consentementLocationSpan);
                // Moves past the link: one at index 10 with length 5 makes the next plain text
                // start at 15.
                characterIndex = urlLinkWithLocation.Index + urlLinkWithLocation.UrlLinkOnTextPart.Text.Length;
            }

            // Skipped when the last link ends the text; with no links found, the whole text
            // becomes this single span.
            if (characterIndex < informationRawText.Length)
            {
                string informationAfterCharacterIndex = informationRawText.Substring(characterIndex);
                formattedInformation.Spans.Add(new Span
                {
                    Text = informationAfterCharacterIndex
                });
            }

            return formattedInformation;
        }

        protected override bool OnBackButtonPressed() =>
            // Désactiver le bouton physique arrière sous Android.
            // Retourner 'true' sous Android empêche de fermer le bandeau sans choisir.
            true;
    }
}
