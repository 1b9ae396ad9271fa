/*
 * Position, translation and size of an item, each a settable double.
 */
namespace Bill.Controls.Containers
{
	public interface IPositionableItem
	{
		double X { get;set; }

		double Y { get;set; }

		double TranslationX { get;set; }

		double TranslationY { get;set; }

		double Width { get;set; }

		double Height { get; set; }
	}
}
