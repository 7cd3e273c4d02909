/*
 * Wraps one downloadable audio resource. After download, Func_PostProcess takes an AudioClip named
 * after the resource out of the downloader's asset bundle, but only for non-stream resources, and
 * then releases the downloader with false. Unload later destroys the clip and releases the
 * downloader with true. Exceptions in both steps are caught and ignored.
 */
namespace PelleVex
{
    using System;
    using UnityEngine;

    public class ResSoundEffect : AbstractDownloadableResources
    {
        /// <summary>
        /// Defaults to a non-stream resource.
        /// </summary>
        public ResSoundEffect(int id, string name) : this(id, name, false)
        {
        }

        public ResSoundEffect(int id, string name, bool isStream) : base(id, name)
        {
            this._isStream = isStream;
        }

        public override void StartDownload()
        {
            base.StartDownload();
        }

        // 解析数据
        protected override void Func_Init()
        {

        }

        // 重新解析数据
        protected override void Func_ReInit()
        {

        }

        // 后处理
        protected override void Func_PostProcess()
        {
            try
            {
                if (!this._isStream)
                {
                    // Stream resources never set _audioClip, so for them the play and stop methods
                    // return at their null check.
                    this._audioClip = this._downloader.GetAssetBundle().LoadAsset(base.m_name) as AudioClip;
                    this._downloader.Unload(false);
                }
            }
            catch (Exception)
            {
            }
        }

        // 播放
        public void PlaySound(bool loop)
        {
            if (this._audioClip == null)
            {
                return;
            }
            this._audioClip.name = base.name;
        }

        // 停止播放
        public void StopSound()
        {
            if (this._audioClip == null)
            {
                return;
            }
            this._audioClip.name = base.name;
        }

        // 卸载
        public void Unload()
        {
            try
            {
                if (this._downloader == null)
                {
                    return;
                }
                // Passing true lets Unity destroy an asset that came from a bundle, which
                // DestroyImmediate otherwise refuses.
                UnityEngine.Object.DestroyImmediate(this._audioClip, true);
                this._downloader.Unload(true);
            }
            catch (Exception)
            {
            }
        }

        private AudioClip _audioClip;

        private bool _isStream;
    }
}
