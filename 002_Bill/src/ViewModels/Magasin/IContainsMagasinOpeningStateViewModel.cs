/*
 * Exposes current hours, a state text and an open-or-opens-today flag, with change events required
 * through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Bill.ViewModels.Magasin
{
    public interface IContainsMagasinOpeningStateViewModel : INotifyPropertyChanged
    {
        string CurrentMagasinHoraire { get; }

        string CurrentMagasinStateText { get; }

        bool CurrentMagasinIsOpenOrWillOpenToday { get; }
    }
}
