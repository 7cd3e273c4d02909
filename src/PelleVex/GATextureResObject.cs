/*
 * Wraps one downloadable texture. It sets up a downloader for its URL and version, and loads from
 * the downloaded asset bundle the texture whose name matches the resource. It then reports that
 * name to its finish callback. Func_Init, Func_ReInit and Func_PostProcess override base-class
 * hooks, and the last two both lead to Func_LoadTextureRes. Func_Unload releases the bundle and
 * treats finished and unfinished downloads differently.
 */
namespace PelleVex {
    using UnityEngine;
    using XLua;

    public class GATextureResObject : AbstractDownloadableResources {
        /// <summary>
        /// Full download path, which the managers build from GAEntry.getpath and the config path.
        /// </summary>
        private string _urlVar;
        private int _versionVar;
        /// <summary>
        /// Null until a load succeeds; the managers' lookups read it directly.
        /// </summary>
        public Texture _textureVar;

        public GATextureResObject(int id, string name, string path, int version) : base(id, name)
        {
            this.id = id;
            this.name = name;
            this._urlVar = path;
            this._versionVar = version;
            var c = _c__Hotfix0_ctor;
            if (c != null)
            {
                c.__Gen_Delegate_Imp158(this, id, name, path, version);
            }
        }

        protected override void Func_Init()
        {
            var c = __Hotfix0_Func_Init;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(this);
            }
            else
            {
                // Queued on pipe P0 at low priority, with the resource name as the download name.
                this._downloader = DownloadManager.instance.NewDownload(DownloadManager.Pipe.P0, this.name, this._urlVar, this._versionVar, ThreadPriority.Low, null);
            }
        }

        protected override void Func_ReInit()
        {
            var c = __Hotfix0_Func_ReInit;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this.Func_LoadTextureRes();
            }
        }

        protected override void Func_PostProcess()
        {
            var c = __Hotfix0_Func_PostProcess;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this.Func_LoadTextureRes();
            }
        }

        private void Func_LoadTextureRes()
        {
            var c = __Hotfix0_Func_LoadTextureRes;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(this);
            }
            else
            {
                // Loads only once. If the bundle has no asset by that name, or it is not a
                // Texture, the as cast leaves null and the next call retries.
                if (this._textureVar == null)
                {
                    this._textureVar = this._downloader.GetAssetBundle().LoadAsset(this.name) as Texture;
                }
                // Reports even if the texture stayed null, so the managers count this resource as
                // finished either way.
                if (this._finish != null)
                {
                    this._finish(this.name);
                }
            }
        }

        /// <summary>
        /// With val true, the resource is also cleared after a finished download, and an unfinished
        /// download's assets are destroyed.
        /// </summary>
        public void Func_Unload(bool val)
        {
            var c = __Hotfix0_Func_Unload;
            if (c != null)
            {
                c.__Gen_Delegate_Imp12(this, val);
            }
            else
            {
                if (this._downloader != null)
                {
                    if (this._downloader.IsDone())
                    {
                        // Exceptions from Unload are swallowed so the rest of the cleanup still
                        // runs.
                        try
                        {
                            this._downloader.Unload(val);
                        }
                        catch
                        {
                        }
                        if (val)
                        {
                            this.Clear();
                        }
                        // Runs after every unload of a finished download, whatever val is.
                        Resources.UnloadUnusedAssets();
                    }
                    else if (val)
                    {
                        this._downloader.DestroyAssets();
                    }
                }
            }
        }

        /// <summary>
        /// XLua hotfix bridges; a non-null bridge replaces the matching method's body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Func_Init;
        private static DelegateBridge __Hotfix0_Func_ReInit;
        private static DelegateBridge __Hotfix0_Func_PostProcess;
        private static DelegateBridge __Hotfix0_Func_LoadTextureRes;
        private static DelegateBridge __Hotfix0_Func_Unload;
    }
}
