/*
 * Adds typed accessors to AbstractDownloader for results held in its _downloader field: Ogg Vorbis
 * audio, animations from its assetBundle, text, and image data. The constructor passes false for
 * the two trailing base flags, which this class does not expose.
 */
using System;
using PelleVex;
using UnityEngine;

namespace PelleVex
{
    public class Downloader : AbstractDownloader
    {
        public Downloader(DownloadManager.Pipe pipe, string sName, string sUrl, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
            : base(pipe, sName, sUrl, nVersion, priority, UserPostProcess,false,false) { }

        public AudioClip audioStream
        {
            // Differs from audioClip only in passing true as the second flag; each read calls
            // GetAudioClip again.
            get { return _downloader.GetAudioClip(false, true, AudioType.OGGVORBIS); }
        }

        public AudioClip audioClip
        {
            get { return _downloader.GetAudioClip(false, false, AudioType.OGGVORBIS); }
        }

        public Animation GetAnimation(string name)
        {
            return _downloader.assetBundle.LoadAsset(name, typeof(Animation)) as Animation;
        }

        public string text
        {
            get { return _downloader.text; }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            _downloader.LoadImageIntoTexture(texture);
        }
    }
}
