/*
 * Runs delayed callbacks, repeating callbacks and a card-dealing sequence as coroutines on one
 * shared component attached to the scene object. Each Play overload packs its delay and callback
 * into a small struct and starts Execute by name. UpdateEvent starts ExecuteUpdate and
 * DealRestitution starts RestitutionExecute, so Stop and StopUpdate can end them by name. The list
 * of repeating events is shared state, and both stop methods clear it. The public members and the
 * by-name entry points first check their own xLua hotfix bridge; when it is set, they hand the
 * call to it and skip the C# body.
 */
using UnityEngine;
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using XLua;
namespace PelleVex
{
    public partial class CoroutineManager : MonoBehaviour
    {
        /// <summary>
        /// Holds the repeating events registered by UpdateEvent, so that duplicates can be skipped.
        /// </summary>
        private static CoroutineManager _instance;
        private List<MsgBody> list;
        public Action stopCallBack;

       	static XLua.DelegateBridge _c__Hotfix0_ctor;

        public CoroutineManager() 
        {
			if (_c__Hotfix0_ctor != null)
            {
				 _c__Hotfix0_ctor.__Gen_Delegate_Imp6(this);
				return;
			}
        }
		
		static XLua.DelegateBridge __Hotfix0_get_Instance;
		
		public static PelleVex.CoroutineManager Instance {
		 get
		 {
			if (__Hotfix0_get_Instance != null)
            {
				 return __Hotfix0_get_Instance.__Gen_Delegate_Imp375();
			}
            else 
            { 
                // Cached after the first lookup, which attaches to the object of
                // Main.instance.scene and adds the component if it is missing. While there is no
                // scene it returns null and caches nothing, so a later call tries again.
                if (_instance != null)
                    return _instance;
                if (Main.instance.scene != null)
                {
                    GameObject buoy = Main.instance.scene.gameObject;
                    _instance = buoy.GetComponent<CoroutineManager>();
                    if (_instance == null)
                        _instance = buoy.AddComponent<CoroutineManager>();
                    return _instance;
                }
                else
                    return null;
			}
		}
		}

		
		static XLua.DelegateBridge __Hotfix0_Execute;
		
		
		[System.Diagnostics.DebuggerHidden]

        private IEnumerator Execute(MsgBody obj)
		{
		
		     if (__Hotfix0_Execute != null)
            {
				 return __Hotfix0_Execute.__Gen_Delegate_Imp376(this,obj);
			}
		
			
		{
				
				// Execute is not itself an iterator, so the bridge check runs when StartCoroutine
				// calls it, and the returned ExecuteDelay does the waiting.
				return ExecuteDelay(obj);
				
				
			}
		
		}

		private IEnumerator ExecuteDelay(MsgBody obj)
		{
			yield return new WaitForSeconds(obj.delayTime);
			// Both callbacks can be set; callBack then runs before callBackWithObj receives msg.
			if (obj.callBack != null)
				obj.callBack();
			if (obj.callBackWithObj != null)
				obj.callBackWithObj(obj.msg);
		}

		
		static XLua.DelegateBridge __Hotfix1_Execute;
		
		
		[System.Diagnostics.DebuggerHidden]

        private IEnumerator Execute(MsgBodyList obj)
		{
		
		     if (__Hotfix1_Execute != null)
            {
				 return __Hotfix1_Execute.__Gen_Delegate_Imp377(this,obj);
			}
		
			
		{
				
				return ExecuteDelay(obj);
				
				
			}
		
		}

		private IEnumerator ExecuteDelay(MsgBodyList obj)
		{
			yield return new WaitForSeconds(obj.delayTime);
			if (obj.callBack != null)
				obj.callBack(obj.list);
		}

		
		static XLua.DelegateBridge __Hotfix2_Execute;
		
		
		[System.Diagnostics.DebuggerHidden]

        private IEnumerator Execute(AnimationMsgBody obj)
		{
		
		     if (__Hotfix2_Execute != null)
            {
				 return __Hotfix2_Execute.__Gen_Delegate_Imp378(this,obj);
			}
		
			
		{
				
				return ExecuteDelay(obj);
				
				
			}
		
		}

