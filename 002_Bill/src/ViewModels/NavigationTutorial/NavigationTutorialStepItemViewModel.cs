/*
 * Holds the texts, icon name and illustration name of one page of the navigation tour; the tour
 * view model builds each step once and the view reads these values as the current step changes.
 */
using Bill.ViewModels;

namespace Bill.ViewModels.NavigationTutorial
{
    public class NavigationTutorialStepItemViewModel : ViewModelBase
    {
        public int StepIndex { get; }
        public string Title { get; }
        public string Description { get; }
        public string Detail { get; }
        public string IconName { get; }
        public string IllustrationName { get; private set; }
        /// <summary>
        /// Defaults to false; the tour sets it only on its last step, and only in detailed mode.
        /// </summary>
        public bool IsExitButtonDisplayed { get; }

        public NavigationTutorialStepItemViewModel(int stepIndex, string title, string description, string detail, string iconName, string illustrationName, bool isExitButtonDisplayed = false)
        {
            StepIndex = stepIndex;
            Title = title;
            Description = description;
            Detail = detail;
            IconName = iconName;
            IllustrationName = illustrationName;
            IsExitButtonDisplayed = isExitButtonDisplayed;
        }
    }
}
