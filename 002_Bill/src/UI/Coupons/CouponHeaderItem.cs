/*
 * Holds one coupon list section header: its title, item count, coupon type and whether it is the
 * on-card section. Changes to the count raise PropertyChanged, so a bound view can refresh its
 * label.
 */
using Bill.Models.Coupons;
using Newtonsoft.Json;
using System.ComponentModel;
using static Bill.Models.Coupons.Coupon;

namespace Bill.UI.Coupons
{
    public class CouponHeaderItem : ICouponItem, INotifyPropertyChanged
    {
        private int _count;

		public string Title { get; private set; }
		/// <summary>
		/// Set only in the constructor, unlike Count, which can change later and notify.
		/// </summary>
		public bool OnCard { get; }

		[JsonIgnore]
		public bool IsFirstHeaderItem { get; set; }
		[JsonIgnore]
		public int Index { get; set; }
		public int Count 
		{
			get { return _count; }
			set 
			{
				// Only a real change raises PropertyChanged, so assigning the same count twice
				// notifies once.
				if (value != _count)
				{
					_count = value;
					OnPropertyChanged(nameof(Count));
				}
			}
		}

		public CouponType CouponsType { get; private set; }

		public CouponHeaderItem(string title, int count, CouponType type, bool onCard)
		{
			Title = title;
			Count = count;
			OnCard = onCard;
			CouponsType = type;
		}

		/// <summary>
		/// With title Food and count 3, this gives "Food (3)".
		/// </summary>
		public override string ToString() => string.Format($"{Title} ({Count})");

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		public void OnPropertyChanged(string propertyName) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		#endregion
	}
}
