using Bill.ViewModels;
using Xamarin.Forms;
using Bill.Services;
using Bill.Models.Jeux;
using Bill.Services.Statistics;

namespace Bill.UI.Jeux.Tombola.Game
{
    /// <summary>
    /// <see cref="ViewModel"/> of the <see cref="TombolaGameChallengesPage"/>
    /// </summary>
    public class TombolaGameChallengesViewModel : PageViewModelBase
    {
        #region Datas
        /// <summary>
        /// Backing field for TombolaGame; it stays null until the property is set.
        /// </summary>
        private TombolaGame _tombolaGame;
        /// <summary>
        /// Data bound to the view of the current <see cref="TombolaGame"/>
        /// </summary>
        public TombolaGame TombolaGame
        {
            get => _tombolaGame;
            // Assign through this setter rather than writing _tombolaGame directly, so every
            // change passes through SetDataBoundProperty.
            set => SetDataBoundProperty(ref _tombolaGame, value);
        }
        #endregion

        #region Constructions
        /// <summary>
        /// Default constructor
        /// </summary>
        public TombolaGameChallengesViewModel() : base(StatisticsInfo.Modules.Tombola, BatchProxyService.TrackView.None)
        {
        }
        #endregion

    }
}
