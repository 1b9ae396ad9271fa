/*
 * A StackLayout that exposes two bindable flags for a dematerialized ticket and a command that
 * opens an explanatory modal. The constructor resolves the navigation service, which the command
 * later uses to push that modal.
 */
using Bill.Data;
using Bill.Services;
using Bill.UI.Divers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.PCE
{
    public partial class TicketDematView : StackLayout
    {
        #region attributs
        
        /// <summary>
        /// Set once in the constructor and used only by TicketDematMore.
        /// </summary>
        private readonly NavigationService _navigationService; 
        
        /// <summary>
        /// Bindable property of <see cref="IsTicketDematAvailable"/>
        /// </summary>
        public static readonly BindableProperty IsTicketDematAvailableProperty = BindableProperty.Create(
            nameof(IsTicketDematAvailable),
            typeof(bool), typeof(TicketDematView), false);

        public bool IsTicketDematAvailable
        {
            get => (bool) GetValue(IsTicketDematAvailableProperty);
            set => SetValue(IsTicketDematAvailableProperty, value);
        }
        
        /// <summary>
        /// Bindable property of <see cref="IsTicketDematActive"/>
        /// </summary>
        public static readonly BindableProperty IsTicketDematActiveProperty = BindableProperty.Create(
            nameof(IsTicketDematActive),
            typeof(bool?), typeof(TicketDematView));

        /// <summary>
        /// Nullable and created without a default value, so it starts as null, a third state
        /// besides true and false.
        /// </summary>
        public bool? IsTicketDematActive
        {
            get => (bool?) GetValue(IsTicketDematActiveProperty);
            set => SetValue(IsTicketDematActiveProperty, value);
        }
        
        /// <summary>
        /// The getter builds a new Command around TicketDematMore on every read, so each binding
        /// gets its own instance.
        /// </summary>
        public Command TicketDematMoreCommand => new Command(TicketDematMore);
        #endregion

        public TicketDematView()
        {
            InitializeComponent();
            _navigationService = DependencyService.Get<NavigationService>();
        }
        
        /// <summary>
        /// Ticket dématérialisé : Lien de la modal en savoir plus
        /// </summary>
        void TicketDematMore()
        {
            var vm = new TutoHtmlLabelModalViewModel();
            // The case is passed as the enum member's name string under the "case" key.
            vm.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.TicketDemat.ToString());
            _navigationService.PushModal(vm, true, false);
        }
    }
}
