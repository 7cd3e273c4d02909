using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// One cell of a row that UITableData binds: the child found by uiName (a path under the row)
    /// is shown or hidden by active, and each kind of resource puts its value on that child.
    /// </summary>
    public class DefaultResource
    {
        public string uiName = string.Empty;

        public bool active;

        public string val = string.Empty;

        /// <summary>
        /// Puts this cell on the row; a cell whose child is missing is skipped.
        /// </summary>
        public void Apply(Transform row)
        {
            Transform child = row.Find(uiName);
            if (child == null)
            {
                return;
            }
            child.gameObject.SetActive(active);
            ApplyTo(child.gameObject, row);
        }

        protected virtual void ApplyTo(GameObject go, Transform row)
        {
        }
    }
}
