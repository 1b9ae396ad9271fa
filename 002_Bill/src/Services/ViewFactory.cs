/*
 * Maps page view-model types to view types, and link templates to view models, so pages can be
 * built by type or from an incoming link. Register fills both dictionaries, and it must run before
 * any lookup. Until then IsNotLoaded is true and every lookup fails. The GetView and Get methods
 * create or accept a view model, instantiate the registered view, and set the view model as its
 * BindingContext. GetViewModelFromLink rebuilds a normalized template from a link path and its
 * parameter keys. It then finds the registered view model, creates it with the link's card
 * requirement and parameters, and reports the root tab.
 */
using Bill.Business.Core;
using Bill.Core;
using Bill.UI.TabControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;

#nullable enable

namespace Bill.Services
{
    public class ViewFactory
    {
        /// <summary>
        /// Card requirement stored on a link and copied onto the view model the link creates. All
        /// is the registration default.
        /// </summary>
        public enum CardStatus
        {
            All,
            WithCard,
            NoCard
        }

        internal class NavigationLink
        {
            internal Type ViewModelType { get; set; }
            internal CardStatus CardStatusRequired { get; set; }
            internal TabInfo RootTab { get; set; }

            public NavigationLink(Type viewModelType, CardStatus cardStatusRequired, TabInfo? rootTab)
            {
                ViewModelType = viewModelType;
                CardStatusRequired = cardStatusRequired;
                // A null root tab is stored as Tabs.None.
                RootTab = rootTab ?? Tabs.None;
            }
        }

        private readonly Dictionary<Type, Type> _viewModelViewAssociations = new Dictionary<Type, Type>();
        private readonly Dictionary<string, NavigationLink> _linkViewModelAssociations = new Dictionary<string, NavigationLink>();

        public void Register<TViewModel, TView>(TabInfo? rootTab = null, CardStatus linkCardStatusRequired = CardStatus.All, params string[]? linkScreenIdentifiers)
            where TViewModel : PageViewModelBase
            where TView : VisualElement
        {
            // Throws if this view-model type is already registered, so each view model maps to a
            // single view.
            _viewModelViewAssociations.Add(typeof(TViewModel), typeof(TView));

            if (linkScreenIdentifiers != null)
            {
                foreach (var linkScreenIdentifierTemplate in linkScreenIdentifiers)
                {
                    // Each {name} placeholder made only of letters becomes {x}, and the result is
                    // lower-cased. For example, "shop/item?Id={productId}" is stored as
                    // "shop/item?id={x}". A duplicate normalized template throws.
                    var linkScreenIdentifier = Regex.Replace(linkScreenIdentifierTemplate, @"{[a-zA-Z]+}", "{x}");

                    _linkViewModelAssociations.Add(linkScreenIdentifier.ToLower(),
                        new NavigationLink(typeof(TViewModel), linkCardStatusRequired, rootTab));
                }
            }
        }

        public string? GetLinkTemplate(Type viewModelType)
        {
            // Returns the key of the first link found for this type, or null when the type has no
            // link.
            var association = _linkViewModelAssociations.FirstOrDefault(navigationLinkAssociation => navigationLinkAssociation.Value.ViewModelType == viewModelType);

            if (association.Equals(default(KeyValuePair<string, NavigationLink>)))
            {
                return null;
            }

            return association.Key;
        }

        public Page GetView<TViewModel>() where TViewModel : PageViewModelBase
        {
            var vmType = typeof(TViewModel);
            // Needs a public parameterless constructor on the view model.
            var viewModel = (PageViewModelBase)Activator.CreateInstance(vmType);
            return InternalGet<Page>(vmType, viewModel);
        }

        public Page GetView<TViewModel>(TViewModel viewModel) where TViewModel : PageViewModelBase
        {
            // Uses the runtime type, so a subclass instance looks up its own registration rather
            // than TViewModel's.
            var viewType = viewModel.GetType();
            return InternalGet<Page>(viewType, viewModel);
        }

        public TView Get<TView, TViewModel>() where TView : VisualElement where TViewModel : PageViewModelBase
        {
            var vmType = typeof(TViewModel);
            var viewModel = (PageViewModelBase)Activator.CreateInstance(vmType);
            return InternalGet<TView>(vmType, viewModel);
        }

        public TView Get<TView>(PageViewModelBase viewModel) where TView : VisualElement
        {
            var viewType = viewModel.GetType();
            return InternalGet<TView>(viewType, viewModel);
        }

        public TView GetFromType<TView>(Type vmType) where TView : VisualElement
        {
            // vmType is not constrained here, and any type with a parameterless constructor is
            // accepted before the lookup.
            var viewModel = Activator.CreateInstance(vmType);
            return InternalGet<TView>(vmType, viewModel);
        }

        public string GetViewName<TViewModel>(TViewModel viewModel) where TViewModel : PageViewModelBase
        {
            var viewType = viewModel.GetType();
            // Throws KeyNotFoundException for an unregistered view-model type.
            return _viewModelViewAssociations[viewType].Name;
        }

        private TView InternalGet<TView>(Type vmType, object viewModel) where TView: VisualElement
        {
            try
            {
                // An unregistered type, or a view that is not a TView, throws. The exception is
                // logged, then rethrown unchanged.
                var view = (TView) Activator.CreateInstance(_viewModelViewAssociations[vmType]);
                view.BindingContext = viewModel;
                return view;
            }
            catch (Exception exception)
            {
                Logger.WriteLog(exception);
                throw;
            }
        }

        internal PageViewModelBase GetViewModelFromLink(string ixneliaUriWithoutParameters, List<PageViewModelParameter> viewModelParameters, out TabInfo? concernedTab)
        {
            var templateLinkBuilder = new StringBuilder(ixneliaUriWithoutParameters);

            for (int i = 0; i < viewModelParameters.Count; i++)
            {
                PageViewModelParameter viewModelParameter = viewModelParameters[i];
                templateLinkBuilder.Append(i == 0 ? "?" : "&");
                templateLinkBuilder.Append(viewModelParameter.Key + "={x}");
            }

            var templateLink = templateLinkBuilder.ToString();

            // On no match the result is null and the tab is Tabs.None. Callers must check for
            // null.
            if (!_linkViewModelAssociations.TryGetValue(templateLink.ToLower(), out var concernedNavigationLink))
            {
                concernedTab = Tabs.None;
                return null;
            }

            var viewModel = (PageViewModelBase)Activator.CreateInstance(concernedNavigationLink.ViewModelType);
            viewModel.LinkCardStatusRequired = concernedNavigationLink.CardStatusRequired;
            concernedTab = concernedNavigationLink.RootTab;

            foreach (var viewModelParameter in viewModelParameters)
            {
                // Parameter values are applied only after the card status is set on the new view
                // model.
                viewModel.AddParameter(viewModelParameter.Key, viewModelParameter.Value);
            }

            return viewModel;
        }

        internal bool IsNotLoaded()
        {
            // True only before the first Register call.
            return _viewModelViewAssociations.Count == 0;
        }
    }
}
