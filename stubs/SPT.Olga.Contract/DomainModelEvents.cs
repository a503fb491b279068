// Stand-in for the host library SPT.Olga.Contract (see README): events the host publishes when model nodes change or are deleted.
using Prism.Events;

namespace SPT.Olga.Contract.DomainModel
{
    public class NodeChangedEventArgs
    {
        public NodeChangedEventArgs(string ownerId, string rulesId)
        {
            OwnerId = ownerId;
            RulesId = rulesId;
        }

        public string OwnerId { get; }

        public string RulesId { get; }
    }

    public class NodeDeletedEventArgs
    {
        public NodeDeletedEventArgs(string ownerId, string rulesId)
        {
            OwnerId = ownerId;
            RulesId = rulesId;
        }

        public string OwnerId { get; }

        public string RulesId { get; }
    }
}

namespace SPT.Olga.Contract.DomainModel.Events
{
    public class NodeChangedEvent : PubSubEvent<NodeChangedEventArgs>
    {
    }

    public class NodeDeletedEvent : PubSubEvent<NodeDeletedEventArgs>
    {
    }
}
