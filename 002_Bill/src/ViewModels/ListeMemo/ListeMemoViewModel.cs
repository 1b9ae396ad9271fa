/*
 * Shows the shopping list as rows built from ListeMemoManager.Shared. ReloadList rebuilds the rows
 * from GetExpressions at construction, on each appearance, after each change made here and when
 * the manager reports a sync. It then calls RaiseListStateChanged to refresh the derived
 * properties. The view model listens to the manager only between OnAppearing and OnDisappearing,
 * and sync callbacks are moved to the UI thread. The ticks live on the row view models, and the
 * whole-list check box, deleting and sharing all read them from MemoList.
 */
using Bill.Business.Models.Liste;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.ViewModels.WebContent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.ListeMemo
{
    /// <summary>
    /// The shopping list: one MemoEntryViewModel a row over ListeMemoManager.Shared; ticking,
    /// editing, deleting and sharing the entries go through the shared manager.
    /// </summary>
    public class ListeMemoViewModel : PageViewModelBase, IListeMemoListener
    {
        /// <summary>
        /// ReplaceRange refills this same instance, so bindings to MemoList keep working without
        /// the setter.
        /// </summary>
        private ObservableRangeCollection<MemoEntryViewModel> _memoList = new ObservableRangeCollection<MemoEntryViewModel>();

        public ListeMemoViewModel()
            : base(StatisticsInfo.Modules.ListMemo)
        {
            ReloadList();
        }

        public ObservableRangeCollection<MemoEntryViewModel> MemoList
        {
            get => _memoList;
            set => SetDataBoundProperty(ref _memoList, value);
        }

        /// <summary>
        /// These derived properties raise nothing themselves; after any change to the rows,
        /// RaiseListStateChanged must run.
        /// </summary>
        public bool IsListEmpty => !MemoList.Any();

        /// <summary>
        /// Name of the list as the server keeps it.
        /// </summary>
        public string SousTitre => ListeMemoManager.Shared?.ListMemo?.Memo?.Nom;

        public bool IsMesRecettesServiceActivated => ServiceDescriptor.MES_RECETTES.IsActivated();

        public bool IsAnyItemSelected => MemoList.Any(x => x.IsSelected);

        /// <summary>
        /// Example: no row ticked gives 0.5, which dims the actions that work on ticked rows.
        /// </summary>
        public double IsAnyItemSelectedOpacity => IsAnyItemSelected ? 1d : 0.5d;

        /// <summary>
        /// Ticked when every entry is ticked; setting it ticks or unticks the whole list.
        /// </summary>
        public bool AllItemsCheckboxSelected
        {
            // An empty list reads false, so the box is not ticked when there is nothing to tick.
            get => MemoList.Any() && MemoList.All(x => x.IsSelected);
            set
            {
                // Writing the current value does nothing; a real change starts SelectAllAsync
                // without waiting, and the box shows the new state once ReloadList runs.
                if (value != AllItemsCheckboxSelected)
                {
                    SelectAllAsync(value).FireAndForget();
                }
            }
        }

        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);
        public Command AddItemRequestCommand => new Command(() => NavigationService.Push(new ListeMemoAddViewModel()));
        public CommandAsync GotoRecettesCommand => new CommandAsync(GoToRecettesAsync);
        /// <summary>
        /// The flip goes through the setter, so a tap takes the same path as a binding write.
        /// </summary>
        public Command BottomCheckboxSelectedChangedCommand => new Command(() => AllItemsCheckboxSelected = !AllItemsCheckboxSelected);
        public CommandAsync DeleteSelectedCommand => new CommandAsync(DeleteSelectedAsync);
        public Command ReOrderCommand => new Command(() => NavigationService.PushModal(new ListeMemoReorderViewModel()));
        public CommandAsync ShareListeCommand => new CommandAsync(ShareListeAsync);
        /// <summary>
        /// The argument is cast with as: anything other than a row gives null, and the handler
        /// returns.
        /// </summary>
        public CommandAsync IsSelectedChangedCommand => new CommandAsync(arg => IsSelectedChangedAsync(arg as MemoEntryViewModel));
        public CommandAsync ItemUnfocusedCommand => new CommandAsync(arg => ItemUnfocusedAsync(arg as MemoEntryViewModel));
        public CommandAsync DeleteItemCommand => new CommandAsync(arg => DeleteItemAsync(arg as MemoEntryViewModel));
        public Command NavigateCommand => new Command(arg => Navigate(arg as MemoEntryViewModel));

        public override void OnAppearing()
        {
            base.OnAppearing();
            ListeMemoManager.Shared.AddListener(this);
            ReloadList();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ListeMemoManager.Shared.RemoveListener(this);
        }

        public void ListSynchronized()
        {
            // The manager may call back from another thread, so the reload is moved to the UI
            // thread.
            ThreadHelper.InvokeOnUIThread(ReloadList);
        }

        public void SuggestionsReceived(string searchedExpression, IEnumerable<string> suggestions)
        {
        }

        private async Task RefreshAsync()
        {
            // IsRefreshing stays on while the manager refreshes and the rows are rebuilt.
            IsRefreshing = true;
            await ListeMemoManager.Shared.RefreshAsync();
            ReloadList();
            IsRefreshing = false;
        }

        private void ReloadList()
        {
            // New row view models are built each time; ToList fills the collection in one replace
            // rather than item by item.
            MemoList.ReplaceRange(ListeMemoManager.Shared.GetExpressions().Select(entry => new MemoEntryViewModel(entry)).ToList());
            RaiseListStateChanged();
        }

        private void RaiseListStateChanged()
        {
            OnPropertyChanged(nameof(IsListEmpty));
            OnPropertyChanged(nameof(SousTitre));
            OnPropertyChanged(nameof(IsAnyItemSelected));
            OnPropertyChanged(nameof(IsAnyItemSelectedOpacity));
            OnPropertyChanged(nameof(AllItemsCheckboxSelected));
        }

        private async Task SelectAllAsync(bool isSelected)
        {
            if (isSelected)
                await ListeMemoManager.Shared.SelectAllAsync();
            else
                await ListeMemoManager.Shared.DeselectAllAsync();
            // The rows are rebuilt so each one shows the mark the manager now holds.
            ReloadList();
        }

        /// <summary>
        /// The check box has already written IsSelected on the entry; the manager stores the mark.
        /// </summary>
        private async Task IsSelectedChangedAsync(MemoEntryViewModel item)
        {
            if (item == null)
                return;

            // The rows are kept; only the derived properties are raised, not rebuilt through
            // ReloadList.
            await ListeMemoManager.Shared.ContentHasChangedAsync();
            RaiseListStateChanged();
        }

        /// <summary>
        /// Saves the text typed in the row when the field loses focus; an emptied field removes
        /// the entry.
        /// </summary>
        private async Task ItemUnfocusedAsync(MemoEntryViewModel item)
        {
            // Text equal to ExpressionOrigine makes no call, for example when the field gains and
            // loses focus with nothing typed.
            if (item == null || item.RawText == item.Entry.ExpressionOrigine)
                return;

            // Text with only spaces counts as emptied and removes the entry.
            if (string.IsNullOrWhiteSpace(item.RawText))
                await ListeMemoManager.Shared.RemoveExpression(item.Entry);
            else
                await ListeMemoManager.Shared.UpdateExpression(item.Entry, item.RawText);
            ReloadList();
        }

        private async Task DeleteItemAsync(MemoEntryViewModel item)
        {
            if (item == null)
                return;

            await ListeMemoManager.Shared.RemoveExpression(item.Entry);
            ReloadList();
        }

        private async Task DeleteSelectedAsync()
        {
            // With nothing ticked, the manager is not called.
            if (!IsAnyItemSelected)
                return;

            await ListeMemoManager.Shared.RemoveSelectedExpressions();
            ReloadList();
        }

        /// <summary>
        /// Shares the entries not ticked yet, one a line.
        /// </summary>
        private Task ShareListeAsync()
        {
            // A row with a complement gives "name complement" and one without gives only the name;
            // ticked rows are left out.
            var lines = MemoList.Where(x => !x.IsSelected).Select(x => string.IsNullOrEmpty(x.EntryComplement) ? x.EntryName : $"{x.EntryName} {x.EntryComplement}");
            // Xamarin.Essentials opens the system share sheet, with the list title as both title
            // and subject.
            return Share.RequestAsync(new ShareTextRequest
            {
                Text = string.Join("\n", lines),
                Title = TextResources.ListeMemo_General_Titre,
                Subject = TextResources.ListeMemo_General_Titre
            });
        }

        private async Task GoToRecettesAsync()
        {
            // The recipes URL is fetched again on each tap before the modal opens.
            var requestUrl = await ServiceDescriptor.MES_RECETTES.GetRequestUrl();
            NavigationService.PushModal(new WebContentModalViewModel(requestUrl, TextResources.Recettes_General_Titre, StatisticsInfo.Modules.Recette), true);
        }

        /// <summary>
        /// A navigable entry opens the page it was added from, where its origin gave one.
        /// </summary>
        private void Navigate(MemoEntryViewModel item)
        {
            var url = item?.MemoMetadata?.UrlRedirection;
            // A null item, a row that is not navigable or an empty URL each return without
            // navigating.
            if (item?.IsNavigable != true || string.IsNullOrEmpty(url))
                return;

            NavigationService.PushModal(new WebContentModalViewModel(url, item.EntryName, StatisticsInfo.Modules.ListMemo), true);
        }
    }
}
