/*
 * Copies a label response's name, text and logo into read-only properties, with the text exposed
 * as Description.
 */
using Bill.Models.Marche;

namespace Bill.UI.Marche.Item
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
