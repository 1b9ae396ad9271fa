/*
 * Lets the user reorder memo entries and writes the new order back to the expressions held by
 * ListeMemoManager. The constructor loads the list once from the manager. The view reports each
 * new arrangement through ListChangedCommand, which only stores it. On validation, each stored
 * entry's position becomes its Ordre, the expressions are sorted by that value, the manager is
 * told the content changed, and the modal closes.
 */
using Bill.Business.Models.Liste;
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.ViewModels.Scan;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.ListeMemo
{
    public class ListeMemoReorderViewModel : PageViewModelBase
    {
        /// <summary>
        /// Stays empty until the view reports a reorder; if it is still empty, validation just
        /// closes the modal.
        /// </summary>
        private List<MemoEntryViewModel> _listReordered = new ();
        private ObservableRangeCollection<IMemoEntry> _list = new ObservableRangeCollection<IMemoEntry>();

        public ListeMemoReorderViewModel()
            : base(StatisticsInfo.Modules.FirebaseMemo)
        {
            ReloadList();
        }

        public Command<List<MemoEntryViewModel>> ListChangedCommand { get => new Command<List<MemoEntryViewModel>>(ListChanged); }
        public CommandAsync ValidateReorderCommand { get => new CommandAsync(ValidateReorderAsync); }

        public ObservableRangeCollection<IMemoEntry> List
        {
            get { return _list; }
            set
            {
                SetDataBoundProperty(ref _list, value);
            }
        }
        
        private async Task ValidateReorderAsync()
        {
            if(_listReordered.Any())
            {
                // If any link in this chain is null, nothing is written, but the modal still
                // closes.
                if (ListeMemoManager.Shared?.ListMemo?.Memo?.Expressions != null)
                {
                    // i is the entry's position in the view and grows for every item, including
                    // unmatched ones, so the third entry always gets Ordre 2.
                    int i = 0;
                    foreach (var item in _listReordered)
                    {
                        // Matches on the server id first and falls back to the original expression
                        // text. Single throws if more than one expression matches.
                        if (ListeMemoManager.Shared.ListMemo.Memo.Expressions.Any(x => x.ServerId == item.IdServer))
                            ListeMemoManager.Shared.ListMemo.Memo.Expressions.Single(x => x.ServerId == item.IdServer).Ordre = i;
                        else if (ListeMemoManager.Shared.ListMemo.Memo.Expressions.Any(x => x.ExpressionOrigine == item.Entry.ExpressionOrigine))
                            ListeMemoManager.Shared.ListMemo.Memo.Expressions.Single(x => x.ExpressionOrigine == item.Entry.ExpressionOrigine).Ordre = i;

                        i++;
                    }

                    // The expressions are replaced by the same items sorted on the new Ordre
                    // values.
                    ListeMemoManager.Shared.ListMemo.Memo.Expressions = ListeMemoManager.Shared.ListMemo.Memo.Expressions.OrderBy(x => x.Ordre);

                    await ListeMemoManager.Shared.ContentHasChangedAsync();

                    IsLoading = false;
                    IsLoaded = true;
                }
            }
            
            NavigationService.PopModal();            

        }

        private void ListChanged(List<MemoEntryViewModel> newList)
        {
            _listReordered = newList;
        }

        private void ReloadList()
        {
            // check difference before overriding list
            // (useful if pagebase registers and reloads list on OnAppearing)
            var newList = new List<MemoEntryViewModel>(ListeMemoManager.Shared.GetExpressions().Select(entry => { return new MemoEntryViewModel(entry); }));
            // Builds a signature from each entry's name, complement and selection flag, for
            // example "Pain1-Lait0".
            string listDiffSignature = string.Join("-", List.Select(a => a.EntryName + a.EntryComplement + (a.IsSelected ? "1" : "0")));
            string newListDiffSignature = string.Join("-", newList.Select(a => a.EntryName + a.EntryComplement + (a.IsSelected ? "1" : "0")));

            // A different signature replaces the whole collection. An identical one keeps the
            // displayed view models and only swaps in the fresh entries.
            if (newListDiffSignature != listDiffSignature)
            {
                List.ReplaceRange(newList);
            }
            else
            {
                // Assumes List holds MemoEntryViewModel items and at least as many items as
                // newList.
                var newViewModelList = List.Cast<MemoEntryViewModel>().ToList();
                for (int i = 0; i < newList.Count; i++)
                {
                    newViewModelList[i].Entry = newList[i].Entry;
                }
            }
        }
    }
}
