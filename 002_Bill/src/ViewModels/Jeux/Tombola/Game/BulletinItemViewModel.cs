/*
 * Holds one tombola bulletin. The constructor sets its values once, and the class adds a display
 * label built from the number.
 */
namespace Bill.ViewModels.Jeux.Tombola.Game
{
    public class BulletinItemViewModel
    {
        public string Id { get; }
        public bool IsPlayed { get; }

        public int Number { get; }

        public int ChallengeId { get; }

        /// <summary>
        /// For Number 7 this yields "N°7".
        /// </summary>
        public string NumberDisplay => string.Format("N°{0}", Number);

        public BulletinItemViewModel(string id, bool isPlayed, int number, int challengeId)
        {
            Id = id;
            IsPlayed = isPlayed;
            Number = number;
            ChallengeId = challengeId;
        }
    }
}
