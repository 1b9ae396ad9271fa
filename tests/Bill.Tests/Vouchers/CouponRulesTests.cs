using System;
using System.Linq;
using Bill.Models.Coupons;
using Bill.UI.Coupons;
using Xunit;

namespace Bill.Tests.Vouchers
{
    /// <summary>
    /// The rule "my vouchers" rests on: which coupons are listed and in what order (CouponsManager).
    /// </summary>
    public class CouponRulesTests
    {
        static Coupon At(string id, int days) => new Coupon { CouponId = id, ActivationEndDate = DateTime.Today.AddDays(days) };

        // A coupon is listed up to its last day included, the soonest to end first, ties by id.
        [Theory]
        [InlineData(new[] { -1, 0, 3 }, new[] { "c1", "c2" })]
        [InlineData(new[] { 5, 2, 2 }, new[] { "c1", "c2", "c0" })]
        [InlineData(new[] { -3, -1 }, new string[0])]
        public void ValidOrderedCoupons_DropTheEndedOnes_SoonestFirst(int[] endInDays, string[] expected)
        {
            var info = new CouponsInfo { CouponData = endInDays.Select((days, i) => At("c" + i, days)).ToList() };

            Assert.Equal(expected, CouponsManager.GetValidOrderedCoupons(info).Select(coupon => coupon.CouponId).ToArray());
        }

        [Fact]
        public void ValidOrderedCoupons_WithoutData_IsEmpty()
        {
            Assert.Empty(CouponsManager.GetValidOrderedCoupons(null));
            Assert.Empty(CouponsManager.GetValidOrderedCoupons(new CouponsInfo { CouponData = null }));
        }
    }
}
