/*
 * Wraps one downloadable audio clip. The constructor records its path and version and checks the
 * version cache, and Func_Init queues its download. When the base class calls Func_PostProcess or
 * Func_ReInit, the clip is taken from the downloaded asset bundle and the finish callback is told.
 * The playback methods pass the loaded clip to GAUnitySound, and Unload releases the bundle or,
 * while it is still downloading, destroys its assets.
 */
using UnityEngine;

namespace PelleVex
{
    public class GAResAudioClip : AbstractDownloadableResources
    {
        public AudioClip _audioClipVar;

        private string _urlVar;

        private int _versionVar;

        private bool _isCachedVar;

        private bool _isStaticVar;

        public bool IsStaticVar
        {
            get
            {
                return _isStaticVar;
            }
        }

        public GAResAudioClip(int id, string name, string path, int version)
            : base(id, name)
        {
            this.id = id;
            this.name = name;
            _urlVar = path;
            _versionVar = version;
            // The cache check uses the full path, GAEntry.getpath joined with the relative path,
            // together with the version.
            _isCachedVar = CachingMng.IsVersionCached(GAEntry.getpath + _urlVar, version);
        }

        protected override void Func_Init()
        {
            _downloader = DownloadManager.instance.NewDownload(DownloadManager.Pipe.P0, this.name, _urlVar, _versionVar);
        }

        protected override void Func_ReInit()
        {
            Func_LoadClip();
        }

        protected override void Func_PostProcess()
        {
            Func_LoadClip();
        }

        private void Func_LoadClip()
        {
            // Any exception in the load or in the callback is swallowed, so a failure before the
            // callback means the listener is never told.
            try
            {
                // This guard keeps a second post-process or re-init from loading again. The asset
                // is looked up by the numeric id as its name, and a failed cast leaves the field
                // null.
                if (_audioClipVar == null)
                {
                    _audioClipVar = _downloader.GetAssetBundle().LoadAsset(id.ToString()) as AudioClip;
                }
                if (_finish != null)
                {
                    _finish(name);
                }

            }
            catch
            {
            }


        }

        public void Unload(bool val)
        {
            // A finished download unloads its bundle with the flag passed through, and only a true
            // flag also clears this resource. An unfinished download is touched only when the flag
            // is true.
            if (_downloader != null)
            {
                if (_downloader.IsDone())
                {
                    try
                    {
                        _downloader.Unload(val);
                    }
                    catch
                    {
                    }

                    if (val)
                        Clear();

                    Resources.UnloadUnusedAssets();
                }
                else if (val)
                {
                    _downloader.DestroyAssets();
                }
            }
        }

        public void Func_PlayBKSoundStart(bool isloop = true)
        {
            GAUnitySound.Func_AudioPlayBkSound(_audioClipVar, isloop);
        }
        public void Func_StopBKSound() {
            GAUnitySound.Func_AudioStopBkSound();
        }
        public void Func_PlayBKSoundPause() {
            GAUnitySound.Func_AudioPauseBkSound();
        }

        public void Func_PlaySoundStart(bool isloop)
        {
            GAUnitySound.Func_AudioPlaySound(_audioClipVar, isloop);
        }
        public void Func_PlaySoundStop() {
            GAUnitySound.Func_AudioPlayStop(_audioClipVar);
        }
        public void Func_PlaySoundPause() {
            GAUnitySound.Func_AudioPlayPause(_audioClipVar);
        }
    }
}
