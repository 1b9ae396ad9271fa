/*
 * Pairs a recorded statistic with whether a post containing it succeeded.
 */
using Bill.Business.Models.Statistics;

namespace Bill.Business.Services.Statistics
{
    public class StatisticStateInfo
    {
        public Statistic Statistic { get; set; }
        public bool Sent { get; set; }
    }
}
