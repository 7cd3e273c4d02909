/*
 * Provides one shared manager that loads the textures listed in the shareiconlist config and
 * returns them by name. Call order matters. Func_Init builds a GATextureResObject per config row,
 * keyed by the third field, and records the row count. Func_StartLoading then starts every
 * download and routes completions to Func_TextureResLoadFinish, which calls the stored callback
 * with true once every row has reported. Func_Init also returns at most one GAUpdateAsset. Unlike
 * the other managers, each lookup logs the requested name.
 */
namespace PelleVex {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class GAShareIconResManager {
        /// <summary>
        /// Stored callback, overwritten by Func_StartLoading, so handlers added through finishVar
        /// before that call are dropped.
        /// </summary>
        private Action<bool> _finishCallbackVar;
        private static GAShareIconResManager _instanceVar;
        /// <summary>
        /// Resources keyed by their config name.
        /// </summary>
        public Dictionary<string, GATextureResObject> _textureDicVar = new Dictionary<string, GATextureResObject>();
        /// <summary>
        /// Completion reports received since the last Func_StartLoading.
        /// </summary>
        private int _iCurrtindex;
        /// <summary>
        /// Expected number of reports, equal to the rows read by Func_Init.
        /// </summary>
        private int _staticCount;

        /// <summary>
        /// Compare-exchange loops make concurrent add and remove calls safe against lost updates to
        /// the callback field.
        /// </summary>
        public event Action<bool> finishVar
        {
            add
            {
                Action<bool> a, b;
                var c = __Hotfix0_add_finishVar;
                if (c != null) {
                    c.__Gen_Delegate_Imp17(this, value);
                }
                else
                {
                    a = _finishCallbackVar;
                    do
                    {
                        b = a;
                        a = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref _finishCallbackVar, (Action<bool>) Delegate.Combine(b, value), a);
                    }
                    while (a != b);
                }
            }
            remove
            {
                Action<bool> a, b;
                var c = __Hotfix0_remove_finishVar;
                if (c != null)
                {
                    c.__Gen_Delegate_Imp17(this, value);
                }
                else
                {
                    a = _finishCallbackVar;
                    do
                    {
                        b = a;
                        a = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref _finishCallbackVar, (Action<bool>) Delegate.Remove(b, value), a);
                    }
                    while (a != b);
                }
            }
        }

        public GAShareIconResManager()
        {
            var c = _c__Hotfix0_ctor;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// The first read creates the instance; later reads return it.
        /// </summary>
        public static GAShareIconResManager InstanceVar      {
            get {
                var c = __Hotfix0_get_InstanceVar;
                if (c != null)
                {
                    return c.__Gen_Delegate_Imp184();
                }
                if (_instanceVar == null)
                {
                    _instanceVar = new GAShareIconResManager();
                }
                return _instanceVar;
            }
        }

        /// <summary>
        /// Func_Init must have run. With no rows, no download starts and callBack is never called.
        /// </summary>
        public void Func_StartLoading(Action<bool> callBack)
        {
            var c = __Hotfix0_Func_StartLoading;
            if (c != null)
            {
                c.__Gen_Delegate_Imp17(this, callBack);
            }
            else
            {
                this._finishCallbackVar = callBack;
                this._iCurrtindex = 0;
                // DownloadManager.instance.block is true only while the loop queues downloads.
                DownloadManager.instance.block = true;
                using (Dictionary<string, GATextureResObject>.ValueCollection.Enumerator enumerator = this._textureDicVar.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        // All resources share one completion handler and therefore one counter.
                        enumerator.Current.StartDownload(new Action<string>(this.Func_TextureResLoadFinish));
                    }
                }
                DownloadManager.instance.block = false;
            }
        }

        private void Func_TextureResLoadFinish(string name)
        {
            var c = __Hotfix0_Func_TextureResLoadFinish;
            if (c != null)
            {
                c.__Gen_Delegate_Imp17(this, name);
            }
            else
            {
                // With 2 rows, the first report raises the count to 1 and the second to 2, which
                // fires the callback with true.
                this._iCurrtindex++;
                if ((this._iCurrtindex == this._staticCount) && (this._finishCallbackVar != null))
                {
                    this._finishCallbackVar(true);
                }
            }
        }

        /// <summary>
        /// Each row needs id, path, name, version and a fifth number, comma-separated; the trimmed
        /// path is appended to GAEntry.getpath.
        /// </summary>
        public List<GAUpdateAsset> Func_Init()
        {
            var c = __Hotfix0_Func_Init;
            if (c != null)
            {
                return c.__Gen_Delegate_Imp105(this);
            }
            // Starting empty lets Init be called again without duplicate-key errors.
            this._textureDicVar.Clear();
            this._staticCount = 0;
            List<GAUpdateAsset> list = new List<GAUpdateAsset>();
            List<string> list2 = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.shareiconlist);
            using (List<string>.Enumerator enumerator = list2.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Too few fields throw IndexOutOfRangeException, and bad numbers throw
                    // FormatException from Convert.ToInt32. The name is kept untrimmed.
                    string[] strArray = enumerator.Current.Split(new char[] { ',' });
                    int num = Convert.ToInt32(strArray[0]);
                    string item = strArray[2];
                    this._staticCount++;
                    string str2 = strArray[1].Trim();
                    int num2 = Convert.ToInt32(strArray[3]);
                    int num3 = Convert.ToInt32(strArray[4]);
                    GATextureResObject obj2 = new GATextureResObject(num, item, GAEntry.getpath + str2, num2);
                    // A repeated name throws ArgumentException, and the rows before it stay
                    // stored.
                    this._textureDicVar.Add(item.ToString(), obj2);
                    // The list.Count check lets only the first row needing an update through.
                    if (CachingMng.nUpdateVersion(GAEntry.getpath + str2, num2) && (list.Count == 0))
                    {
                        list.Add(new GAUpdateAsset(0, GAEntry.getpath + str2, num2, item, num3));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Logs every lookup, then returns null unless the name exists and its texture has loaded.
        /// </summary>
        public Texture Func_GetCurTextureByName(string name)
        {
            var c = __Hotfix0_Func_GetCurTextureByName;
            if (c != null)
            {
                return c.__Gen_Delegate_Imp182(this, name);
            }
            Debug.Log("texture :" + name);
            Texture texture = null;
            if (((this._textureDicVar != null) && (this._textureDicVar.Count > 0)) && this._textureDicVar.ContainsKey(name))
            {
                texture = this._textureDicVar[name]._textureVar;
            }
            return texture;
        }

        /// <summary>
        /// XLua hotfix bridges; when set, each one replaces the matching member's body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_add_finishVar;
        private static DelegateBridge __Hotfix0_remove_finishVar;
        private static DelegateBridge __Hotfix0_get_InstanceVar;
        private static DelegateBridge __Hotfix0_Func_StartLoading;
        private static DelegateBridge __Hotfix0_Func_TextureResLoadFinish;
        private static DelegateBridge __Hotfix0_Func_Init;
        private static DelegateBridge __Hotfix0_Func_GetCurTextureByName;
    }
}
