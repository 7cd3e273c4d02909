/*
 * Holds one award as a kind number, a count, a display flag and an optional callback, all set
 * through either constructor and read or changed through the properties.
 */
using System;
using PelleVex;

namespace PelleVex
{
    public class GAAward
    {
        private int _awardType;
        private int _count;

        private bool isShowCorlor;
        public Action getAwardCallBack;

        public int AwardTypeVar
        {
            get { return _awardType; }
            set { _awardType = value; }
        }

        public int CountVar
        {
            get { return _count; }
            set { _count = value; }
        }

        public bool IsShowCorlorVar
        {
            get { return isShowCorlor; }
            set { isShowCorlor = value; }
        }

        public GAAward(int count, AwardKinds type, Action call, bool isnoColor = false)
        {
            _count = count;
            // The AwardKinds value is kept as its int, so AwardTypeVar reads and writes a plain
            // number.
            _awardType = (int)type;
            getAwardCallBack = call;
            isShowCorlor = isnoColor;
        }

        /// <summary>
        /// getAwardCallBack stays null with this constructor.
        /// </summary>
        public GAAward(int count, AwardKinds type, bool isnoColor = false)
        {
            _count = count;
            _awardType = (int)type;
            isShowCorlor = isnoColor;
        }
    }
}
