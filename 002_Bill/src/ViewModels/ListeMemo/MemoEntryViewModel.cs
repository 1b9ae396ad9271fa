using System;
using Bill.Business.Models.Liste;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;

namespace Bill.ViewModels.ListeMemo
{
    public class MemoEntryViewModel : ViewModelBase, IMemoEntry
    {
        private bool _isReordoring;
        private string _entryName;
        private string _entryComplement;
        private bool _isEntryComplementInitiallyVisible;

        #region Public properties

        public ExpMemoMetadata MemoMetadata { get; private set; }
        public IListeMemoEntry Entry { get; set; }
        public string RawText { get; set; }
        public string OriginText { get; set; }
        public bool IsExpired { get; private set; }
        public bool IsNavigable { get; private set; }
        public int Ordre { get; private set; }

        /// <summary>
        /// Indique si l'entrée est sélectionnée (i.e. grisée avec le nom barré)
        /// </summary>
        public bool IsSelected
        {
            get { return Entry.IsMarked; }
            set
            {
                // Notifications are raised only on a real change, and they include every display
                // property that depends on the mark.
                if (Entry.IsMarked != value)
                {
                    Entry.IsMarked = value;
                    OnPropertyChanged(nameof(IsSelected));
                    OnPropertyChanged(nameof(IsEntryVisible));
                    OnPropertyChanged(nameof(IsEntryComplementNormalVisible));
                    OnPropertyChanged(nameof(IsEntryComplementStrikethroughVisible));
                }
            }
        }

        public string EntryName
        {
            get => _entryName;
            set
            {
                if (_entryName != value)
                {
                    _entryName = value;
                    OnPropertyChanged(nameof(EntryName));
                }
            }
        }

        public string EntryComplement
        {
            get => _entryComplement;
            set
            {
                if (_entryComplement != value)
                {
                    _entryComplement = value;
                    // On ne le remplit qu'une seule à l'initialisation (pour éviter de voir le switch visuel sur les bindings de la cellule)
                    _isEntryComplementInitiallyVisible = !string.IsNullOrEmpty(_entryComplement);

                    OnPropertyChanged(nameof(EntryComplement));
                    OnPropertyChanged(nameof(IsEntryComplementNormalVisible));
                    OnPropertyChanged(nameof(IsEntryComplementStrikethroughVisible));
                }
            }
        }

        /// <summary>
        /// Indique si le complément est à afficher en mode normal
        /// </summary>
        public bool IsEntryComplementNormalVisible => _isEntryComplementInitiallyVisible && !IsSelected;

        /// <summary>
        /// Indique si le complément est à afficher en mode barré
        /// </summary>
        public bool IsEntryComplementStrikethroughVisible => _isEntryComplementInitiallyVisible && IsSelected;

        /// <summary>
        /// Indique si l'entrée est en cours de réordonnancement
        /// </summary>
        public bool IsReordering
        {
            get => _isReordoring;
            set
            {
                // There is no equality check here, so every assignment notifies, even when the
                // value is unchanged.
                _isReordoring = value;
                OnPropertyChanged(nameof(IsReordering));
                OnPropertyChanged(nameof(IsEntryVisible));
            }
        }

        /// <summary>
        /// Indique si l'entrée est visible dans son mode d'affichage 'normal' (i.e. non réordonnée, non barrée)
        /// </summary>
        public bool IsEntryVisible
        {
            get { return !IsReordering && !IsSelected; }
        }

        /// <summary>
        /// Identifiant sur le serveur
        /// </summary>
        public long IdServer { get; set; }

        #endregion

        public MemoEntryViewModel(IListeMemoEntry entry)
        {
            Entry = entry;
            RawText = entry.ExpressionOrigine;
            // FormatText reads Entry, so Entry must be assigned before this call.
            FormatText();
            IdServer = entry.ServerId;
            Ordre = entry.Ordre;

            // Entries that are not ExpMemo keep MemoMetadata and OriginText null, and IsExpired
            // and IsNavigable false.
            if (!(entry is ExpMemo memoEntry))
                return;

            ProcessMetadata(memoEntry.GetMetadata());
        }

        /// <summary>
        /// Traite la métadonnée de l'objet mémo, dans la mesure où elle existe
        /// </summary>
        /// <param name="memoMetadata">Métadonnée</param>
        private void ProcessMetadata(ExpMemoMetadata memoMetadata)
        {
            // With no metadata, MemoMetadata stays null and OriginText is left unset.
            if (memoMetadata == null)
                return;

            var originTextSuffix = string.Empty;
            var originTextPrefix = string.Empty;
            switch (memoMetadata.Origin)
            {
                case "Catalogue":
                case "CatalogueWeb":
                case "Le marché":
                case "Bon":
                    // Without an expiration date the prefix and suffix stay empty, so OriginText
                    // becomes a single space and the entry is neither expired nor navigable.
                    if (!memoMetadata.ExpirationDate.HasValue)
                        break;

                    // Only "CatalogueWeb" is shown as "Catalogue" with no comma; the others keep
                    // their origin, so "Bon" becomes "Bon,".
                    originTextPrefix = memoMetadata.Origin == "CatalogueWeb" ? "Catalogue" : memoMetadata.Origin + ",";

                    // Only the date parts are compared, so an offer expiring today is still valid
                    // and navigable. Expired entries are never navigable.
                    if (memoMetadata.ExpirationDate.Value.Date < DateTime.Now.Date)
                    {
                        originTextSuffix = string.Format(TextResources.ListeMemo_General_Expiration,
                            memoMetadata.ExpirationDate.Value.Date.ToFormattedShortDate(true));
                        IsExpired = true;
                        break;
                    }

                    originTextSuffix = string.Format(TextResources.ListeMemo_General_Valide,
                        memoMetadata.ExpirationDate.Value.Date.ToFormattedShortDate(true));
                    IsNavigable = true;
                    break;

                case "Ma sélection":
                case "Info produit":
                    originTextPrefix = TextResources.ListeMemo_Produit_Prefix;
                    originTextSuffix = memoMetadata.Ean;
                    IsNavigable = true;
                    break;

                case "MesRecettes":
                    originTextPrefix = TextResources.ListeMemo_Recette_Prefix;
                    originTextSuffix = memoMetadata.RecetteName;
                    // A recipe entry opens its source only while the recipe service is activated.
                    IsNavigable = ServiceDescriptor.MES_RECETTES.IsActivated();
                    break;
            }

            // Any origin not listed in the switch still stores its metadata, with OriginText set
            // to a single space.
            MemoMetadata = memoMetadata;

            // Le montage de la chaine à ajouter est volontairement en deux partie pour une meilleure lisibilité
            OriginText = originTextPrefix + " " + originTextSuffix;
        }

        /// <summary>
        /// Formate l'affichage du commentaire en fonction des caractères spéciaux
        /// </summary>
        private void FormatText()
        {
            // An empty search expression falls back to the original expression.
            var expressionText = string.IsNullOrEmpty(Entry.ExpressionRecherche) ? Entry.ExpressionOrigine : Entry.ExpressionRecherche;

            // With no complement, EntryComplement stays null and both complement displays stay
            // hidden.
            if (string.IsNullOrEmpty(Entry.ExpressionComplement))
            {
                EntryName = expressionText;
                return;
            }

            EntryName = expressionText;
            // Only one leading space is removed, so "  x" becomes " x".
            EntryComplement = Entry.ExpressionComplement.StartsWith(" ")
                ? Entry.ExpressionComplement[1..]
                : Entry.ExpressionComplement;
        }
    }
}
