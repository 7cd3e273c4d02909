using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// A row cell that sets the text of the UILabel found by uiName.
    /// </summary>
    public class LabelResource : DefaultResource
    {
        protected override void ApplyTo(GameObject go, Transform row)
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = val;
            }
        }
    }
}
