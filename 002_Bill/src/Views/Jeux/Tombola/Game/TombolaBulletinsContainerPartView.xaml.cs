/*
 * Shows a row of tombola bulletin views built from the bound Bulletins list, and animates them
 * when one is played or when all are sent to a point. Setting Bulletins rebuilds the grid through
 * EnqueueBulletins. The last items fill up to three columns from the right, and when five or more
 * exist the remaining ones pile up in a nested grid in the leftmost column. Pan events from the
 * built views are re-raised on this container. Edits inside the list raise no change, so
 * AnimateOtherBulletinsOnPLay removes the played item and rebuilds the row itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Utils.Helpers;
using static Bill.Controls.Containers.PanContainer;
using Bill.Utils.Extensions;
using Bill.ViewModels.Jeux.Tombola.Game;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace Bill.Views.Jeux.Tombola.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaBulletinsContainerPartView : Grid
    {
        /// <summary>
        /// Length of one bulletin's flight in AnimatteAllBulletinsToPosition; with n views the
        /// whole run lasts this plus (n - 1) times the 150 ms stagger.
        /// </summary>
        internal static readonly TimeSpan PlayAllBulletinsAnimationDuration = TimeSpan.FromMilliseconds(300);
        /// <summary>
        /// Most columns ever created; three hold single bulletins and the leftmost holds either one
        /// bulletin or the pile.
        /// </summary>
        private const int MaxDisplayedBulletins = 4;
        /// <summary>
        /// TranslationY given to the pre-built views under the pile's top bulletin, lifting them
        /// slightly above it.
        /// </summary>
        private const int StackedBulletinsShift = -6;

        public static readonly BindableProperty BulletinsProperty = BindableProperty.Create(
            nameof(Bulletins), typeof(List<TombolaBulletinItemViewModel>), typeof(TombolaBulletinsContainerPartView),
            null, BindingMode.OneWay, null, TombolaBulletinsChanged);

        /// <summary>
        /// Delay between the start of one bulletin's flight and the next in
        /// AnimatteAllBulletinsToPosition.
        /// </summary>
        private readonly TimeSpan _bulletinAnimationsTransitionDuration = TimeSpan.FromMilliseconds(150);
        /// <summary>
        /// Duration of each one-column slide when a played bulletin leaves a gap.
        /// </summary>
        private readonly TimeSpan _bulletinAnimationsShiftDuration = TimeSpan.FromMilliseconds(50);
        /// <summary>
        /// Nested grid holding the pile in column 0; null whenever four or fewer bulletins are
        /// shown, which is how the other methods tell whether a replacement exists.
        /// </summary>
        private Grid _bulletinsStackGrid;

        public event EventHandler<PanEventArgs> BulletinPanCompleted;
        public event EventHandler<PanEventArgs> BulletinPanRunning;
        public event EventHandler BulletinPanVerticalSwipeDone;

        public List<TombolaBulletinItemViewModel> Bulletins {
            get => (List<TombolaBulletinItemViewModel>)GetValue(BulletinsProperty);
            set => SetValue(BulletinsProperty, value);
        }

        public TombolaBulletinsContainerPartView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs only when a list is assigned; adding to or removing from the current list does not
        /// come through here.
        /// </summary>
        private static void TombolaBulletinsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TombolaBulletinsContainerPartView)bindable).EnqueueBulletins();
        }

        /// <summary>
        /// Bulletins must be non-null here, since ForEach is called on it directly. Pushing onto a
        /// stack makes the list's last item pop first, so it lands in the rightmost column. Example
        /// with six items A to F: F, E, D take columns 3, 2, 1; C becomes the pile's top, B the
        /// visible view under it and A a hidden one below B.
        /// </summary>
        private void EnqueueBulletins()
        {
            //Create stack to want to "push" the viewmodels in
            Stack<TombolaBulletinItemViewModel> stackBulletins = new Stack<TombolaBulletinItemViewModel>();
            Bulletins.ForEach(tombolaBulletin => { stackBulletins.Push(tombolaBulletin); });

            //clear UI
            Children.Clear();
            ColumnDefinitions.Clear();
            // Reset so the play and drag methods don't reach into a pile that Children.Clear just
            // removed.
            _bulletinsStackGrid = null;

            //Get the max column
            int maxColumn = (Bulletins.Count > MaxDisplayedBulletins) ? MaxDisplayedBulletins : Bulletins.Count;

            int column = 0;

            //Create maximum 3 bullet views
            for (int idx = 0; idx < 3; idx++)
            {
                TombolaBulletinItemViewModel tombolaBulletin = TryPopBulletin(stackBulletins);
                if (tombolaBulletin != null)
                {
                    TombolaBulletinView tombolaBulletinView = CreateBulletinView(tombolaBulletin);

                    // Column definitions are added once, sized from the first built view's
                    // WidthRequest, so every column has that width.
                    if (!ColumnDefinitions.Any()) //Only the first column
                    {
                        for (column = 0; column < maxColumn; column++)
                        {
                            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(tombolaBulletinView.WidthRequest) }); //set width request
                        }
                        // After the loop column equals maxColumn; stepping back makes the first
                        // view go in the rightmost column.
                        column--;
                    }

                    // Post-decrement leaves column at the next free column to the left: 0 when
                    // four or more bulletins exist, -1 with three or fewer, in which case the
                    // stack is already empty and the method returns below.
                    SetColumn(tombolaBulletinView, column--);

                    Children.Add(tombolaBulletinView);
                }
            }

            //Next stacked bullets
            TombolaBulletinItemViewModel tombolaBulletinVm = TryPopBulletin(stackBulletins);
            if (tombolaBulletinVm == null)
            {
                return;
            }
            TombolaBulletinItemViewModel tombolaBulletinVm2 = TryPopBulletin(stackBulletins);
            // Exactly four bulletins: the fourth goes alone in column 0, with no pile.
            if (tombolaBulletinVm2 == null)
            {
                //Only one bullet displayed
                TombolaBulletinView tombolaBulletinView = CreateBulletinView(tombolaBulletinVm);

                SetColumn(tombolaBulletinView, column);
                Children.Add(tombolaBulletinView);

                return;
            }

            // The pile takes its height from the first placed view. It is added without a column
            // of its own, so it sits in column 0, which is also where column has ended up in this
            // case.
            _bulletinsStackGrid = new Grid() { HeightRequest = Children.First().HeightRequest };
            do
            {
                // Inserting at index 0 puts each earlier bulletin beneath the later ones in
                // drawing order. Only the first inserted, just under the top, starts visible; the
                // rest are revealed in AnimatteAllBulletinsToPosition. These views start inactive
                // and are built without CreateBulletinView.
                _bulletinsStackGrid.Children.Insert(0, new TombolaBulletinView()
                {
                    BindingContext = tombolaBulletinVm2,
                    IsActive = false,
                    TranslationY = StackedBulletinsShift,
                    IsVisible = !_bulletinsStackGrid.Children.Any() //only first one is visible by default
                });
                tombolaBulletinVm2 = TryPopBulletin(stackBulletins);
            } while (tombolaBulletinVm2 != null);

            var tombolaBulletinView2 = CreateBulletinView(tombolaBulletinVm);


            //Add last one
            _bulletinsStackGrid.Children.Add(tombolaBulletinView2);

            SetColumn(tombolaBulletinView2, column);
            Children.Add(_bulletinsStackGrid);
        }

        /// <summary>
        /// Without a pile only the played view is removed and the rest reactivated, keeping their
        /// columns. With a pile the row slides right by one column and EnqueueBulletins rebuilds
        /// from the shortened list.
        /// </summary>
        internal void AnimateOtherBulletinsOnPLay(TombolaBulletinView playedbulletinView)
        {
            Bulletins.Remove((TombolaBulletinItemViewModel)playedbulletinView.BindingContext);

            View replacingBulletin = _bulletinsStackGrid?.Children.LastOrDefault();

            //Animate other bulletins, the one on the right (last child) is replacing
            if (replacingBulletin == null)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (playedbulletinView.Parent is Layout<View> layout) layout.Children.Remove(playedbulletinView);

                    Children.OfType<TombolaBulletinView>().ForEach(tombolaBulletinView => { tombolaBulletinView.IsActive = true; });
                });
                return;
            }

            ThreadHelper.InvokeOnUIThread(async () =>
            {
                // Skips the animation if the played view is no longer in any layout.
                if (playedbulletinView.Parent == null)
                {
                    return;
                }

                // Sorting by X gives left-to-right order, with the pile at index 0. All columns
                // share one width, so the second view's X equals one column width and setting
                // TranslationX to it moves a view one column right.
                List<View> childrenViews = Children.OrderBy(view => view.X).ToList();
                double bulletinsTranslationX = childrenViews[1].X; //middle one

                int playedbulletinViewIdx = childrenViews.IndexOf(playedbulletinView);

                //shift bullets
                for (int bulletinIndex = playedbulletinViewIdx - 1; bulletinIndex >= 1; bulletinIndex--)
                {
                    // Views between the pile and the played one slide right one at a time, nearest
                    // to the gap first; the pile itself stays and only its top moves next.
                    // Example: played view at index 3 moves indexes 2 then 1.
                    await childrenViews[bulletinIndex].TranslateTo(bulletinsTranslationX, 0, (uint)_bulletinAnimationsShiftDuration.TotalMilliseconds);
                }

                //Make replacing appear from right
                await replacingBulletin.TranslateTo(bulletinsTranslationX, 0, 250);

                // Rebuilds from the list that no longer holds the played item; the fresh views
                // drop all translations.
                ThreadHelper.InvokeOnUIThread(EnqueueBulletins);
            });
        }

        /// <summary>
        /// Sends every bulletin to (targetX, targetY), staggered: the row left to right, then the
        /// pile top-down, since OfType skips the pile grid itself. Example with five views: 300 + 4
        /// × 150 = 900 ms in all, each flight takes 300/900 of it and the last starts at 600/900,
        /// ending exactly at 1. onFinished is not called when there is no view.
        /// </summary>
        internal void AnimatteAllBulletinsToPosition(double targetX, double targetY, Action onFinished)
        {
            //Animate all bulletin at once
            List<TombolaBulletinView> bulletinViews = Children.OfType<TombolaBulletinView>().Reverse().ToList();
            
            //Also stacked views
            if (_bulletinsStackGrid != null)
                bulletinViews.AddRange(_bulletinsStackGrid.Children.OfType<TombolaBulletinView>().Reverse().ToList());

            if (!bulletinViews.Any()) return;

            Animation parallelAnimation = new Animation();

            //Add a bit of offset and compute the full total duration 
            var transitionreplacementDelay = TimeSpan.FromMilliseconds(0);
            var fullDuration = TimeSpan.FromMilliseconds(PlayAllBulletinsAnimationDuration.TotalMilliseconds + (bulletinViews.Count - 1) * _bulletinAnimationsTransitionDuration.TotalMilliseconds);
            double animationRatioDuration = PlayAllBulletinsAnimationDuration.TotalMilliseconds / fullDuration.TotalMilliseconds;

            for (int idx = 0; idx < bulletinViews.Count; idx++)
            {
                var bulletinView = bulletinViews[idx];

                // Each flight reveals the next view in the list, so hidden pile views appear as
                // the one above them leaves.
                TombolaBulletinView nextBulletinView = (idx + 1 < bulletinViews.Count) ? bulletinViews[idx + 1] : null;
                var replacingBulletinAnimation = AnimateBulletinToPosition(bulletinView, targetX, targetY, nextBulletinView);

                // Start ratio is idx × 150 ms over the full length; idx 0 begins at 0.
                double beginAnimationRatio = (idx == 0) ? 0 : transitionreplacementDelay.TotalMilliseconds / fullDuration.TotalMilliseconds;
                parallelAnimation.Add(beginAnimationRatio, beginAnimationRatio + animationRatioDuration, replacingBulletinAnimation);

                transitionreplacementDelay = transitionreplacementDelay.Add(_bulletinAnimationsTransitionDuration);
            }

            // Ticks every 16 ms over the full staggered length; onFinished runs from the finished
            // callback.
            parallelAnimation.Commit(this, "completeAnimation", 16, (uint)fullDuration.TotalMilliseconds, finished: (unused, unused2) => { onFinished(); });
        }

        /// <summary>
        /// Every direct child must be a bulletin view or the pile grid of bulletin views; anything
        /// else fails the cast.
        /// </summary>
        internal void DisableDragNDrop()
        {
            foreach (var child in Children)
            {
                if (child is Grid bulletinGrid)
                {
                    //must be stacked
                    foreach (var stackedBulletinView in bulletinGrid.Children)
                    {
                        ((TombolaBulletinView)stackedBulletinView).IsActive = false;
                    }
                }
                else
                {
                    ((TombolaBulletinView)child).IsActive = false;
                }
            }
        }

        /// <summary>
        /// Same walk as DisableDragNDrop; pile views hidden below the top are activated too.
        /// </summary>
        internal void EnableDragNDrop()
        {
            foreach (var child in Children)
            {
                if (child is Grid bulletinGrid)
                {
                    //must be stacked
                    foreach (var stackedBulletinView in bulletinGrid.Children)
                    {
                        ((TombolaBulletinView)stackedBulletinView).IsActive = true;
                    }
                }
                else
                {
                    ((TombolaBulletinView)child).IsActive = true;
                }
            }
        }


        /// <summary>
        /// Builds, without starting, an animation moving the view's centre onto the target while
        /// shrinking it from scale 1 to 0. Example: centre at (100, 700), target (400, 800) gives
        /// translation targets (300, 100). Timing comes from the parent animation it is added to.
        /// </summary>
        internal static Animation AnimateBulletinToPosition(TombolaBulletinView bulletinView, double targetX, double targetY, TombolaBulletinView nextBulletinView = null)
        {
            //Get target offset relatively
            var absoluteCenterLocationView = bulletinView.GetAbsoluteCenterLocation();
            var translationTargetX = targetX - absoluteCenterLocationView.X;
            var translationTargetY = targetY - absoluteCenterLocationView.Y;

            //Create TranslationAnimation
            var bulletinAnimation = new Animation();

            var transitionXAnimation = new Animation(value =>
            {
                if (nextBulletinView != null) nextBulletinView.IsVisible = true; 
                bulletinView.TranslationX = value;
            }, bulletinView.TranslationX, translationTargetX);

            var transitionYAnimation = new Animation(value =>
            {
                bulletinView.TranslationY = value;
                
            }, bulletinView.TranslationY, translationTargetY);

            var scaleAnimation = new Animation(value =>
            {
                bulletinView.Scale = value;
              
            }, 1, 0);

            bulletinAnimation.Add(0, 1, transitionXAnimation);
            bulletinAnimation.Add(0, 1, transitionYAnimation);
            bulletinAnimation.Add(0, 1, scaleAnimation);
            return bulletinAnimation;
        }

        private TombolaBulletinView CreateBulletinView(TombolaBulletinItemViewModel tombolaBulletinItemViewModel)
        {
            var tombolaBulletinView = new TombolaBulletinView() { BindingContext = tombolaBulletinItemViewModel };
            // Re-raises each pan event from this container with the bulletin view as sender, so
            // listeners subscribe once here.
            tombolaBulletinView.BulletinPanVerticalSwipeDone += (sender, args) => { BulletinPanVerticalSwipeDone?.Invoke(sender, args); };
            tombolaBulletinView.BulletinPanRunning += (sender, args) => { BulletinPanRunning?.Invoke(sender, args); };
            tombolaBulletinView.BulletinPanCompleted += (sender, args) => { BulletinPanCompleted?.Invoke(sender, args); };
            return tombolaBulletinView;
        }

        private TombolaBulletinItemViewModel TryPopBulletin(Stack<TombolaBulletinItemViewModel> stackBulletins)
        {
            // Returns null on an empty stack, which is how callers detect running out of
            // bulletins.
            return stackBulletins.Any() ? stackBulletins.Pop() : null;
        }
    }
}
