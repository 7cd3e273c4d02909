using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// A row cell handed to the view's own code: rowEvent is called with the object found by
    /// uiName and the parameter (a countdown, ...).
    /// </summary>
    public class EventResource : DefaultResource
    {
        public delegate void RowEventDelegate(GameObject g, object obj);

        public RowEventDelegate rowEvent;

        public object parameter;

        protected override void ApplyTo(GameObject go, Transform row)
        {
            if (rowEvent != null)
            {
                rowEvent(go, parameter);
            }
        }
    }
}
