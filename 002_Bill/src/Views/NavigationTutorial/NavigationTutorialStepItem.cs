/*
 * Represents one tutorial step by its position and holds the action a bound view attaches to play
 * that step's progress.
 */
using GalaSoft.MvvmLight;

namespace Bill.Views.NavigationTutorial
{
    public class NavigationTutorialStepItem : ViewModelBase
    {
        public NavigationTutorialStepItem(int itemIndex)
        {
            ItemIndex = itemIndex;
        }

        public int ItemIndex { get; }
        
        #region Internal
        
        internal System.Action PlayEvolutionAction { get; set; }

        #endregion
    }
}
