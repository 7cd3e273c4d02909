/*
 * Lazy singleton that runs a callback once after a delay in seconds. The delay uses a coroutine
 * started on Main.instance, so the wait follows Unity's scaled time and ends early if that object
 * stops running coroutines.
 */
using System.Collections;
using UnityEngine;

namespace PelleVex {
    public class GATimeOutManager {
        public delegate void TimeOutDelegate();

        private static GATimeOutManager _instanceVar;

        public static GATimeOutManager Instance
        {
            get
            {
                if(_instanceVar == null)
                {
                    _instanceVar = new GATimeOutManager();
                }
                return _instanceVar;
            }
        }

        public void Func_SetTimeOut(float during, TimeOutDelegate timeOut)
        {
            Main.instance.StartCoroutine(Func_WaitForTimeOut(during, timeOut));
        }

        private IEnumerator Func_WaitForTimeOut(float during, TimeOutDelegate timeOut)
        {
            yield return new WaitForSeconds(during);
            // A null callback just lets the wait finish with nothing called.
            if(timeOut != null)
            {
                timeOut();
            }
        }
    }
}
