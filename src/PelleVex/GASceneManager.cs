/*
 * Builds and holds one shared list of scene resources from configuration entries for a key, and
 * reports which scenes need an update download. Func_Init parses comma-separated entries,
 * rebuilding the list only when the key differs from the last one. Func_LoadCurrentScene then
 * starts the download of the first listed scene. Func_UnLoadScenes unloads every listed scene and
 * resets the key, while Func_Clear only forgets the list and key.
 */
using System;
using System.Collections.Generic;
using XLua;
using UnityEngine.SceneManagement;
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    [Serializable]
    [Hotfix]
    public class GASceneManager
    {
        public GASceneManager()
        {
            _scenesVar = new List<GASceneResource>();
        }

        private static GASceneManager _instanceVar;
        /// <summary>
        /// Created on first access and shared by every caller afterwards.
        /// </summary>
        public static GASceneManager InstanceVar
        {
            get
            {
                if (_instanceVar == null) {
                    _instanceVar = new GASceneManager();
                }
                return _instanceVar;
            }
        }

        List<GASceneResource> _scenesVar = null;

        /// <summary>
        /// Starts at 0 and both clearing methods reset it to 0, so a Func_Init call with key 0
        /// takes the same-key path and leaves the scene list as it is.
        /// </summary>
        private uint _Key = 0;
        /// <summary>
        /// 获取场景更新内容
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public List<GAUpdateAsset> Func_Init(uint key)
        {
            List<GAUpdateAsset> gacsa = new List<GAUpdateAsset>();
            // Each entry holds id, name, url, version and size in that order; for example
            // "3,Hall,scenes/hall,7,2048" gives id 3, name Hall, url scenes/hall, version 7 and
            // size 2048. An entry with fewer than five fields or a non-numeric number field
            // throws.
            List<string> scenes = GAConfigManager.instance.ParseCur(key);

            // Same key: the resource list is kept as built before and only the version checks are
            // redone.
            if (key == _Key)   //检查同key
            {
                foreach (var item in scenes)
                {
                    string[] strArr = item.Split(',');
                    int scene_id = System.Convert.ToInt32(strArr[0]);
                    int version = System.Convert.ToInt32(strArr[3]);
                    int size = System.Convert.ToInt32(strArr[4]);
                    string url = strArr[2];

                    // A scene is reported only when CachingMng.nUpdateVersion returns true for the
                    // url prefixed with GAEntry.getpath and its version.
                    if (CachingMng.nUpdateVersion(GAEntry.getpath + url, version))
                    {
                        GAUpdateSceneAsset gusa = new GAUpdateSceneAsset(0, url, version, strArr[1], size);
                        gacsa.Add(gusa);
                    }
                }
            }
            else   //新的key
            {
                // New key: the old resources are dropped without being unloaded and replaced by
                // one resource per entry.
                _Key = key;
                _scenesVar.Clear();
                foreach (var item in scenes)
                {
                    string[] strArr = item.Split(',');
                    int scene_id = System.Convert.ToInt32(strArr[0]);
                    int version =System.Convert.ToInt32(strArr[3]);
                    int size = System.Convert.ToInt32(strArr[4]);
                    string url = strArr[2];

                    GASceneResource gsr = new GASceneResource(scene_id, strArr[1], url, version);
                    _scenesVar.Add(gsr);

                    if (CachingMng.nUpdateVersion(GAEntry.getpath + gsr.Url, gsr.Version))
                    {
                        GAUpdateSceneAsset gusa = new GAUpdateSceneAsset(0, gsr.Url, gsr.Version, gsr.Name, size);
                        gacsa.Add(gusa);
                    }
                }
            }

            return gacsa;
        }

        /// <summary>
        /// Only the first resource is loaded; the callback replaces any earlier one stored on it,
        /// and nothing happens when the list is empty.
        /// </summary>
        public void Func_LoadCurrentScene(System.Action callBack)
        {
            if (_scenesVar.Count == 0) {
                return;
            }
            _scenesVar[0].callback = callBack;
            _scenesVar[0].StartDownload();
        }

        public void Func_UnLoadScenes() {
            for ( int i = 0; i < _scenesVar.Count; i++ ) {
                // A scene still loaded in Unity is unloaded by name before its resource is
                // force-unloaded.
                Scene s = SceneManager.GetSceneByName(_scenesVar[i].Name);
                if ( s.isLoaded ) {
                    SceneManager.UnloadScene(_scenesVar[i].Name);
                }
                _scenesVar[i].Unload(true);
            }
            _scenesVar.Clear();
            _Key = 0;
        }

        /// <summary>
        /// Unlike Func_UnLoadScenes, nothing is unloaded here; the list and key are only reset.
        /// </summary>
        public void Func_Clear()
        {
            if (_scenesVar != null)
            {
                _scenesVar.Clear();
            }
            _Key = 0;
        }
    }
}
