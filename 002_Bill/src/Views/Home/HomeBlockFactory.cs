using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Models.Services;
using Bill.ViewModels.Home;
using Bill.Views.Home.Banners;
using Bill.Views.Home.Carburant;
using Bill.Views.Home.QuickAccess;
using Xamarin.Forms;

namespace Bill.Views.Home
{
    /// <summary>
    /// Factory permettant de savoir quelle "block" correspond à un <seealso cref="ViewModels.Home.HomeItemViewModel"/> et comment l'afficher.
    /// </summary>
    internal static class HomeBlockFactory
    {
        /// <summary>
        /// Obtient la liste de définition d'affichage.
        /// </summary>
        private static readonly IReadOnlyCollection<IBlockItemDefinition> _blockItemsDefinitions = new List<IBlockItemDefinition>
        {
            new BlockItemDefinition<TopBannersView>
            {
                // Order matters only where an id repeats, because lookup takes the first entry
                // whose id matches and whose predicate holds. The two "User" entries test Compte
                // for non-null and for null, so exactly one of them applies. Entries whose
                // predicate is true always show when their id is requested.
                Id = "TopBanners",
                Predicate = viewModel => HasContent(viewModel.HomeInformation.BannerTopList),
            },

            new BlockItemDefinition<HeaderInformationsPart>
            {
                Id = "Header",
                Predicate = viewModel => true,
            },

            new BlockItemDefinition<HoraireExceptionelleView>
            {
                Id = "HoraireExcept",
                Predicate = viewModel => viewModel.HasHoraireExceptionnel,
            },

            new BlockItemDefinition<LastTicketView>
            {
                Id = "LastTicket",
                Predicate = viewModel => viewModel.LastTicketItem != null && viewModel.LastTicketItem.IsVisible && viewModel.HomeInformation.LastTicket != null,
            },

            new BlockItemDefinition<NewAvantagesView>
            {
                Id = "NouveauxAvantages",
                Predicate = viewModel => viewModel.IsNewAvantagesDisplayRequired,
            },

            new BlockItemDefinition<UserFidView>
            {
                Id = "User",
                Predicate = viewModel => viewModel.Compte != null,
            },

            new BlockItemDefinition<Bill.UI.Home.Home_UserNoFid>
            {
                Id = "User",
                Predicate = viewModel => viewModel.Compte == null,
            },

            new BlockItemDefinition<CarburantStationsView>
            {
                Id = "Carburant",
                Predicate = viewModel => viewModel.HasReleverCarburant,
            },

            new BlockItemDefinition<ProspectusView>
            {
                Id = "Prospectus",
                Predicate = viewModel => true,
            },

            new BlockItemDefinition<MiddleBannerView>
            {
                Id = "MiddleBanner",
                Predicate = viewModel => HasContent(viewModel.BannerMiddle),
            },

            new BlockItemDefinition<MaSelectionView>
            {
                Id = "MaSelection",
                Predicate = viewModel => ServiceDescriptor.MA_SELECTION.IsActivated(),
            },

            new BlockItemDefinition<HomeJeuxView>
            {
                Id = "Jeux",
                Predicate = viewModel => HasContent(viewModel.JeuAccessList),
            },

            new BlockItemDefinition<LeMarcheView>
            {
                Id = "LeMarche",
                Predicate = viewModel => HasContent(viewModel.HomeInformation.CategoriesMarche),
            },

            new BlockItemDefinition<QuickAccessView>
            {
                Id = "QuickAccess",
                Predicate = viewModel => true,
            },

            new BlockItemDefinition<CarteCadeauView>
            {
                Id = "CarteCadeau",
                Predicate = viewModel => viewModel.HasFidAndCarteCadeau,
            },

            new BlockItemDefinition<NewsView>
            {
                Id = "News",
                Predicate = viewModel => HasContent(viewModel.HomeInformation.News),
            },

            new BlockItemDefinition<ShoppingView>
            {
                Id = "InfoProduitEtAvantage",
                Predicate = viewModel => true,
            },

            new BlockItemDefinition<ApplicationsPartenaireView>
            {
                Id = "ApplicationsPartenaire",
                Predicate = viewModel => HasContent(viewModel.AppPartenaireList),
            },

            new BlockItemDefinition<BottomBannersView>
            {
                Id = "BottomBanners",
                Predicate = viewModel => HasContent(viewModel.HomeInformation.BannerBottomList),
            },
        };

