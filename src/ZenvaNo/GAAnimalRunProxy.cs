using System.Collections.Generic;
using PelleVex;
using PureMVC.Patterns;

namespace ZenvaNo
{
    /// <summary>
    /// Animal Run's data: the game's "Data" config (frame rate, stake label, stake steps, rounds
    /// without a bet before the player is sent away, ...; one "key,value" row each) and the flags
    /// that the table, the mediator and the view share while a race runs.
    /// </summary>
    public class GAAnimalRunProxy : Proxy
    {
        public new const string NAME = "AnimalRunProxy";

        /// <summary>A race is being shown: reconnect states wait until it ends.</summary>
        public static bool isGameAnimationPlay = false;

        /// <summary>The player's animal won the race being shown.</summary>
        public static bool isGameWin = false;

        /// <summary>A tip box is open: the race and the timers pause.</summary>
        public static bool bIsShowTip = false;

        private List<string> _animalRunData = new List<string>();

        public GAAnimalRunProxy() : base(NAME)
        {
        }

        /// <summary>Reads the rows of the config key (the game's configs are loaded with the game).</summary>
        public void Func_InitConfig(uint key)
        {
            _animalRunData = GAConfigManager.instance.ParseCur(key);
        }

        public List<string> Func_GetAnimalRunData()
        {
            return _animalRunData;
        }
    }
}
