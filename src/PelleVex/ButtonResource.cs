using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// A row cell that makes the object found by uiName a button: its sprite (btnSpriteUiName,
    /// under the row) and text (btnTextUiName, under the button) are set, the click calls callBack
    /// and the button's ButtonEvent carries Parameter. A defaultButton takes plain clicks with no
    /// press effect; isHuXi makes the button breathe.
    /// </summary>
    public class ButtonResource : DefaultResource
    {
        public delegate void VoidDelegate(GameObject g);

        public bool defaultButton;

        public bool isHuXi;

        public string btnSpriteUiName;

        public string btnSpriteValue;

        public string btnTextUiName;

        public string btnTextValue;

        public VoidDelegate callBack;

        public object Parameter;

        protected override void ApplyTo(GameObject go, Transform row)
        {
            if (!string.IsNullOrEmpty(btnSpriteUiName))
            {
                Transform sprite = row.Find(btnSpriteUiName);
                if (sprite != null && sprite.GetComponent<UISprite>() != null)
                {
                    sprite.GetComponent<UISprite>().spriteName = btnSpriteValue;
                }
            }
            if (!string.IsNullOrEmpty(btnTextUiName))
            {
                Transform text = go.transform.Find(btnTextUiName);
                if (text != null && text.GetComponent<UILabel>() != null)
                {
                    text.GetComponent<UILabel>().text = btnTextValue;
                }
            }
            if (callBack == null)
            {
                return;
            }
            VoidDelegate click = callBack;
            if (defaultButton)
            {
                UIEventListener.Get(go).onClick = delegate (GameObject g) { click(g); };
                ButtonEvent plain = go.GetComponent<ButtonEvent>();
                if (plain == null)
                {
                    plain = go.AddComponent<ButtonEvent>();
                }
                plain.parameter = Parameter;
            }
            else
            {
                EffectButtonEvent effect = EffectButtonEvent.SetButtonCallBack(go, isHuXi, delegate (GameObject g) { click(g); });
                effect.parameter = Parameter;
            }
        }
    }
}
