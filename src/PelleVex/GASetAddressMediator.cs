/*
 * Opens the address picker view on request and reports how it ends. LOAD, or SHOW while the base
 * class is waiting, builds the view through Func_Init. When the view reports it has loaded,
 * loadFinish fires and the UI mask is locked under NAME. The view's exit event, or a HIDE
 * notification, goes to Exit, which unlocks that mask, destroys the view and raises finish. The
 * view's eArea event becomes a "set address" notification.
 */
namespace PelleVex
{
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class GASetAddressMediator : GAMediatorBase
{
	public new const string NAME = "SetAddressMediator";
	public const string LOAD = "SetAddressMediatorload";
	public const string SHOW = "SetAddressMediatorshow";
	public const string CLOSE = "SetAddressMediatorclose";
	public const string HIDE = "SetAddressMediatorhide";
	public const string DESTROY = "SetAddressMediatordestroy";
	public const string SETBACKBTNHIDE = "SetAddressMediatorsetbackbtnhide";

	public event Action loadFinish;

	public event Action<bool> finish;

	public GASetAddressMediator() : base(NAME)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void Func_Init()
	{
		// A fresh view is built from the SetAddress asset on every call, and its handlers are
		// attached before Func_Show.
		ViewComponent = new GASetAddressView(GAAssetsManager.Instance.GetUIAsset(GAUILib.SetAddress));
		ViewComponent.loadFinish += Func_LoadFinish;
		ViewComponent.exit += Exit;
		ViewComponent.eArea += Func_SelectFinish;

		ViewComponent.Func_Show();
		base.Func_Init();
	}

	public override void OnRemove()
	{
		ViewComponent.loadFinish -= Func_LoadFinish;
		ViewComponent.exit -= Exit;
		ViewComponent.eArea -= Func_SelectFinish;

		base.OnRemove();
	}

	protected override void Func_LoadFinish()
	{
		if (loadFinish != null) {
			loadFinish();
		}

		base.Func_LoadFinish();

		GAUIMask.InstanceVar.Func_Lock(NAME, GAUIMask.MaskType.Default);
	}

	public override IList<string> ListNotificationInterests()
	{
		var interestList = new List<string>();

		interestList.Add(SHOW);
		interestList.Add(LOAD);
		interestList.Add(CLOSE);
		interestList.Add(HIDE);
		interestList.Add(SETBACKBTNHIDE);
		interestList.Add(DESTROY);

		return interestList;
	}

	public override void HandleNotification(INotification notification)
	{
		// While waiting, a SHOW starts the init, but every notification, SHOW included, is queued
		// instead of being handled here.
		if (waiting) {
			if (notification.Name.Equals(SHOW)) {
				Func_Init();
			}
			Func_Enqueue(notification);
			return;
		}

		switch (notification.Name) {
		case LOAD:
			{
				Func_Init();
				break;
			}
		case SHOW:
			{
				ViewComponent.ShowUI();
				break;
			}
		case CLOSE:
			{
				break;
			}
		case HIDE:
			{
				Exit(true);
				break;
			}
		case DESTROY:
			{
				if (ViewComponent != null) {
					ViewComponent.Func_Destroy();
					ViewComponent = null;
				}
				break;
			}
		case SETBACKBTNHIDE:
			{
				if (ViewComponent != null) {
					ViewComponent.Func_SetBtnBackHide();
				}
				break;
			}
		default:
			break;
		}
	}

	public new GASetAddressView ViewComponent {
		get {
			// The cast throws if a view of another type is stored in the shared m_viewComponent.
			return (GASetAddressView)m_viewComponent;
		}

		set {
			m_viewComponent = value;
		}
	}

	private void Exit(bool success)
	{
		GAUIMask.InstanceVar.Func_UnLock(NAME);
		ViewComponent.Func_Destroy();
		ViewComponent = null;

		// finish is cleared after it fires, so its current subscribers run at most once.
		if (finish != null) {
			finish(success);
			finish = null;
		}
	}

	private void Func_SelectFinish(string id)
	{
		// The id is dropped. The view writes the chosen province, city and area into AddressProxy
		// before raising eArea.
		SendNotification("set address");
	}
}
}
