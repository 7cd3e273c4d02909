using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// The 3D models of a table game (hands, tiles, shown groups), downloaded as a bundle a model
    /// id. The config lists them as "id,name,url,version,size". Func_GetMahjong gives the named
    /// part of the loaded models; a game may set its own parts through MahjongsVar.
    /// </summary>
    public class GAModelManager
    {
        private static GAModelManager _instance;

        public static GAModelManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAModelManager();
                }
                return _instance;
            }
        }

        private class ModelEntry
        {
            public int id;
            public string name;
            public string url;
            public int version;
            public GameObject model;
        }

        private readonly Dictionary<int, ModelEntry> _entries = new Dictionary<int, ModelEntry>();

        /// <summary>Parts set by the game from its scene; they win over the downloaded ones.</summary>
        public Dictionary<string, GameObject> MahjongsVar { get; set; }

        /// <summary>Takes the model list of a game and returns the models that need a download.</summary>
        public List<GAUpdateAsset> Func_Init(List<string> items)
        {
            List<GAUpdateAsset> updates = new List<GAUpdateAsset>();
            if (items == null)
            {
                return updates;
            }
            foreach (string item in items)
            {
                string[] f = item.Split(',');
                if (f.Length < 5)
                {
                    continue;
                }
                ModelEntry e = new ModelEntry();
                e.id = Convert.ToInt32(f[0]);
                e.name = f[1];
                e.url = f[2];
                e.version = Convert.ToInt32(f[3]);
                // a model loaded before keeps its entry's model: the download pool hands out its downloader again,
                // which does not call back a second time
                ModelEntry old;
                if (_entries.TryGetValue(e.id, out old) && old.url == e.url && old.version == e.version)
                {
                    e.model = old.model;
                }
                _entries[e.id] = e;
                if (CachingMng.nUpdateVersion(GAEntry.getpath + e.url, e.version))
                {
                    updates.Add(new GAUpdateAsset(0, e.url, e.version, e.name, Convert.ToInt32(f[4])));
                }
            }
            return updates;
        }

        /// <summary>Loads a model (once) and hands it to callBack.</summary>
        public void Func_GetModelByID(int id, Action<GameObject> callBack)
        {
            ModelEntry e;
            if (!_entries.TryGetValue(id, out e))
            {
                e = new ModelEntry();
                e.id = id;
                e.name = "model" + id;
                e.url = "models/model" + id;
                e.version = -1;
                _entries[id] = e;
            }
            if (e.model != null)
            {
                if (callBack != null)
                {
                    callBack(e.model);
                }
                return;
            }
            GameObjectDownloader downloader = null;
            downloader = DownloadManager.instance.NewGameObjectDownload(DownloadManager.Pipe.P0, e.name, e.url, e.version, ThreadPriority.Normal, delegate (string name)
            {
                e.model = downloader.Get(false);
                e.model.name = e.name;
                if (callBack != null)
                {
                    callBack(e.model);
                }
            });
        }

        /// <summary>A part of the models by name ("peng", "gang", "kou1", ...).</summary>
        public GameObject Func_GetMahjong(string name)
        {
            GameObject go;
            if (MahjongsVar != null && MahjongsVar.TryGetValue(name, out go) && go != null)
            {
                return go;
            }
            foreach (ModelEntry e in _entries.Values)
            {
                if (e.model != null)
                {
                    Transform t = e.model.transform.Find(name);
                    if (t != null)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }
    }
}
