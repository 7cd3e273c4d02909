using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Shows a text the player may select and copy (an invite link, ...): value is put on the
    /// UIInput or UILabel of its object.
    /// </summary>
    public class UITextSelect : MonoBehaviour
    {
        private string valueVar = string.Empty;

        public string value
        {
            get
            {
                return valueVar;
            }
            set
            {
                valueVar = value ?? string.Empty;
                UIInput input = GetComponent<UIInput>();
                if (input != null)
                {
                    input.value = valueVar;
                    return;
                }
                UILabel label = GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = valueVar;
                }
            }
        }
    }
}
