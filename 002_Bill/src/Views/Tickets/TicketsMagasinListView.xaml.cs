namespace Bill.Views.Tickets
{
    public partial class TicketsMagasinListView
    {
        public TicketsMagasinListView()
        {
            // Loads the companion XAML markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