		private IEnumerator ExecuteDelay(AnimationMsgBody obj)
		{
			yield return new WaitForSeconds(obj.delayTime);
			if (obj.callBack != null)
				obj.callBack(obj.animation);
		}

		
		static XLua.DelegateBridge __Hotfix0_ExecuteUpdate;
		
		
		[System.Diagnostics.DebuggerHidden]

        private IEnumerator ExecuteUpdate(MsgBody obj)
		{
		
		     if (__Hotfix0_ExecuteUpdate != null)
            {
				 return __Hotfix0_ExecuteUpdate.__Gen_Delegate_Imp376(this,obj);
			}
		
			
		{
				
				return ExecuteRepeat(obj);
				
				
			}
		
		}

		private IEnumerator ExecuteRepeat(MsgBody obj)
		{
			// Calls back every delayTime seconds, the first call coming after one interval, until
			// go is null. A destroyed Unity object compares equal to null, so destroying the root
			// ends the loop.
			while (true)
			{
				yield return new WaitForSeconds(obj.delayTime);
				if (obj.go == null)
					yield break;
				if (obj.callBack != null)
					obj.callBack();
			}
		}

		
		static XLua.DelegateBridge __Hotfix0_Play;
		
		public void Play(float time, Action ac)
        {
		
		     if (__Hotfix0_Play != null)
            {
				 __Hotfix0_Play.__Gen_Delegate_Imp189(this,time, ac);
				return;
			}
		
			 MsgBody msg = new MsgBody();
            msg.delayTime = time;
            msg.callBack = ac;
            // Started by name so Stop can end it; the delay is in seconds and the callback runs
            // once.
            StartCoroutine("Execute", msg);
		}

		
		static XLua.DelegateBridge __Hotfix1_Play;
		
		public void Play(float time, Action<List<string>> ac, List<string> list)
        {
		
		     if (__Hotfix1_Play != null)
            {
				 __Hotfix1_Play.__Gen_Delegate_Imp379(this,time, ac,list);
				return;
			}
		
			 MsgBodyList msg = new MsgBodyList();
            msg.delayTime = time;
            msg.callBack = ac;
            msg.list = list;
            StartCoroutine("Execute", msg);
		}

		
		static XLua.DelegateBridge __Hotfix2_Play;
		
		public void Play(float time, Action<object> ac, object objc)
        {
		
		     if (__Hotfix2_Play != null)
            {
				 __Hotfix2_Play.__Gen_Delegate_Imp379(this,time, ac,objc);
				return;
			}
		
			 MsgBody msg = new MsgBody();
            msg.delayTime = time;
            msg.callBackWithObj = ac;
            msg.msg = objc;
            StartCoroutine("Execute", msg);
		}

		
		static XLua.DelegateBridge __Hotfix3_Play;
		
		public void Play(float time, Action<Animation> ac, Animation ani)
        {
		
		     if (__Hotfix3_Play != null)
            {
				 __Hotfix3_Play.__Gen_Delegate_Imp379(this,time, ac,ani);
				return;
			}
		
			 AnimationMsgBody msg = new AnimationMsgBody();
            msg.delayTime = time;
            msg.callBack = ac;
            msg.animation = ani;
            StartCoroutine("Execute", msg);
		}

		
		static XLua.DelegateBridge __Hotfix0_Stop;
		
		public void Stop()
        {
		
		     if (__Hotfix0_Stop != null)
            {
				 __Hotfix0_Stop.__Gen_Delegate_Imp6(this);
				return;
			}
		
			 StopCoroutine("Execute");
            StopCoroutine("ExecuteUpdate");
            StopCoroutine("RestitutionExecute");
            // stopCallBack runs at most once per assignment, because it is cleared after the call.
            if (stopCallBack != null)
            {
                stopCallBack();
                stopCallBack = null;
            }
            // Clearing the list lets the same repeating events be registered again.
            if (list != null)
                list.Clear();
		}

		
		static XLua.DelegateBridge __Hotfix0_UpdateEvent;
		
