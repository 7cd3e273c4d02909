using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    /// <summary>
    /// The start countdown of one top price match row: while the match is more than timeLeave
    /// seconds away the row's label shows the given text (the start date); closer, it counts the
    /// seconds down; at the start the callback gets the match id, once.
    /// </summary>
    public class TopPriceCountDown : MonoBehaviour
    {
        public delegate void Complete(int matchid);

        private ChampMatchObj matchVar;

        private int timeLeaveVar;

        private string textVar;

        private Complete completeVar;

        private UILabel labelVar;

        public static TopPriceCountDown Get(GameObject go)
        {
            TopPriceCountDown countDown = go.GetComponent<TopPriceCountDown>();
            if (countDown == null)
            {
                countDown = go.AddComponent<TopPriceCountDown>();
            }
            return countDown;
        }

        public void StartTimer(ChampMatchObj match, int timeLeave, string text, Complete complete)
        {
            matchVar = match;
            timeLeaveVar = timeLeave;
            textVar = text;
            completeVar = complete;
            labelVar = GetComponent<UILabel>();
            if (labelVar == null)
            {
                labelVar = GetComponentInChildren<UILabel>();
            }
            Refresh();
        }

        private void Update()
        {
            Refresh();
        }

        private void Refresh()
        {
            if (matchVar == null)
            {
                return;
            }
            int left = matchVar.GetStartLeaveTime();
            if (left <= 0)
            {
                Complete complete = completeVar;
                int matchid = matchVar.match_id;
                matchVar = null;
                completeVar = null;
                if (complete != null)
                {
                    complete(matchid);
                }
                return;
            }
            if (labelVar != null)
            {
                labelVar.text = left > timeLeaveVar ? textVar : DateConvert.DateDiff(left);
            }
        }
    }
}
