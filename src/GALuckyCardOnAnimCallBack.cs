/*
 * Forwards two parameterless calls to assignable actions: the finish action fires once and is then
 * cleared, while failures of the half action, including an unset one, are swallowed.
 */
using System;
using UnityEngine;

public class GALuckyCardOnAnimCallBack : MonoBehaviour {
    public System.Action onTurnFinishCallBack;
    public System.Action onTurnHalfCallBack;

    void onTurnHalf() {
        try {
            onTurnHalfCallBack.Invoke();
        } catch (Exception) {

        }
    }
    void onTurnFinish() {

        if (onTurnFinishCallBack != null) {
            onTurnFinishCallBack.Invoke();
            onTurnFinishCallBack = null;

        }
    }
}
