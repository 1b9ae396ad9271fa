/*
 * Holds one tutorial step's fixed index and a settable callback; it has no logic of its own.
 */
using System;

namespace Bill.UI.NavigationTutorial
{
    public class NavigationTutorialStepItem : ViewModelBase
    {
        public int ItemIndex { get; }

        internal Action PlayEvolutionAction { get; set; }

        public NavigationTutorialStepItem(int itemIndex)
        {
            ItemIndex = itemIndex;
        }
    }
}
