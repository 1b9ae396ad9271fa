/*
 * Picks a group header template: a DiskAudio item whose SingleDisk is false gets
 * GroupDataTemplate, and every other item gets SingleGroupDataTemplate.
 */
using Bill.ViewModels.InfoProduit;
using Xamarin.Forms;

namespace Bill.Views.InfoProduit
{
	public class GroupHeaderDataTemplateSelector: DataTemplateSelector
	{
		public DataTemplate GroupDataTemplate { get; set; }
		public DataTemplate SingleGroupDataTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			DiskAudio audio = item as DiskAudio;
			// This null covers both a null item and any item that is not a DiskAudio.
			if (audio == null)
			{
				return SingleGroupDataTemplate;
			}

			if (!audio.SingleDisk)
			{
				return GroupDataTemplate;
			}

			return SingleGroupDataTemplate;
		}
	}
}
