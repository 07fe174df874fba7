// Stand-in for System.Management (WMI), compiled into the program where there is no WMI: Mono's
// throws NotImplementedException from new ManagementScope. It holds the members the program
// calls. A started ManagementEventWatcher raises EventArrived for each event delivered to it
// through Deliver, which is how a device arrival reaches the program here.
using System.Collections.Generic;

namespace System.Management
{
    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Options = new ConnectionOptions();
        }

        public ConnectionOptions Options { get; private set; }
    }

    public class WqlEventQuery
    {
        public string EventClassName { get; set; }
        public TimeSpan WithinInterval { get; set; }
        public string Condition { get; set; }
    }

    public class PropertyData
    {
        public object Value { get; set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>();

        public PropertyData this[string name]
        {
            get
            {
                PropertyData data;
                if (!properties.TryGetValue(name, out data))
                {
                    data = new PropertyData();
                    properties[name] = data;
                }
                return data;
            }
        }
    }

    public class ManagementBaseObject
    {
        public ManagementBaseObject()
        {
            Properties = new PropertyDataCollection();
        }

        public PropertyDataCollection Properties { get; private set; }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        public EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; private set; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher
    {
        private bool started;

        public ManagementEventWatcher(ManagementScope scope, WqlEventQuery query)
        {
        }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            started = true;
        }

        public void Stop()
        {
            started = false;
        }

        /// <summary>
        /// Hands an event of the watched class to the watcher, on the caller's thread, as the WMI
        /// service would; a stopped watcher drops it.
        /// </summary>
        public void Deliver(ManagementBaseObject newEvent)
        {
            EventArrivedEventHandler handler = EventArrived;
            if (started && handler != null)
                handler(this, new EventArrivedEventArgs(newEvent));
        }
    }
}
