/*
 * Retries stored recharge orders with the support server. Orders saved in PlayerPrefs are queued,
 * and after a 40 second wait the order at the head of the queue is sent. The reply decides whether
 * that order is dropped or sent again. The head stays queued until its reply arrives, and each
 * order gets at most five sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PelleVex;
/// <summary>
/// 玩家充值未处理的订单管理器
/// </summary>
public class DelayOrderManage : MonoBehaviour
{
	private GAStoreProxy sproxy;
	private PlayerProxy playerProxy;
	private static DelayOrderManage _singleton;
	private GACzDelayOrder _curDelayOrder;
	private Queue<GACzDelayOrder> delayOrderQuene = new Queue<GACzDelayOrder>();
	private int dealIndex = 0;
	// Use this for initialization
	void Awake ()
	{
		_singleton = this;
		sproxy = GameFacade.Instance.RetrieveProxy ("StoreProxy") as GAStoreProxy;
		playerProxy = GameFacade.Instance.RetrieveProxy ("PlayerProxy") as PlayerProxy;

	}
	void Start ()
	{
	
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	public static DelayOrderManage instance {
		get { return _singleton; }
	}

	public void StartDealDelayOrder ()
	{
	}
	/// <summary>
	/// 停止处理延时的充值订单
	/// </summary>
	public void StopDealDelayOrder ()
	{
		StopCoroutine ("DealDelayCzOders");
	}

	private void UpdateDelayOrder ()
	{
		int czOrderIndex = -1;
		if (UnityEngine.PlayerPrefs.HasKey ("czOrderIndex")) {
			// czOrderIndex holds the highest saved index: with "2", the keys czOrder0 to czOrder2
			// are read, each as "channel,userid,order".
			czOrderIndex = int.Parse(UnityEngine.PlayerPrefs.GetString ("czOrderIndex", "-"));
		}

		bool isContain = false;
		if (czOrderIndex >= 0) {
			for (int i = 0; i < czOrderIndex + 1; i++) {
				if (UnityEngine.PlayerPrefs.HasKey ("czOrder" + i)) {
					string czOrderStr = UnityEngine.PlayerPrefs.GetString ("czOrder" + i, "-");
					string[] czOrder = czOrderStr.Split (',');
					string channel = czOrder [0];
					string userid = czOrder [1];
					string orderVar = czOrder [2];
					if(delayOrderQuene.Count>0)
					{
						GACzDelayOrder[] delayArrays = delayOrderQuene.ToArray();
						for(int k =0; k<delayArrays.Length; k++)
						{
							// An order already in the queue, matched by its order value, is not
							// added twice; the flag is reset before the next key is read.
							if(delayArrays[k].OrderVar == orderVar)
							{
								isContain = true;
							}
						}
					}
					if(isContain)
					{
						isContain = false;
					}
					else{
						GACzDelayOrder delayOrder = new GACzDelayOrder(i, channel, userid, orderVar);
						delayOrderQuene.Enqueue(delayOrder);
					}
				}
			}
		}
		
		if (delayOrderQuene.Count > 0) {
			// Started by name so StopDealDelayOrder can stop the pending wait; stopping it keeps
			// the queue as it is.
			StartCoroutine ("DealDelayCzOders");
			
		}
	}

	/// <summary>
	/// 处理延时订单返回
	/// </summary>
	public void OnDealDelayCzOrder (char result, string msg)
	{
		//订单起作用
		if (result == '1') {
			// Success resets the send count, asks for the role info to be refreshed, drops the
			// finished head and moves on to the next order.
			dealIndex = 0;
			GameFacade.Instance.SendNotification ("update role info");
			if (_curDelayOrder != null) {
				if (delayOrderQuene.Count > 0) {
					delayOrderQuene.Dequeue ();
				}
			}
			if (delayOrderQuene.Count > 0) {
				StartCoroutine ("DealDelayCzOders");
			
			}
		} else if (result == '0') {
			// dealIndex counts sends of the head order: after the fifth failed send it equals 5,
			// so the order is dropped instead of retried. Result characters other than '1' and '0'
			// change nothing.
			if (dealIndex < 5) {
				StartCoroutine ("DealDelayCzOders");
			} else {
				dealIndex = 0;
				if (_curDelayOrder != null) {
					if (delayOrderQuene.Count > 0) {
						delayOrderQuene.Dequeue ();
					}
					_curDelayOrder = null;
				}
				if (delayOrderQuene.Count > 0) {
					StartCoroutine ("DealDelayCzOders");
				}
			}
		}


	}
	private IEnumerator DealDelayCzOders ()
	{
		yield return new WaitForSeconds (40);
		if (delayOrderQuene != null && delayOrderQuene.Count > 0) {
			GACzDelayOrder delayOrder = delayOrderQuene.Peek ();
			_curDelayOrder = delayOrder;
			// Only orders of the logged-in player with a non-empty order value are sent; otherwise
			// the routine ends and the order stays at the head.
			if (playerProxy.MyInfo.UserIDVar == delayOrder.UseridVar && delayOrder.OrderVar != string.Empty) {
				
				List<string> sendMsg = new List<string> ();
				sendMsg.Add (delayOrder.ChannelVar);
				sendMsg.Add ("0");
				sendMsg.Add (GAEntry.instance.getCzgameid);
				sendMsg.Add (delayOrder.OrderVar);
				SupportConnect.SendToSupportServer (DataCommand.CN_SENDCZNOFIFY, sendMsg, OnDealDelayCzOrder, true);
				
				dealIndex++;
			} else {
				yield break;
			}
		}
	}
}
