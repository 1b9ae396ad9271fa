/*
 * Checks ViewFactory's links using two empty page view models: one registered with a tab, a card
 * status and a link template, one registered without. The stored template comes back in lower
 * case, with each placeholder turned into {x}. A link whose path and parameter keys match builds
 * the linked view model and carries over the tab, the card status and the parameters. An unknown
 * path or a different set of keys gives null and Tabs.None.
 */
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Services.Statistics;
using Bill.Services;
using Bill.UI.TabControl;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests
{
    public class ViewFactoryLinkTests
    {
        // A view model takes the app's navigation when it is made: Forms is set up first, as in the app.
        public ViewFactoryLinkTests() => OneTrustTests.FormsTestPlatform.Init();

        public class LinkedViewModel : PageViewModelBase
        {
            public LinkedViewModel() : base(StatisticsInfo.Modules.None)
            {
            }
        }

        public class OtherViewModel : PageViewModelBase
        {
            public OtherViewModel() : base(StatisticsInfo.Modules.None)
            {
            }
        }

        private static ViewFactory CreateFactory()
        {
            var viewFactory = new ViewFactory();
            // The placeholder names differ from the keys, and only the keys count when a link is
            // matched.
            viewFactory.Register<LinkedViewModel, ContentView>(Tabs.Memo, ViewFactory.CardStatus.WithCard, "Liste/Produit?Id={productId}&origine={o}");
            viewFactory.Register<OtherViewModel, ContentView>();
            return viewFactory;
        }

        [Fact]
        public void GetLinkTemplate_GivesTheStoredTemplate_OrNullForAViewModelWithoutLink()
        {
            var viewFactory = CreateFactory();

            // Worked: "Liste/Produit?Id={productId}&origine={o}" is stored as
            // "liste/produit?id={x}&origine={x}".
            Assert.Equal("liste/produit?id={x}&origine={x}", viewFactory.GetLinkTemplate(typeof(LinkedViewModel)));
            Assert.Null(viewFactory.GetLinkTemplate(typeof(OtherViewModel)));
        }

        [Fact]
        public void GetViewModelFromLink_BuildsTheViewModelWithItsParametersTabAndCardStatus()
        {
            var viewFactory = CreateFactory();
            var parameters = new List<PageViewModelParameter>
            {
                new PageViewModelParameter("id", "42"),
                new PageViewModelParameter("origine", "Scan")
            };

            // The path is given without its query; the lower-case keys "id" and "origine" match
            // the template's Id and origine.
            var viewModel = viewFactory.GetViewModelFromLink("liste/produit", parameters, out var concernedTab);

            var linked = Assert.IsType<LinkedViewModel>(viewModel);
            Assert.Same(Tabs.Memo, concernedTab);
            Assert.Equal(ViewFactory.CardStatus.WithCard, linked.LinkCardStatusRequired);
            Assert.Equal(new[] { "id=42", "origine=Scan" }, linked.Parameters.Select(parameter => parameter.Key + "=" + parameter.Value).ToArray());
        }

        /// <summary>
        /// A single parameter never matches: liste/autre is not registered, and liste/produit fails
        /// with id alone or with origine alone.
        /// </summary>
        [Theory]
        [InlineData("liste/autre", "id")]
        [InlineData("liste/produit", "id")]
        [InlineData("liste/produit", "origine")]
        public void GetViewModelFromLink_WithAnUnknownPathOrOtherParameters_GivesNothing(string path, string parameterKey)
        {
            var viewFactory = CreateFactory();

            var viewModel = viewFactory.GetViewModelFromLink(path, new List<PageViewModelParameter> { new PageViewModelParameter(parameterKey, "1") }, out var concernedTab);

            Assert.Null(viewModel);
            // Even when nothing matches, the out tab is still set, to Tabs.None.
            Assert.Same(Tabs.None, concernedTab);
        }
    }
}
