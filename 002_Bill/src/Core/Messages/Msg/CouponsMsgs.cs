namespace Bill.Core.Messages.Msg
{
    /// <summary>
    /// Sent when a coupon changed from a modal (the coupon detail added it to the card), so the coupons screen
    /// reloads its lists.
    /// </summary>
    public class DataOnBonHasChangedFromModal
    {
    }

    /// <summary>
    /// Sent by the coupons screen when it opens with coupons on the card, so it shows the on-card tab.
    /// </summary>
    public class NeedToDisplayCouponOnCard
    {
    }
}
