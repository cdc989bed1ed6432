using System.Collections.Generic;

namespace HeadMaster.Base
{
    /// <summary>
    /// Queues raised events and opens them one at a time with the handler of their name; finished
    /// events are reused.
    /// </summary>
    public class EventManager : IEventManager
    {
        private List<EventInfo> _free_events = new List<EventInfo>();
        private Queue<EventInfo> _wait_events = new Queue<EventInfo>();
        private Dictionary<string, CommonHandler> _handlers = new Dictionary<string, CommonHandler>();
        private EventInfo _open_event;

        public void AddHandler(string name, CommonHandler handler)
        {
            this._handlers[name] = handler;
        }

        public EventInfo AllocEvent()
        {
            if (this._free_events.Count == 0)
            {
                return new EventInfo();
            }
            EventInfo info = this._free_events[this._free_events.Count - 1];
            this._free_events.RemoveAt(this._free_events.Count - 1);
            info._name = null;
            info._args.Clear();
            return info;
        }

        public void AppendEvent(EventInfo info)
        {
            this._wait_events.Enqueue(info);
        }

        public void FinishEvent(EventInfo info)
        {
            if (this._open_event == info)
            {
                this._open_event = null;
            }
            this._free_events.Add(info);
        }

        /// <summary>
        /// Opens the next waiting event when none is open; false only when nothing is open or
        /// waiting.
        /// </summary>
        public bool Update()
        {
            if (this._open_event != null)
            {
                return true;
            }
            if (this._wait_events.Count == 0)
            {
                return false;
            }
            this._open_event = this._wait_events.Dequeue();
            this._handlers[this._open_event._name].Handle(this._open_event);
            return true;
        }
    }
}
