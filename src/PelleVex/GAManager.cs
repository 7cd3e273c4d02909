using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Saves screenshots the game shares (a friend table's invitation picture) into the cache
    /// folder, and runs such work as coroutines on the start object.
    /// </summary>
    public class GAManager
    {
        private static GAManager _instance;

        public static GAManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAManager();
                }
                return _instance;
            }
        }

        /// <summary>Folder (ending in '/') where pictures to share are saved.</summary>
        public static string SaveImageToCachePath()
        {
            string path = Application.temporaryCachePath + "/share/";
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Runs a coroutine on the start object; the name tells what it is for.</summary>
        public void CoroutineExecute(string name, IEnumerator routine)
        {
            Main.instance.StartCoroutine(routine);
        }

        /// <summary>Writes the picture at the end of the frame and reports whether it was saved.</summary>
        public IEnumerator Func_SavePicture(byte[] bytes, string path, Action<bool> callBack)
        {
            yield return new WaitForEndOfFrame();
            bool saved = false;
            try
            {
                File.WriteAllBytes(path, bytes);
                saved = true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("save picture failed: " + e.Message);
            }
            if (callBack != null)
            {
                callBack(saved);
            }
        }
    }
}
