/*
 * Item exposing a settable callback that receives the item itself when swiped.
 */
using System;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
	public interface ISwipeableItem
	{
		Action<ISwipeableItem> OnSwippedAction { get; set; }
	}
}