        /// <summary>
        /// Obtient à partir du block item id en paramètre la <see cref="VisualElement">view</see> associé après vérification de la règle d'affichage dépendant du <paramref name="viewModel"/>.
        /// </summary>
        /// <param name="id">Id d'un block.</param>
        /// <param name="viewModel">ViewModel dont dépend la règle d'affichage.</param>
        /// <returns>Retourne la view associé.</returns>
        internal static View CreateBlock(string id, HomeViewModel viewModel)
        {
            // On récupère la définition du block.
            IBlockItemDefinition blockItem = GetBlock(id, viewModel);

            // On retourne le bloc à afficher s'il y en a un.
            return blockItem?.Create();
        }

        /// <summary>
        /// Obtient à partir du block item id en paramètre le type de la <see cref="VisualElement">view</see> associé après vérification de la règle d'affichage dépendant du <paramref name="viewModel"/>.
        /// </summary>
        /// <param name="id">Id d'un block.</param>
        /// <param name="viewModel">ViewModel dont dépend la règle d'affichage.</param>
        /// <returns>Retourne le type de la view associé.</returns>
        internal static Type GetAppropriateBlockType(string id, HomeViewModel viewModel)
        {
            // On récupère la définition du block.
            IBlockItemDefinition blockItem = GetBlock(id, viewModel);

            // On retourne le type du bloc à afficher s'il y en a un.
            return blockItem?.BlockType;
        }

        /// <summary>
        /// Obtient à partir du block item id et du viewModel en paramètres la définition du block associé après vérification de la règle d'affichage.
        /// </summary>
        /// <param name="id">Id d'un block.</param>
        /// <param name="viewModel">ViewModel dont dépend la règle d'affichage.</param>
        /// <returns>Retourne la définition du block.</returns>
        private static IBlockItemDefinition GetBlock(string id, HomeViewModel viewModel)
        {
            // Ids compare with ordinal, case-sensitive string equality. The && short-circuits, so
            // a predicate runs only for entries carrying the requested id. Returns null for an
            // unknown id or when every matching predicate is false, and CreateBlock and
            // GetAppropriateBlockType then return null too. Most predicates dereference viewModel
            // or viewModel.HomeInformation, so either being null throws for those ids.
            return _blockItemsDefinitions.FirstOrDefault(blockDefinition => blockDefinition.Id == id && blockDefinition.Predicate(viewModel));
        }

        /// <summary>
        /// Vérifie qu'une liste a au moins un item.
        /// </summary>
        /// <param name="listContent">Liste à vérifier.</param>
        /// <returns>True si c'est le cas, false dans le cas contraire.</returns>
        private static bool HasContent(IList listContent)
        {
            // Chosen when the argument's static type implements the non-generic IList; null and an
            // empty list both count as no content.
            return listContent != null && listContent.Count > 0;
        }

        /// <summary>
        /// Vérifie qu'un object est non null.
        /// </summary>
        /// <param name="content">Object à vérifier.</param>
        /// <returns>True si c'est le cas, false dans le cas contraire.</returns>
        private static bool HasContent(object content)
        {
            // Chosen for any other static type, including collections that don't implement the
            // non-generic IList; only null is tested here, so an empty collection of such a type
            // still counts as content.
            return content != null;
        }

        /// <summary>
        /// Classe permettant de de définir comment est affiché un block.
        /// </summary>
        private class BlockItemDefinition<T> : IBlockItemDefinition
            where T : View, new()
        {
            /// <inheritdoc />
            public string Id { get; set; }

            /// <inheritdoc />
            public Func<HomeViewModel, bool> Predicate { get; set; }

            /// <inheritdoc />
            public Type BlockType
            {
                // Gives the view type without constructing it, so callers can learn which block
                // applies without creating any UI.
                get { return typeof(T); }
            }

            /// <inheritdoc />
            public View Create()
            {
                // Each call builds a new view and nothing is cached; the new() constraint
                // guarantees T has a public parameterless constructor.
                return new T();
            }
        }

        /// <summary>
        /// Définition d'un item de la liste.
        /// </summary>
        /// <remarks>Permet d'assoicer la liste et les <see cref="VisualElement">views</see>.</remarks>
        private interface IBlockItemDefinition
        {
            /// <summary>
            /// Id du block associé.
            /// </summary>
            string Id { get; set; }

            /// <summary>
            /// Condition d'affichage : si le prédicat est true = affichage.
            /// </summary>
            Func<HomeViewModel, bool> Predicate { get; set; }

            /// <summary>
            /// Permet de créer le contrôle à afficher.
            /// </summary>
            /// <example>
            /// "new EmptyView();"
            /// </example>
            View Create();

            /// <summary>
            /// Permet d'obtenir le type du block.
            /// </summary>
            Type BlockType { get; }
        }
    }
}