		public void UpdateEvent(float time, Action ac, GameObject root)
        {
		
		     if (__Hotfix0_UpdateEvent != null)
            {
				 __Hotfix0_UpdateEvent.__Gen_Delegate_Imp379(this,time, ac,root);
				return;
			}
		
			 MsgBody msg = new MsgBody();
            msg.delayTime = time;
            msg.callBack = ac;
            msg.go = root;
            if (list == null)
                list = new List<MsgBody>();
            // MsgBody is a struct, so Contains compares field values: a second call with the same
            // time, callback and root is ignored while the first stays registered.
            if (!list.Contains(msg))
            {
                list.Add(msg);
                StartCoroutine("ExecuteUpdate", msg);
            }
		}

		
		static XLua.DelegateBridge __Hotfix0_StopUpdate;
		
		public void StopUpdate()
        {
		
		     if (__Hotfix0_StopUpdate != null)
            {
				 __Hotfix0_StopUpdate.__Gen_Delegate_Imp6(this);
				return;
			}
		
			 // Stops every ExecuteUpdate loop, not just one; delays started by Play keep running.
			 StopCoroutine("ExecuteUpdate");
            if (list != null)
                list.Clear();
		}

		
		static XLua.DelegateBridge __Hotfix0_DealRestitution;
		
		public void DealRestitution(List<string> list, Action ac, DealCard dealList)
        {
		
		     if (__Hotfix0_DealRestitution != null)
            {
				 __Hotfix0_DealRestitution.__Gen_Delegate_Imp350(this,list, ac,dealList);
				return;
			}
		
			 // The card ids are dealt in list order, and ac runs once all of them have been dealt.
			 RestitutionCardAimation msg = new RestitutionCardAimation();
            msg.callBack = ac;
            msg.dealCard = dealList;
            msg.list = list;
            StartCoroutine("RestitutionExecute", msg);
		}

		
		static XLua.DelegateBridge __Hotfix0_RestitutionExecute;
		
		
		[System.Diagnostics.DebuggerHidden]

        private IEnumerator RestitutionExecute(RestitutionCardAimation rca)
		{
		
		     if (__Hotfix0_RestitutionExecute != null)
            {
				 return __Hotfix0_RestitutionExecute.__Gen_Delegate_Imp380(this,rca);
			}
		
			
		{
				
				return RestitutionRoutine(rca);
				
				
			}
		
		}

		private IEnumerator RestitutionRoutine(RestitutionCardAimation rca)
		{
			// Deals the cards of a restored hand one by one, each after the animation of the one before.
			if (rca.list != null && rca.dealCard != null)
			{
				foreach (string id in rca.list)
				{
					Animation animation = rca.dealCard(id);
					// Waits frame by frame while the returned animation plays; a null animation
					// means the next card follows in the same frame.
					while (animation != null && animation.isPlaying)
						yield return null;
				}
			}
			// The callback runs even when list or dealCard is null.
			if (rca.callBack != null)
				rca.callBack();
		}

		public struct AnimationMsgBody
		{
			public float delayTime;
			public Action<Animation> callBack;
			public Animation animation;
		}

		/// <summary>
		/// Deals one card by id and returns the animation to wait on, or null for none.
		/// </summary>
		public delegate Animation DealCard(string id);

		/// <summary>
		/// Payload for Play and UpdateEvent: go is read only by the repeating loop, and msg only by
		/// callBackWithObj.
		/// </summary>
		public struct MsgBody
		{
			public float delayTime;
			public Action callBack;
			public Action<object> callBackWithObj;
			public GameObject go;
			public object msg;
		}

		public struct MsgBodyList
		{
			public float delayTime;
			public Action<List<string>> callBack;
			public List<string> list;
		}

		/// <summary>
		/// Arguments for DealRestitution: the card ids in deal order, the dealing delegate and the
		/// final callback.
		/// </summary>
		public struct RestitutionCardAimation
		{
			public List<string> list;
			public Action callBack;
			public DealCard dealCard;
		}
		
	}
}
