/*
 * Holds the data of one alert event: an integer type and grade, plus four strings for title, text,
 * icon id and a parameter. The constructor fills them in, and matching properties read or change
 * them without checks.
 */
using UnityEngine;
using XLua;

namespace PelleVex
{
    /// <summary>
    /// The XLua Hotfix attribute lets Lua scripts replace this class's methods at run time.
    /// </summary>
    [Hotfix]
    public class GAAlertEventInfo
    {
        private int _idtype;
        private int _igrade;
        private string _stitle;
        private string _stext;
        private string _icon_id;
        private string _sparam;

        public GAAlertEventInfo(int itype, int grade, string title, string text, string iconid, string param)
        {
            _stitle = string.Empty;
            _stext = string.Empty;
            _icon_id = string.Empty;
            _sparam = string.Empty;
            _idtype = itype;
            _igrade = grade;
            // These assignments overwrite the empty defaults set above, so a null argument leaves
            // its field null.
            _stitle = title;
            _stext = text;
            _icon_id = iconid;
            _sparam = param;
        }

        public int IdtypeVar
        {
            get { return _idtype; }
            set { _idtype = value; }
        }

        public int IgradeVar
        {
            get { return _igrade; }
            set { _igrade = value; }
        }

        public string StitleVar
        {
            get { return _stitle; }
            set { _stitle = value; }
        }

        public string StextVar
        {
            get { return _stext; }
            set { _stext = value; }
        }

        public string Icon_idVar
        {
            get { return _icon_id; }
            set { _icon_id = value; }
        }

        public string SparamVar
        {
            get { return _sparam; }
            set { _sparam = value; }
        }
    }
}
