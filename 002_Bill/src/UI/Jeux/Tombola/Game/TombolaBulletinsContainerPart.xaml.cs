/*
 * Lays out a list of tombola bulletins in a Grid. The last items in the list each get their own
 * column, filling from the right. When there are more than four, the earliest ones are piled in an
 * inner grid in the leftmost column, and only the top of the pile is active. Assigning Bulletins
 * rebuilds the whole layout through EnqueueBulletins. Playing a bulletin shifts the views to its
 * left and the top of the pile one column along, then rebuilds from the shortened list.
 * AnimatteAllBulletinsToPosition instead flies every view to one point on a staggered timeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Controls.Containers;
using Bill.Models.Jeux;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Animation = Xamarin.Forms.Animation;
using ThreadHelper = Bill.Utils.Helpers.ThreadHelper;

namespace Bill.UI.Jeux.Tombola.Game {
    [XamlFilePath("UI/Jeux/Tombola/Game/TombolaBulletinsContainerPart.xaml")]
    public partial class TombolaBulletinsContainerPart : Grid {
        /// <summary>
        /// Only assigning a different list triggers a rebuild. Changing the items of the current
        /// list does not, so AnimateOtherBulletinsOnPLay calls EnqueueBulletins itself after
        /// removing an item.
        /// </summary>
        public static readonly BindableProperty BulletinsProperty = BindableProperty.Create(
            "Bulletins", typeof(List<TombolaBulletin>), typeof(TombolaBulletinsContainerPart), default,
            BindingMode.OneWay, null,
            TombolaBulletinsChanged);

        /// <summary>
        /// Three single columns plus one column that holds the pile.
        /// </summary>
        private const int MaxDisplayedBulletins = 4;

        /// <summary>
        /// TranslationY given to every view beneath the top of the pile.
        /// </summary>
        private const int StackedBulletinsShift = -6;

        /// <summary>
        /// Time each view takes to slide one column after a bulletin is played.
        /// </summary>
        private readonly TimeSpan _bulletinAnimationsShiftDuration = TimeSpan.FromMilliseconds(50);

        /// <summary>
        /// Delay between the start times of consecutive views in AnimatteAllBulletinsToPosition.
        /// </summary>
        private readonly TimeSpan _bulletinAnimationsTransitionDuration = TimeSpan.FromMilliseconds(150);

        internal static readonly TimeSpan PlayAllBulletinsAnimationDuration = TimeSpan.FromMilliseconds(300);

        /// <summary>
        /// Stays null when there are four or fewer bulletins, which AnimateOtherBulletinsOnPLay
        /// uses to pick its simple path.
        /// </summary>
        private Grid _bulletinsStackGrid;

        public TombolaBulletinsContainerPart() {
            InitializeComponent();
        }

        public List<TombolaBulletin> Bulletins {
            get => (List<TombolaBulletin>)GetValue(BulletinsProperty);
            set => SetValue(BulletinsProperty, value);
        }

        public event EventHandler<PanContainer.PanEventArgs> BulletinPanCompleted;

        public event EventHandler<PanContainer.PanEventArgs> BulletinPanRunning;

        public event EventHandler BulletinPanVerticalSwipeDone;

        private static void TombolaBulletinsChanged(BindableObject bindable, object oldValue, object newValue) {
            ((TombolaBulletinsContainerPart)bindable).EnqueueBulletins();
        }

        private void EnqueueBulletins() {
            var stackBulletins = new Stack<TombolaBulletin>();
            // Popping returns the items from the end of the list first.
            Bulletins.ForEach(tombolaBulletin => { stackBulletins.Push(tombolaBulletin); });

            Children.Clear();
            ColumnDefinitions.Clear();
            _bulletinsStackGrid = null;
            var maxCount = Bulletins.Count > MaxDisplayedBulletins ? MaxDisplayedBulletins : Bulletins.Count;

            var column = 0;
            // Places at most three single views here; once the stack is empty, the remaining
            // iterations are skipped.
            for (var i = 0; i < MaxDisplayedBulletins - 1; i++) {
                var bulletin = TryPopBulletin(stackBulletins);
                if (bulletin == null) continue;
                var tombolaBulletinView = CreateBulletinView(bulletin);

                // Columns are created once, sized by the first view's WidthRequest. Column is left
                // at the rightmost index, so views fill from right to left. With A to E: E goes to
                // column 3, D to 2 and C to 1, leaving column 0.
                if (!ColumnDefinitions.Any()) {
                    for (column = 0; column < maxCount; column++)
                        ColumnDefinitions.Add(new ColumnDefinition {
                            Width = tombolaBulletinView.WidthRequest
                        });
                    column--;
                }

                SetColumn(tombolaBulletinView, column--);
                Children.Add(tombolaBulletinView);
            }

            var firstBulletin = TryPopBulletin(stackBulletins);
            if (firstBulletin == null) return;
            var secondBulletin = TryPopBulletin(stackBulletins);

            // With exactly four bulletins, the last one popped gets its own view in column 0 and
            // no pile is built.
            if (secondBulletin == null) {
                var firstTombolaBulletinView = CreateBulletinView(firstBulletin);
                SetColumn(firstTombolaBulletinView, column);
                Children.Add(firstTombolaBulletinView);
                return;
            }

            // The pile takes the height of an existing single view.
            _bulletinsStackGrid = new Grid { HeightRequest = Children.First().HeightRequest };
            do {
                // Each further bulletin is inserted beneath the others, inactive and without event
                // forwarding. Only the first one inserted is visible, so at most one view shows
                // under the top.
                _bulletinsStackGrid.Children.Insert(0,
                    new TombolaBulletinView {
                        BindingContext = secondBulletin,
                        IsActive = false,
                        TranslationY = StackedBulletinsShift,
                        IsVisible = !_bulletinsStackGrid.Children.Any()
                    });
                secondBulletin = TryPopBulletin(stackBulletins);
            } while (secondBulletin != null);

            // The top of the pile is created with event forwarding and added last, so it sits
            // above the hidden ones.
            var secondTombolaBulletinView = CreateBulletinView(firstBulletin);
            _bulletinsStackGrid.Children.Add(secondTombolaBulletinView);

            SetColumn(secondTombolaBulletinView, column);
            Children.Add(_bulletinsStackGrid);
        }

         /// <summary>
         ///     Animate all other bulletins than the because played one
         /// </summary>
        internal void AnimateOtherBulletinsOnPLay(TombolaBulletinView playedbulletinView) {
            // Removes the model from the list; this alone does not rebuild the layout.
            Bulletins.Remove((TombolaBulletin)playedbulletinView.BindingContext);
            // The top of the pile is the view that will take over a single column.
            var replacingBulletin = _bulletinsStackGrid?.Children.LastOrDefault();

            // Without a pile, the played view is simply removed and every single view is made
            // active.
            if (replacingBulletin == null) {
                ThreadHelper.InvokeOnUIThread(() => {
                    if (!(playedbulletinView.Parent is Layout<View> parentLayoutView)) return;
                    parentLayoutView.Children.Remove(playedbulletinView);
                    Children.OfType<TombolaBulletinView>().ForEach(tombolaBulletinView => { tombolaBulletinView.IsActive = true; });
                });
                return;
            }

            ThreadHelper.InvokeOnUIThread(async () => {
                if (playedbulletinView.Parent == null) return;
                // Ordering by X puts the pile at index 0 and the single columns after it.
                var childrenViews = Children.OrderBy(v => v.X).ToList();

                // The X of the first single column is used as the TranslationX target for every
                // view that moves.
                var bulletinsTranslationX = childrenViews[1].X;

                var playedIndex = childrenViews.IndexOf(playedbulletinView);
                // Moves the views between the pile and the played one, starting next to the played
                // view, each awaited before the next. With the played view at index 3, index 2
                // moves and then index 1.
                for (var bulletinIndex = playedIndex - 1; bulletinIndex >= 1; bulletinIndex--)
                    await childrenViews[bulletinIndex]
                        .TranslateTo(bulletinsTranslationX, 0, (uint)_bulletinAnimationsShiftDuration.TotalMilliseconds);
                // Uses TranslateTo's default length, and the layout is rebuilt only after it ends.
                await replacingBulletin.TranslateTo(bulletinsTranslationX, 0);
                ThreadHelper.InvokeOnUIThread(EnqueueBulletins);
            });
        }

        internal void AnimatteAllBulletinsToPosition(double targetX, double targetY,
            Action onFinished) {
            // Reversing child order lists the single views left to right. The pile's views follow,
            // from the top down.
            var bulletins = Children.OfType<TombolaBulletinView>().Reverse().ToList();

            if (_bulletinsStackGrid != null)
                bulletins.AddRange(_bulletinsStackGrid.Children.OfType<TombolaBulletinView>().Reverse().ToList());

            // With no views, onFinished is never called.
            if (!bulletins.Any()) return;
            var animations = new Animation();
            var transitionsDurationCount = TimeSpan.FromMilliseconds(0);
            // Each view runs for 300 ms, and each view after the first starts 150 ms after the
            // previous one. With three views the total is 600 ms.
            var totalAnimationsDurations =
                TimeSpan.FromMilliseconds(PlayAllBulletinsAnimationDuration.TotalMilliseconds + (bulletins.Count - 1) *
                    _bulletinAnimationsTransitionDuration.TotalMilliseconds);

            // This fraction and start are relative to the total. With three views, each spans 0.5,
            // starting at 0, 0.25 and 0.5.
            var duration = PlayAllBulletinsAnimationDuration.TotalMilliseconds / totalAnimationsDurations.TotalMilliseconds;
            for (var i = 0; i < bulletins.Count; i++) {
                var bulletin = bulletins[i];
                var nextBulletinView = i + 1 < bulletins.Count ? bulletins[i + 1] : null;
                var bulletinPositionAnimation = AnimateBulletinToPosition(bulletin, targetX, targetY, nextBulletinView);

                var start = i == 0 ? 0 : transitionsDurationCount.TotalMilliseconds / totalAnimationsDurations.TotalMilliseconds;

                animations.Add(start,
                    start + duration,
                    bulletinPositionAnimation);

                transitionsDurationCount =
                    transitionsDurationCount.Add(_bulletinAnimationsTransitionDuration);
            }

            // Runs under the name "completeAnimation" on this control and calls onFinished when
            // the whole timeline ends.
            animations.Commit(this, "completeAnimation", length: (uint)totalAnimationsDurations.TotalMilliseconds,
                finished: (unused, unused2) => {
                    onFinished.Invoke();
                });
        }

        /// <summary>
        /// Also deactivates the hidden views in the pile, not just the visible ones.
        /// </summary>
        internal void DisableDragNDrop() {
            foreach (var bulletin in Children)
                if (bulletin is Grid stackGrid)
                    foreach (var bulletinView in stackGrid.Children)
                        ((TombolaBulletinView)bulletinView).IsActive = false;
                else
                    ((TombolaBulletinView)bulletin).IsActive = false;
        }

        /// <summary>
        /// Also activates the hidden views in the pile, so they can receive pans too.
        /// </summary>
        internal void EnableDragNDrop() {
            foreach (var bulletin in Children)
                if (bulletin is Grid stackGrid)
                    foreach (var bulletinView in stackGrid.Children)
                        ((TombolaBulletinView)bulletinView).IsActive = true;
                else
                    ((TombolaBulletinView)bulletin).IsActive = true;
        }

        internal static Animation AnimateBulletinToPosition(TombolaBulletinView bulletinView, double targetX,
            double targetY, TombolaBulletinView nextBulletinView = null) {
            // The position is read when the animation is built, not when its part of a timeline
            // starts.
            var playedBulletinLocation = bulletinView.GetAbsoluteCenterLocation();
            var bulletinShiftX = targetX - playedBulletinLocation.X;
            var bulletinShiftY = targetY - playedBulletinLocation.Y;

            var animations = new Animation();

            var animationX = new Animation(value => {
                // Reveals the next view, such as the one beneath it in the pile, as soon as this
                // view starts moving.
                if (nextBulletinView != null) nextBulletinView.IsVisible = true;
                bulletinView.TranslationX = value;
            }, bulletinView.TranslationX, bulletinShiftX);
            var animationY = new Animation(value => bulletinView.TranslationY = value, bulletinView.TranslationY,
                bulletinShiftY);
            // Shrinks the view to nothing while it travels.
            var animationScale = new Animation(value => bulletinView.Scale = value, 1, 0);

            animations.Add(0, 1, animationX);
            animations.Add(0, 1, animationY);
            animations.Add(0, 1, animationScale);

            return animations;
        }

        #region Utils

        /// <summary>
        /// Forwards the view's three pan events through this container's events, keeping the
        /// original sender.
        /// </summary>
        private TombolaBulletinView CreateBulletinView(TombolaBulletin bulletinModel) {
            var tombolaBulletinView = new TombolaBulletinView { BindingContext = bulletinModel };

            tombolaBulletinView.BulletinPanVerticalSwipeDone += (sender, args) =>
                BulletinPanVerticalSwipeDone?.Invoke(sender, args);

            tombolaBulletinView.BulletinPanRunning += (sender, args) =>
                BulletinPanRunning?.Invoke(sender, args);

            tombolaBulletinView.BulletinPanCompleted += (sender, args) =>
                BulletinPanCompleted?.Invoke(sender, args);

            return tombolaBulletinView;
        }

        /// <summary>
        /// Returns null when the stack is empty.
        /// </summary>
        private TombolaBulletin TryPopBulletin(Stack<TombolaBulletin> stackBulletins) {
            if (!stackBulletins.Any()) return null;
            return stackBulletins.Pop();
        }
        #endregion
    }
}
