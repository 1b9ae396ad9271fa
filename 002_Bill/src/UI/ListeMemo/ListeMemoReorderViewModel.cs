/*
 * Lets the user reorder memo expressions in a modal page and saves that order back to the shared
 * memo manager. The constructor fills the bound list from the manager's expressions. The view then
 * reports each new order through ListChangedCommand. ValidateReorderCommand writes the positions
 * into the expressions, tells the manager the content changed and closes the modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core.Entities;
using Bill.Models.Liste;
using Xamarin.Forms;
using Bill.Core.Collections;
using Bill.Core;
using Bill.Core.Threading;
using Bill.Services.Data;
using Bill.Services.Translations;
using Bill.Services.Analytics;
using Bill.Services;
using Bill.Services.Application;
using Bill.Services.Statistics;

namespace Bill.UI.ListeMemo {
    public class ListeMemoReorderViewModel : PageViewModelBase {

        /// <summary>
        /// Holds the latest order reported by the view. It stays empty until ListChanged runs, and
        /// while it is empty validation only closes the page.
        /// </summary>
        List<MemoEntryViewModel> _listReordered = new List<MemoEntryViewModel>();
        public Command<List<MemoEntryViewModel>> ListChangedCommand => new Command<List<MemoEntryViewModel>>(ListChanged);
        public CommandAsync ValidateReorderCommand => new CommandAsync(ValidateReorderAsync);
        public ObservableRangeCollection<IMemoEntry> List {
            get => _list;
            set => SetDataBoundProperty(ref _list, value);
        }
        ObservableRangeCollection<IMemoEntry> _list = new ObservableRangeCollection<IMemoEntry>();

        public ListeMemoReorderViewModel()
            : base(StatisticsInfo.Modules.FirebaseMemo, BatchProxyService.TrackView.None) {
            ReloadList();
        }

        async Task ValidateReorderAsync() {
            // Each reordered item's index becomes its expression's Ordre. An item is matched by
            // server id first, then by original expression text. For example, a reordered list [B,
            // A] sets B to 0 and A to 1. Single throws if more than one expression matches, and
            // expressions with no match keep their previous Ordre.
            if (_listReordered.Any() && ListeMemoManager.Shared?.ListMemo?.Memo?.Expressions != null) {
                var i = 0;
                foreach (var item in _listReordered) {
                    if (ListeMemoManager.Shared.ListMemo.Memo.Expressions.Any(x => x.ServerId == item.IdServer)) {
                        ListeMemoManager.Shared.ListMemo.Memo.Expressions.Single(x => x.ServerId == item.IdServer).Ordre = i;
                    }
                    else if (ListeMemoManager.Shared.ListMemo.Memo.Expressions.Any(x => x.ExpressionOrigine == item.Entry.ExpressionOrigine)) {
                        ListeMemoManager.Shared.ListMemo.Memo.Expressions.Single(x => x.ExpressionOrigine == item.Entry.ExpressionOrigine).Ordre = i;
                    }
                    i++;
                }

                // Re-sorts the expression sequence by the new Ordre values before the manager is
                // notified.
                ListeMemoManager.Shared.ListMemo.Memo.Expressions = ListeMemoManager.Shared.ListMemo.Memo.Expressions.OrderBy(x => x.Ordre);
                await ListeMemoManager.Shared.ContentHasChangedAsync();
                IsLoading = false;
                IsLoaded = true;
            }

            // Runs whether or not an order was saved.
            NavigationService.PopModal();
        }

        void ListChanged(List<MemoEntryViewModel> newList) {
            _listReordered = newList;
        }

        void ReloadList() {

            var newList = new List<MemoEntryViewModel>(ListeMemoManager.Shared.GetExpressions(ListeMemoManager.MemoSelectionState.BOTH)
                                                                        .Select(entry => new MemoEntryViewModel(entry)));

            // Builds an identity string from name, complement and selection flag, for example
            // "Apple" + "s" + "1" gives "Apples1".
            var memoListCurrentKeys = string.Join("-", List.Select(a => a.EntryName + a.EntryComplement + (a.IsSelected ? "1" : "0")));
            var memoListNewKeys = string.Join("-", newList.Select(a => a.EntryName + a.EntryComplement + (a.IsSelected ? "1" : "0")));

            if (memoListNewKeys != memoListCurrentKeys) {
                List.ReplaceRange(newList);
            }
            else {
                // Equal keys mean equal counts, so the indexes line up and only the underlying
                // entries are refreshed.
                var currentList = List.Cast<MemoEntryViewModel>().ToList();

                for (var i = 0; i < newList.Count; i++) {
                    currentList[i].Entry = newList[i].Entry;
                }
            }
        }
    }
}
