/*
 * Checks the two change trackers. DmlListener reports edits to the case's properties and lists,
 * and Start resets it. OlgaModelListener reports node events only for its own owner and rules ids,
 * and stops hearing them after Stop.
 */
using Dml;
using O4W;
using Prism.Events;
using SPT.Olga.Contract.DomainModel;
using SPT.Olga.Contract.DomainModel.Events;
using Xunit;

namespace O4W.Tests
{
    public class ListenerTests
    {
        [Fact]
        public void DmlListenerTracksPropertyAndListEditsUntilRestarted()
        {
            var dmlCase = new Case();
            var listener = new DmlListener(dmlCase);
            // A new listener starts unmodified, yet it already hears edits before Start is called.
            Assert.False(listener.IsModified);

            dmlCase.CaseDescription.WellName = "W-1";
            Assert.True(listener.IsModified);

            listener.Start();
            Assert.False(listener.IsModified);
            dmlCase.Well.Survey.SurveySection.Add(new SurveySection { Md = 100 });
            Assert.True(listener.IsModified);
            // A list edit also marks the case's own model state as modified.
            Assert.True(dmlCase.ApplicationData.O4WData.ModelState.DmlModified);
        }

        [Fact]
        public void OlgaModelListenerReactsOnlyToItsOwnerAndRulesUntilStopped()
        {
            var aggregator = new EventAggregator();
            var listener = new OlgaModelListener(aggregator, "owner-1", "rules-1");
            var nodeChanged = aggregator.GetEvent<NodeChangedEvent>();

            nodeChanged.Publish(new NodeChangedEventArgs("owner-2", "rules-1"));
            Assert.False(listener.IsModified);
            nodeChanged.Publish(new NodeChangedEventArgs("owner-1", "rules-1"));
            Assert.True(listener.IsModified);

            // A separate listener is used, so the first one's modified flag cannot hide whether
            // Stop worked. The deleted event carries its owner and rules ids.
            var stopped = new OlgaModelListener(aggregator, "owner-1", "rules-1");
            stopped.Stop();
            aggregator.GetEvent<NodeDeletedEvent>().Publish(new NodeDeletedEventArgs("owner-1", "rules-1"));
            Assert.False(stopped.IsModified);
        }
    }
}
