/*
 * Wraps one Coupon as a swipeable list row whose State decides how the row is shown, raising
 * PropertyChanged on each state change. Setting OnCard maps true to Added and false to NotAdded,
 * replacing any in-between state. The constructor stores the flag without that mapping. Index, the
 * swipe callback and AddedToMemo are left out of JSON.
 */
using Bill.Controls.Containers;
using Bill.Models.Coupons;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Bill.UI.Coupons
{
	public class CouponItem : ICouponItem, ISwipeableItem, INotifyPropertyChanged
    {
        private CouponState _state;
        private bool _onCard;

        public Coupon Coupon { get; private set; }

        [JsonIgnore]
        public Action<ISwipeableItem> OnSwippedAction { get; set; } 
        [JsonIgnore]
        public int Index { get; set; }
        [JsonIgnore]
        public bool AddedToMemo { get; set; }

        public bool OnCard 
        { 
            get => _onCard; 
            set
            {
                _onCard = value;
                // Replaces any current state, so AddInProgress becomes Added when OnCard is set to
                // true; this notifies only if the state differs.
                State = _onCard ? CouponState.Added : CouponState.NotAdded;
            }
        }
        public CouponState State
        {
            get { return _state; }
            set 
            {
                // Equal values are ignored, so handlers run once per real transition.
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged(nameof(State));
                }
            }
        }

        public CouponItem(Coupon coupon, bool onCard)
        {
            Coupon = coupon;
            // _state stays at NotAdded (0), on the card or not, so the row is built shown; Added
            // (the cell hidden) comes only from setting OnCard later.
            _onCard = onCard;
        }

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion

        /// <summary>
        /// The members after NotAdded take the values 1 to 4 in declared order.
        /// </summary>
        public enum CouponState
        {
            NotAdded = 0,
            AddInProgress,
            AddSuccesfull,
            Added,
            Disappearing
        }
    }
}
