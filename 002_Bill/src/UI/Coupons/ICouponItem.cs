/*
 * Coupon list entry with a read-only on-card flag and a settable Index.
 */
using System;

namespace Bill.UI.Coupons
{
    public interface ICouponItem
    {
        bool OnCard { get; }
        int Index { get; set; }
    }
}
