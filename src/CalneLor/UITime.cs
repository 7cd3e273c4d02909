using System;
using UnityEngine;

namespace CalneLor
{
    /// <summary>A label that shows the clock ("HH:mm") of this device.</summary>
    public class UITime : MonoBehaviour
    {
        public void UpdateTime()
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null)
            {
                label.text = DateTime.Now.ToString("HH:mm");
            }
        }

        private void OnEnable()
        {
            UpdateTime();
        }
    }
}
