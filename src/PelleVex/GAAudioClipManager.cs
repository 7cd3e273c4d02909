/*
 * Keeps two registries of GAResAudioClip keyed by uint: the full set parsed from the music config
 * and a current set parsed for one key. Init or InitCur must run first. They build the clips and
 * return the assets that CachingMng reports as needing an update. StartLoading or StartLoadingCur
 * then starts every clip's download and counts completions to fire one callback. Play, stop and
 * pause look an id up in the full set first and then in the current set. The remaining methods
 * pass straight through to GAUnitySound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XLua;

namespace PelleVex
{
    [Hotfix]
    public class GAAudioClipManager
    {
        public enum BackgroundSound : uint
        {
            None = 200,
            Move = 201,
            Scale = 202,
            Rotate = 203
        }

        public enum Funny : uint
        {
            None = 0,
            Move = 1,
            Scale = 2,
            Rotate = 3
        }

        public enum SceneSound : uint
        {
            None = 300,
            Move = 301,
            Scale = 302,
            Rotate = 303
        }

        public enum SystemSound : uint
        {
            None = 250,
            Move = 251,
            Scale = 252,
            Rotate = 253
        }

        public enum UiClick : uint
        {
            None = 150,
            Move = 151,
            Scale = 152,
            Rotate = 153
        }

        /// <summary>
        /// Keyed by the config id as uint. A duplicate id makes Add throw during Init.
        /// </summary>
        public Dictionary<uint, GAResAudioClip> _allsoundtag = new Dictionary<uint, GAResAudioClip>();

        public event Action<bool> finish;

        public event Action<bool> curFinish;

        private static GAAudioClipManager _instance;

        public static GAAudioClipManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GAAudioClipManager();
                return _instance;
            }
        }

        public GAAudioClipManager()
        {
        }

        /// <summary>
        /// The counter resets before downloads start, so completions reported during StartDownload
        /// still count. DownloadManager.instance.block is true only while the loop queues
        /// downloads.
        /// </summary>
        public void StartLoading(Action<bool> callBack)
        {
            finish = callBack;
            _iCurrtindex = 0;
            DownloadManager.instance.block = true;
            foreach (var ResAssetbundle in _allsoundtag.Values)
                ResAssetbundle.StartDownload(AudioLoadFinish);
            DownloadManager.instance.block = false;
        }

        /// <summary>
        /// The callback fires when completions equal the line count from Init; with 5 lines it
        /// fires after the fifth. With no lines it never fires.
        /// </summary>
        private void AudioLoadFinish(string name)
        {
            _iCurrtindex += 1;
            if (_iCurrtindex == _staticCount)
            {
                if (finish != null)
                    finish(true);
            }
        }

        /// <summary>
        /// Unloads only the first entry the dictionary enumerates, not every clip.
        /// </summary>
        public void UnloadLobby(bool val)
        {
            if (_allsoundtag.Count > 0)
            {
                var keyValuePair = _allsoundtag.ElementAt(0);
                keyValuePair.Value.Unload(val);
            }
        }

        /// <summary>
        /// Each config line is split on commas into id, trimmed path, version and size. Convert
        /// throws on a malformed field.
        /// </summary>
        public List<GAUpdateAsset> Init()
        {
            _allsoundtag.Clear();
            _staticCount = 0;
            var result = new List<GAUpdateAsset>();
            var resList = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.music);
            foreach (var t in resList)
            {
                var strings = t.Split(',');
                var id = Convert.ToInt32(strings[0]);
                _staticCount += 1;
                var path = strings[1].Trim();
                var version = Convert.ToInt32(strings[2]);
                var size = Convert.ToInt32(strings[3]);
                var resaudioClip = new GAResAudioClip(id, id.ToString(), GAEntry.getpath + path, version);
                _allsoundtag.Add(Convert.ToUInt32(id.ToString()), resaudioClip);
                // Because of result.Count == 0, at most one outdated asset is returned: three
                // outdated lines still give a list of one.
                if (CachingMng.nUpdateVersion(GAEntry.getpath + path, version) && result.Count == 0)
                {
                    result.Add(new GAUpdateAsset(0, GAEntry.getpath + path, version, id.ToString(), size));
                }
            }
            return result;
        }

        private int _iCurrtindex;
        private int _staticCount;

        public Dictionary<uint, GAResAudioClip> _curSoundDict = new Dictionary<uint, GAResAudioClip>();

        /// <summary>
        /// Here the fifth field, not the id, is the dictionary key. A repeated fifth field makes
        /// Add throw.
        /// </summary>
        public List<GAUpdateAsset> InitCur(uint key)
        {
            _curSoundDict.Clear();
            _curSoundCount = 0;
            var result = new List<GAUpdateAsset>();
            var downloadPath = new List<string>();
            var resList = GAConfigManager.instance.ParseCur(key);
            foreach (var t in resList)
            {
                var strings = t.Split(',');
                var id = Convert.ToInt32(strings[0]);
                _curSoundCount += 1;
                var path = strings[1].Trim();
                var version = Convert.ToInt32(strings[2]);
                var size = Convert.ToInt32(strings[3]);
                var before = Convert.ToUInt32(strings[4]);
                var resaudioClip = new GAResAudioClip(id, id.ToString(), GAEntry.getpath + path, version);
                _curSoundDict.Add(before, resaudioClip);
                // Outdated assets are de-duplicated by full path, so two lines sharing a file give
                // one update entry. _curSoundCount still counts both lines.
                if (CachingMng.nUpdateVersion(GAEntry.getpath + path, version) &&
                    !downloadPath.Contains(GAEntry.getpath + path))
                {
                    result.Add(new GAUpdateAsset(0, GAEntry.getpath + path, version, id.ToString(), size));
                    downloadPath.Add(GAEntry.getpath + path);
                }
            }
            return result;
        }

        /// <summary>
        /// Works like StartLoading, but counts against _curSoundCount and reports through
        /// curFinish.
        /// </summary>
        public void StartLoadingCur(Action<bool> callBack)
        {
            curFinish = callBack;
            _curSoundIndex = 0;
            DownloadManager.instance.block = true;
            foreach (var ResAssetbundle in _curSoundDict.Values)
                ResAssetbundle.StartDownload(AudioLoadCurFinish);
            DownloadManager.instance.block = false;
        }

        /// <summary>
        /// The callback fires once completions reach the number of lines parsed by InitCur.
        /// </summary>
        private void AudioLoadCurFinish(string name)
        {
            _curSoundIndex += 1;
            if (_curSoundIndex == _curSoundCount)
            {
                if (curFinish != null)
                    curFinish(true);
            }
        }

        /// <summary>
        /// Like UnloadLobby, this unloads only the first enumerated clip of the current set.
        /// </summary>
        public void UnloadCur(bool val)
        {
            if (_curSoundDict.Count > 0)
            {
                var keyValuePair = _curSoundDict.ElementAt(0);
                keyValuePair.Value.Unload(val);
            }
        }

        private int _curSoundIndex;
        private int _curSoundCount;

        public void PlaySoundStart(uint id, bool isloop = false)
        {
            var clip = GetReaAudioClip(id);
            if (clip != null)
            {
                clip.Func_PlaySoundStart(isloop);
            }
        }

        public void PlayBKSoundStart(uint id, bool isloop = true)
        {
            var clip = GetReaAudioClip(id);
            if (clip != null)
                clip.Func_PlayBKSoundStart(true);
        }

        public void StopSound(uint id)
        {
            var clip = GetReaAudioClip(id);
            if (clip != null)
                clip.Func_PlaySoundStop();
        }

        public void PauseSound(uint id)
        {
            var clip = GetReaAudioClip(id);
            if (clip != null)
                clip.Func_PlaySoundPause();
        }

        public void StopBKSound()
        {
            GAUnitySound.Func_AudioStopBkSound();
        }

        public UnityEngine.AudioSource GetBKAudioSource()
        {
            return GAUnitySound.Func_GetBKAudioSource();
        }

        public bool BkSoundIsPlay()
        {
            return GAUnitySound.Func_BkSoundIsPlay();
        }

        public bool BkSoundIsPlay(string id)
        {
            return GAUnitySound.Func_BkSoundIsPlayByid(id);
        }

        public void AudioPlaytLoadPageSound()
        {
            GAUnitySound.Func_AudioPlaytLoadPageSound(false);
        }

        public void AudioPauseBkSound()
        {
            GAUnitySound.Func_AudioPauseBkSound();
        }

        public void SetSoundVal(float speed)
        {
            GAUnitySound.Func_SetSoundVal(speed);
        }

        public void SetBKSoundVal(float speed)
        {
            GAUnitySound.Func_SetBKSoundVal(speed);
        }

        public void SetVibrateVal(bool vibrate)
        {
            GAUnitySound.isVibrateVar = vibrate;
        }

        public void Vibrate()
        {
            GAUnitySound.Func_Vibrate();
        }

        public float GetEfVolume
        {
            get { return GAUnitySound.instanceVar.EfVolumeVar; }
        }

        public float GetBkVolume
        {
            get { return GAUnitySound.instanceVar.BkVolumeVar; }
        }

        /// <summary>
        /// When an id exists in both sets, the full set's clip wins.
        /// </summary>
        private UnityEngine.AudioClip GetAudioClilip(uint id)
        {
            if (!_allsoundtag.ContainsKey(id))
            {
                if (_curSoundDict.ContainsKey(id))
                {
                    return _curSoundDict[id]._audioClipVar;
                }
                return null;
            }
            return _allsoundtag[id]._audioClipVar;
        }

        /// <summary>
        /// Returns null when neither set has the id, and every play, stop and pause method then
        /// does nothing.
        /// </summary>
        private GAResAudioClip GetReaAudioClip(uint id)
        {
            if (!_allsoundtag.ContainsKey(id))
            {
                if (_curSoundDict.ContainsKey(id))
                {
                    return _curSoundDict[id];
                }
                return null;
            }

            return _allsoundtag[id];
        }

        /// <summary>
        /// Returns the clip length in seconds. It gives 0 when the id is unknown, the clip is not
        /// loaded yet, or an exception occurs.
        /// </summary>
        public float GetAudioTimes(uint id)
        {
            var durationLengh = 0f;
            try
            {
                if (GetReaAudioClip(id) != null)
                {
                    if (GetReaAudioClip(id)._audioClipVar != null)
                    {
                        durationLengh = GetReaAudioClip(id)._audioClipVar.length;
                    }
                }
            }
            catch
            {
            }
            return durationLengh;
        }
    }
}
