using Bill.Business.Models.Jeux;

namespace Bill.ViewModels.Jeux.Tombola.Game
{
    /// <summary>
    /// Bindable copy of one ticket.
    /// </summary>
    public class TombolaBulletinItemViewModel
    {
        /// <summary>
        /// Element used for binding (unable to call Json deserialize).
        /// </summary>
        /// <param name="id">id.</param>
        /// <param name="isPlayed">isPlayed.</param>
        /// <param name="number">number.</param>
        public TombolaBulletinItemViewModel(string id, bool isPlayed, int number)
        {
            Id = id;
            IsPlayed = isPlayed;
            Number = number;
        }

        public string Id { get; }

        /// <summary>
        /// Gets a value indicating whether ticket if already played.
        /// </summary>
        public bool IsPlayed { get; set; }

        /// <summary>
        /// Ticket number.
        /// </summary>
        public int Number { get; }

        /// <summary>
        /// Ticket display (N°{number}).
        /// </summary>
        public string NumberDisplay => $"N°{Number}";

        /// <summary>
        /// Copies the model field by field; a null bulletin throws here.
        /// </summary>
        public static TombolaBulletinItemViewModel MapFromTombolaBulletin(TombolaBulletin tombolaBulletin)
        {
            return new TombolaBulletinItemViewModel(
                    tombolaBulletin.Id,
                    tombolaBulletin.IsPlayed,
                    tombolaBulletin.Number);
        }
    }
}
