using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// The game's two fonts: the text font (fontVar) given to every label without one, and the
    /// bitmap title font (titleFontVar) for labels named "..._TF" or tagged "Font".
    /// </summary>
    public class GAGameFont
    {
        private static GAGameFont _instance;

        public Font fontVar;

        public UIFont titleFontVar;

        public static GAGameFont InstanceVar
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAGameFont();
                }
                return _instance;
            }
        }

        public void Func_Load()
        {
            if (fontVar == null)
            {
                fontVar = Resources.Load<Font>("font/Res_fon_t");
            }
            if (titleFontVar == null)
            {
                GameObject title = Resources.Load<GameObject>("font/Res_titlefon_t");
                titleFontVar = title == null ? null : title.GetComponent<UIFont>();
            }
        }
    }
}
