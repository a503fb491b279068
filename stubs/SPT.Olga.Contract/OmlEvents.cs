// Stand-in for the host library SPT.Olga.Contract (see README): the event the host publishes when an object is added to the model.
using Prism.Events;

namespace SPT.Olga.Contract.Oml
{
    /// <summary>The object that was added; OwnerId is the Guid string of the owning plug-in.</summary>
    public class OmlCompositeAdded
    {
        public OmlCompositeAdded(string ownerId)
        {
            OwnerId = ownerId;
        }

        public string OwnerId { get; }
    }

    public class OmlObjectAddedEventArgs
    {
        public OmlObjectAddedEventArgs(OmlCompositeAdded compositeAdded, string rulesId)
        {
            CompositeAdded = compositeAdded;
            RulesId = rulesId;
        }

        public OmlCompositeAdded CompositeAdded { get; }

        public string RulesId { get; }
    }

    public class OmlObjectAddedEvent : PubSubEvent<OmlObjectAddedEventArgs>
    {
    }
}
