/*
 * Tracks whether the OLGA model that belongs to one plugin id and one case-rules id has changed,
 * by listening on a Prism event aggregator. The constructor subscribes to object-added,
 * node-deleted and node-changed events filtered by the two ids, and each matching event sets a
 * local flag. Unlike DmlListener, the handlers stay attached after a change, so Stop must be
 * called to detach them. Start clears the flag and subscribes again.
 */
using System;
using Prism.Events;
using SPT.Olga.Contract.DomainModel;
using SPT.Olga.Contract.DomainModel.Events;
using SPT.Olga.Contract.Oml;

namespace O4W
{
    public class OlgaModelListener
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly String _pluginId;
        private readonly String _olgaCaseRulesId;

        public OlgaModelListener(IEventAggregator eventAggregator, String pluginId, String olgaCaseRulesId)
        {
            _eventAggregator = eventAggregator;
            _pluginId = pluginId;
            _olgaCaseRulesId = olgaCaseRulesId;
            SubscribeToEventFromOlga();
        }

        private void SubscribeToEventFromOlga()
        {
            // With no aggregator, nothing is subscribed and IsModified stays false. Stop checks
            // the same condition.
            if (_eventAggregator == null)
                return;          

            // Handlers run synchronously on the publisher's thread. keepSubscriberReferenceAlive
            // is true, so the aggregator holds a strong reference that keeps this listener alive
            // until Stop. The filter reads the owner id from the added composite, while the other
            // two events carry it directly.
            _eventAggregator.GetEvent<OmlObjectAddedEvent>().Subscribe(OmlObjectAddedEventHandler, ThreadOption.PublisherThread, true, o => o.CompositeAdded.OwnerId == _pluginId && o.RulesId == _olgaCaseRulesId);
            _eventAggregator.GetEvent<NodeDeletedEvent>().Subscribe(NodeDeletedEventHandler, ThreadOption.PublisherThread, true, o => o.OwnerId == _pluginId && o.RulesId == _olgaCaseRulesId);
            _eventAggregator.GetEvent<NodeChangedEvent>().Subscribe(NodeChangedEventHandler, ThreadOption.PublisherThread, true, o => o.OwnerId == _pluginId && o.RulesId == _olgaCaseRulesId);
        }

        private void NodeChangedEventHandler(NodeChangedEventArgs obj)
        {
            _isModified = true;
        }

        private void NodeDeletedEventHandler(NodeDeletedEventArgs obj)
        {
            _isModified = true;
        }


        private void OmlObjectAddedEventHandler(OmlObjectAddedEventArgs objectAddedEventArgs)
        {
            _isModified = true;
        }

        /// <summary>
        /// Set by any of the three handlers and cleared only by Start.
        /// </summary>
        bool _isModified;

        public bool IsModified { get { return _isModified; } }
        public void Stop()
        {
            if (_eventAggregator == null)
                return;
            _eventAggregator.GetEvent<OmlObjectAddedEvent>().Unsubscribe(OmlObjectAddedEventHandler);
            _eventAggregator.GetEvent<NodeDeletedEvent>().Unsubscribe(NodeDeletedEventHandler);
            _eventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(NodeChangedEventHandler);
        }

        public void Start()
        {
            _isModified = false;
            SubscribeToEventFromOlga();
        }
    }
}
