using System;
using System.Collections.Generic;

namespace PelleVex
{
    /// <summary>
    /// Hot patches of the game's code. Patches are scripts for the XLua runtime, which does not
    /// run here: there is nothing to download, load or apply, and every step reports success.
    /// </summary>
    public class PatchManager
    {
        private static PatchManager _instance;

        public static PatchManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PatchManager();
                }
                return _instance;
            }
        }

        /// <summary>The patch files to download: none.</summary>
        public List<GAUpdateAsset> Init()
        {
            return new List<GAUpdateAsset>();
        }

        public void StartLoading(Action<bool> finish)
        {
            if (finish != null)
            {
                finish(true);
            }
        }

        /// <summary>Applies the loaded patches: none.</summary>
        public void Repair()
        {
        }
    }
}
