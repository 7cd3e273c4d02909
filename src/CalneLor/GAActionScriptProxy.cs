/*
 * Turns comma-separated animation timing records from the config into GAActionScript entries and
 * groups them by animation clip name. Each GAActionScript converts frame indexes into seconds by
 * splitting the named clip's length evenly over a total frame count from its record. Func_InitData
 * chooses a config key from the type of GlobalVar.GAME_ID, parses every record against the given
 * Animation, and appends each entry to the list kept under its clip name. TypeAnis exposes that
 * grouping, so the Animation passed in must hold every clip the records name.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PelleVex;
using RenvoVio.BaseCom;

namespace CalneLor
{
    public class GAActionScript
    {
        /// <summary>
        /// Times below are seconds within the clip, derived from frame indexes in the constructor.
        /// </summary>
        private string _name = string.Empty;
        private float _start;
        private float _during;
        private string _id = string.Empty;
        private float _end;
        private float _down;
        public GAActionScript(string msg, UnityEngine.Animation ani)
        {
            // Record fields: id, clip name, start frame, end frame, down frame, total frames;
            // Convert.ToInt32 throws FormatException on non-numeric fields.
            string[] dd = msg.Split(',');
            this._id = dd[0];
            this._name = dd[1];
            int end = Convert.ToInt32(dd[3]);
            int start = Convert.ToInt32(dd[2]);
            // Length in seconds of the named clip, so the clip must be present on this Animation.
            float framecount = ani[this._name].length;
            int down = Convert.ToInt32(dd[4]);
            int totalFrames = Convert.ToInt32(dd[5]);
            // Seconds per frame, e.g. a 2.0 s clip over 40 frames gives 0.05; a total of 0 gives
            // an infinite or NaN float here rather than an exception.
            float framedur = framecount / totalFrames;
            // With 0.05 s per frame, start 10, end 30 and down 20 give Start 0.5, End 1.5, Down
            // 1.0 and During 1.0.
            this._start = framedur * start;
            this._end = framedur * end;
            this._down = framedur * down;
            this._during = (end - start) * framedur;
        }

        public string Name
        {
            get { return _name; }
        }

        public string ID
        {
            get { return _id; }
        }

        public float Start
        {
            get { return _start; }
        }

        public float End
        {
            get { return _end; }
        }

        public float Down
        {
            get { return _down; }
        }

        public float During
        {
            get { return _during; }
        }

        /// <summary>
        /// Seconds from Start to Down; the 0.5, 1.0 example gives 0.5.
        /// </summary>
        public float DownLength
        {
            get { return Down - Start; }
        }
    }

    public class GAActionScriptProxy : Proxy
    {
        public new const string NAME = "ActionScriptProxy";
        public GAActionScriptProxy()
            : base(NAME)
        {
            _typeAnis = new Dictionary<string, List<GAActionScript>>();
        }

        /// <summary>
        /// Clip name to its entries, kept in config order; one clip can carry several entries.
        /// </summary>
        private Dictionary<string, List<GAActionScript>> _typeAnis;      

        public void Func_InitData(UnityEngine.Animation animation,string gameid) 
        {
            List<string> dd = new List<string>(); 
            // Game types not listed leave dd empty, so nothing is added.
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.GID_104:            //二人麻将
                case GameId_Type.GID_101:
                case GameId_Type.YSMJ:
                case GameId_Type.MCMJ:
                case GameId_Type.TDHMJ:
                    dd = GAConfigManager.instance.ParseCur(101000016u); break;
                case GameId_Type.GID_111:            //安化麻将
                case GameId_Type.GID_115:
                    dd = GAConfigManager.instance.ParseCur(111000016u);break;
                case GameId_Type.GID_112:            //新晃麻将
                case GameId_Type.GID_113:
                    dd = GAConfigManager.instance.ParseCur(112000016u);break;
                case GameId_Type.GID_113large:            //蠡市麻将
                    dd = GAConfigManager.instance.ParseCur(114000016u); break;
            }
            // Entries are appended and never cleared, so a second call adds every record again.
            foreach (string ff in dd)
            {
                GAActionScript da = new GAActionScript(ff, animation);
                if (this._typeAnis.ContainsKey(da.Name))
                {
                    this._typeAnis[da.Name].Add(da);
                }
                else
                {
                    // First entry for a clip creates its list.
                    this._typeAnis.Add(da.Name, new List<GAActionScript>());
                    this._typeAnis[da.Name].Add(da);
                }
            }
        }

     

        public Dictionary<string, List<GAActionScript>> TypeAnis
        {
            get { return _typeAnis; }
        }
    }
}
