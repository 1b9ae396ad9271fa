using System;
using Bill.Business.Models.FileAttente;
using Bill.Business.Resources;
using Xunit;

namespace Bill.Tests.Home
{
    /// <summary>
    /// A queue ticket's state from the people ahead of it and its call: later, almost, now (called,
    /// kept a while after it is served), passed.
    /// </summary>
    public class QueueTicketStateTests
    {
        [Theory]
        [InlineData(10, false, false, 0, TicketFileAttente.TimingStates.Later)]
        [InlineData(4, false, false, 0, TicketFileAttente.TimingStates.Later)]
        [InlineData(3, false, false, 0, TicketFileAttente.TimingStates.Almost)]
        [InlineData(1, false, false, 0, TicketFileAttente.TimingStates.Almost)]
        // nobody ahead, not served yet: called now
        [InlineData(0, false, false, 0, TicketFileAttente.TimingStates.Now)]
        // served, still within the moment it is kept as called
        [InlineData(0, false, true, 5, TicketFileAttente.TimingStates.Now)]
        // served, that moment is over
        [InlineData(0, false, true, -5, TicketFileAttente.TimingStates.Passed)]
        // canceled with nobody ahead
        [InlineData(0, true, false, 0, TicketFileAttente.TimingStates.Passed)]
        public void StateFollowsThePeopleAheadAndTheCall(int peopleAhead, bool canceled, bool served, int tempoMinutes, TicketFileAttente.TimingStates expected)
        {
            var ticket = new TicketFileAttente
            {
                PeopleCount = peopleAhead,
                IsCanceled = canceled,
                DoneDate = served ? DateTime.Now.AddMinutes(-1) : (DateTime?)null,
                TempoDate = served ? DateTime.Now.AddMinutes(tempoMinutes) : (DateTime?)null
            };

            Assert.Equal(expected, ticket.TimingStatus);
        }

        [Theory]
        [InlineData(1, "File_Ticket_Personne")]
        [InlineData(2, "File_Ticket_Personnes")]
        public void AlmostTellsHowManyPeopleAreAhead(int peopleAhead, string peopleKey)
        {
            var ticket = new TicketFileAttente { PeopleCount = peopleAhead };

            var people = TextResources.ResourceManager.GetString(peopleKey, TextResources.Culture);
            Assert.Equal(string.Format(TextResources.File_Ticket_StatutAlmost, people), ticket.TimingStatusText);
        }
    }
}
