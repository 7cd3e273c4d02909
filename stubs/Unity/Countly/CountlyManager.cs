// Stand-in for the Countly analytics plug-in (CountlyManager): no analytics server is reached;
// emitted events are kept in memory, and a connection finishes as soon as it is made.
using System;
using System.Collections.Generic;

public class CountlyManager
{
    public class Event
    {
        public string Key;
        public int Count;
        public Dictionary<string, string> Segmentation;
    }

    private static readonly CountlyManager _instance = new CountlyManager();

    private readonly List<Event> _events = new List<Event>();
    private Action _onProcessingConnectionFinish;

    public static CountlyManager Instance
    {
        get { return _instance; }
    }

    /// <summary>Events emitted so far, oldest first.</summary>
    public List<Event> Events
    {
        get { return _events; }
    }

    /// <summary>True while a send is in progress; sends finish at once here.</summary>
    public bool isProcessingConnection
    {
        get { return false; }
    }

    /// <summary>Runs when the current send has finished; with none in progress it runs at once.</summary>
    public Action onProcessingConnectionFinish
    {
        get { return _onProcessingConnectionFinish; }
        set
        {
            _onProcessingConnectionFinish = value;
            if (value != null && !isProcessingConnection)
            {
                _onProcessingConnectionFinish = null;
                value();
            }
        }
    }

    public static void Emit(string key, int count, Dictionary<string, string> segmentation)
    {
        _instance._events.Add(new Event { Key = key, Count = count, Segmentation = segmentation });
    }
}
