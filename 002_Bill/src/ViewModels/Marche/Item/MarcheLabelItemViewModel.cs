/*
 * Wraps one LabelResponse for display, exposing LabelText under the name Description.
 */
using Bill.Business.Models.Marche;


namespace Bill.ViewModels.Marche.Item
{
    public class MarcheLabelItemViewModel
    {
        public string Name { get; }
        public string Description { get; }
        public string Logo { get; }

        public MarcheLabelItemViewModel(LabelResponse labelResponse)
        {
            Name = labelResponse.LabelName;
            Description = labelResponse.LabelText;
            Logo = labelResponse.Logo;
        }
    }
}
