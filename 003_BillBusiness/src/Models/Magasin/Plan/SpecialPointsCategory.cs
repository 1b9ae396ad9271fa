/*
 * Plain holder for a list of special points, with no JSON mapping attributes of its own.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

using Xamarin.Forms;

namespace Bill.Business.Models.Magasin.Plan
{
    public class SpecialPointsCategory
    {
        public List<PlanSpecialPoint> Items { get; set; }
    }
}
