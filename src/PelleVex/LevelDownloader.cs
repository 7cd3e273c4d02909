/*
 * Downloader for scenes that loads the scene named by _sName in additive mode, which keeps the
 * scenes already loaded. The async variant returns the AsyncOperation so the caller can poll its
 * progress or completion.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

namespace PelleVex
{
    [Hotfix]
    public class LevelDownloader : AbstractDownloader
    {
        public LevelDownloader(DownloadManager.Pipe pipe, string sName, string sUrl, int version, ThreadPriority priority, Action<string> UserPostProcess) :
            base(pipe, sName, sUrl, version, priority, UserPostProcess)
        {
        }

        protected override void PostProcess()
        {
            base.PostProcess();
        }

        public void LoadAdditive()
        {
            SceneManager.LoadScene(_sName, LoadSceneMode.Additive);
        }

        public AsyncOperation LoadAdditiveAsync()
        {
            return SceneManager.LoadSceneAsync(_sName, LoadSceneMode.Additive);
        }


    }
}
