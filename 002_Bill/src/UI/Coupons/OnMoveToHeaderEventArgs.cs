using System;

namespace Bill.UI.Coupons
{
	/// <summary>
	/// Carries the target header and the on-card flag for a move-to-header event.
	/// </summary>
	class OnMoveToHeaderEventArgs : EventArgs
	{
		public CouponHeaderItem CouponHeaderItem { get; set; }
		public bool OnCard{ get; set; }

		public OnMoveToHeaderEventArgs(CouponHeaderItem couponHeaderItem, bool onCard)
		{
			CouponHeaderItem = couponHeaderItem;
			OnCard = onCard;
		}
	}
}
