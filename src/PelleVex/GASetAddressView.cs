/*
 * Shows a three-step province, city and area picker backed by AddressProxy. Each list item is
 * named after its entry's ID, so selection handlers read the choice from go.name. They store it
 * both in the _s*Var fields and in the proxy's Cur* properties, and show the proxy's Address in
 * the message label. Selecting only enables the step button. Clicking that button opens the next
 * list, and the finish button raises eArea. The back button either steps back one list or, from
 * the province list, raises exit.
 */
namespace PelleVex
{
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GASetAddressView : GAViewBase
{
	private Transform _panelVar;
	private Transform _provinceVar;
	private Transform _cityVar;
	private Transform _areaVar;
	private GameObject _itemVar;

	private GameObject _btnProvinceVar;
	private GameObject _btnCityVar;
	private GameObject _btnAreaVar;
	private GameObject _btnBackVar;

	private GameObject _bgProvinceVar;
	private GameObject _bgCityVar;
	private GameObject _bgAreaVar;
	private GameObject _lablemsgBgVar;

	private string _sProvinceVar = string.Empty;
	private string _sCityVar = string.Empty;
	private string _sAreaVar = string.Empty;

	public event Action<bool> exit;

	public event Action<string> eArea;

	/// <summary>
	/// Both start as zero vectors. They put each list's panel back at the origin and its clip
	/// offset back to zero before the list is shown.
	/// </summary>
	private Vector3 RePositionVar = new Vector3(0.0f,0.0f,0.0f);
	private Vector2 ReOffsetVar = new Vector2(0.0f,0.0f);

	private AddressProxy proxyVar;

	private UILabel _msgVar;
	/// <summary>
	/// Prefix for the message label. The proxy's Address is appended to it after each selection.
	/// </summary>
	private string titleVar = "当前所在地：";

	public GASetAddressView(UIAsset asset) : base(asset)
	{
	}

	protected override void Func_InitView()
	{
		base.Func_InitView();

		this._panelVar = _view.transform;
		// The lists get depth 16 against the panel's 15, so they draw above it.
		_panelVar.GetComponent<UIPanel>().depth = 15;

		this._provinceVar = _panelVar.Find("province");
		this._provinceVar.GetComponent<UIPanel>().depth = 16;

		this._cityVar = _panelVar.Find("city");
		this._cityVar.GetComponent<UIPanel>().depth = 16;

		this._areaVar = _panelVar.Find("area");
		this._areaVar.GetComponent<UIPanel>().depth = 16;

		this._itemVar = _panelVar.Find("item").gameObject;

		this._btnProvinceVar = _panelVar.Find("btn_province").gameObject;
		this._btnCityVar = _panelVar.Find("btn_city").gameObject;
		this._btnAreaVar = _panelVar.Find("btn_finish").gameObject;
		this._btnBackVar = _panelVar.Find("btn_back").gameObject;
		this._btnBackVar.SetActive(false);

		this._msgVar = _panelVar.Find("Label_msg").GetComponent<UILabel>();
		this._msgVar.text = string.Empty;

		this._lablemsgBgVar = this._msgVar.transform.Find("lablebg").gameObject;
		Func_UpdateIsShowLableBg();

		this.proxyVar = GameFacade.Instance.RetrieveProxy("AddressProxy") as AddressProxy;

		// Exit is wired both as an NGUI click and through InputMng, so either input path reaches
		// Func_ExitAddress.
		UIEventListener.Get(_panelVar.Find("btnExit").gameObject).onClick += Func_ExitAddress;

		InputMng.instance.Add(_panelVar.Find("btnExit").gameObject, Func_ExitAddress);

		UIEventListener.Get(_panelVar.Find("btn_back").gameObject).onClick += Func_Exit;

		// All three step buttons start grey with colliders off, so nothing can advance until a
		// selection enables one.
		Func_UpdateBtnState(this._btnProvinceVar, false);
		Func_UpdateBtnState(this._btnCityVar, false);
		Func_UpdateBtnState(this._btnAreaVar, false);

		UIEventListener.Get(this._btnProvinceVar).onClick += Func_ClickProvince;
		UIEventListener.Get(this._btnCityVar).onClick += Func_ClickCity;
		UIEventListener.Get(this._btnAreaVar).onClick += Func_ClickArea;

		_bgProvinceVar = _view.transform.Find("bgProvince").gameObject;
		_bgCityVar = _view.transform.Find("bgCity").gameObject;
		_bgAreaVar = _view.transform.Find("bgArea").gameObject;

		_bgProvinceVar.SetActive(true);
		_bgCityVar.SetActive(false);
		_bgAreaVar.SetActive(false);
	}

	private void Func_UpdateIsShowLableBg()
	{
		// The background shows only while the label has text, so an empty message leaves no empty
		// box.
		if (this._msgVar.text == string.Empty) {
			_lablemsgBgVar.SetActive(false);
		} else {
			_lablemsgBgVar.SetActive(true);
		}
	}

	private void Func_UpdateBtnState(GameObject go, bool isOn)
	{
		if (go == null) {
			return;
		}

		if (isOn) {
			// The collider decides clickability. Turning it off blocks clicks while the sprite
			// turns grey.
			go.GetComponent<Collider>().enabled = true;
			go.GetComponent<UISprite>().spriteName = "绿色";
		} else {
			go.GetComponent<Collider>().enabled = false;
			go.GetComponent<UISprite>().spriteName = "灰色";
		}
	}

	public void Func_SetBtnBackHide()
	{
		_panelVar.Find("btn_back").gameObject.SetActive(false);
	}

	public void ShowUI()
	{
		_view.SetActive(true);

		_provinceVar.transform.localPosition = RePositionVar;
		_provinceVar.GetComponent<UIPanel>().clipOffset = ReOffsetVar;

		// The province grid is built only once, when it has no children, and reused on later
		// shows. City and area grids are rebuilt on every show.
		if (_provinceVar.Find("Grid").childCount == 0) {
			Dictionary<string , AddressInfo> d = proxyVar.Provinces;
			foreach (var c in d.Values) {
				GameObject target = NGUITools.AddChild(_provinceVar.Find("Grid").gameObject, _itemVar);
				target.SetActive(true);
				target.name = c.IDVar;
				UILabel labVar = target.transform.Find("Label").GetComponent<UILabel>();
				// Provinces show SmallNameVar, while cities and areas show NameVar.
				labVar.text = c.SmallNameVar;
				UIEventListener.Get(target).onActivate += Func_SelectProvince;
			}
		}

		_bgProvinceVar.SetActive(true);
		_bgCityVar.SetActive(false);
		_bgAreaVar.SetActive(false);
		_btnBackVar.SetActive(false);

		_provinceVar.Find("Grid").GetComponent<UIGrid>().repositionNow = true;
		_provinceVar.GetComponent<UIScrollView>().ResetPosition();
		_provinceVar.GetComponent<UIPanel>().Refresh();

		// The proxy's data is reset each time the picker returns to the province list, and the
		// message is cleared with it.
		proxyVar.ReSetData();

		_msgVar.text = string.Empty;
		Func_UpdateIsShowLableBg();

		_provinceVar.gameObject.SetActive(true);
		_cityVar.gameObject.SetActive(false);
		_areaVar.gameObject.SetActive(false);

		_btnProvinceVar.SetActive(true);
		_btnCityVar.SetActive(false);
		_btnAreaVar.SetActive(false);
	}

	private void Func_ShowCity(Dictionary<string, AddressInfo> citys)
	{
		_provinceVar.gameObject.SetActive(false);
		_btnProvinceVar.SetActive(false);
		_btnCityVar.SetActive(true);

		_bgProvinceVar.SetActive(false);
		_bgCityVar.SetActive(true);
		_bgAreaVar.SetActive(false);
		_btnBackVar.SetActive(true);

		_cityVar.transform.localPosition = RePositionVar;
		_cityVar.GetComponent<UIPanel>().clipOffset = ReOffsetVar;

		if (_cityVar.Find("Grid").childCount != 0) {
			// DestroyImmediate removes a child at once, so index 0 is always the next one left.
			// With 3 children, j is 3 and child 0 is destroyed three times, which empties the
			// grid.
			for (int i = 0, j = _cityVar.Find("Grid").childCount; i < j; i++) {
				GameObject.DestroyImmediate(_cityVar.Find("Grid").GetChild(0).gameObject);
			}
		}

		foreach (var c in citys.Values) {
			var target = NGUITools.AddChild(_cityVar.Find("Grid").gameObject, _itemVar);
			target.name = c.IDVar;
			var lab = target.transform.Find("Label").GetComponent<UILabel>();
			lab.text = c.NameVar;
			UIEventListener.Get(target).onActivate += Func_SelectCity;

			target.SetActive(true);
		}

		// Any SpringPanel left on the city panel is removed, so it cannot keep moving the panel
		// after the position reset above.
		var spVar = _cityVar.GetComponent<SpringPanel>();
		if (spVar != null) {
			GameObject.Destroy(spVar);
		}

		_cityVar.Find("Grid").GetComponent<UIGrid>().repositionNow = true;
		_cityVar.GetComponent<UIScrollView>().ResetPosition();
		_cityVar.GetComponent<UIPanel>().Refresh();

		_cityVar.gameObject.SetActive(true);
	}

	private void Func_ShowArea(Dictionary<string, AddressInfo> areas)
	{
		_cityVar.gameObject.SetActive(false);
		_btnCityVar.SetActive(false);
		_btnAreaVar.SetActive(true);

		_bgProvinceVar.SetActive(false);
		_bgCityVar.SetActive(false);
		_bgAreaVar.SetActive(true);
		_btnBackVar.SetActive(true);

		_areaVar.transform.localPosition = RePositionVar;
		_areaVar.GetComponent<UIPanel>().clipOffset = ReOffsetVar;

		if (_areaVar.Find("Grid").childCount != 0) {
			for (int i = 0, j = _areaVar.Find("Grid").childCount; i < j; i ++) {
				GameObject.DestroyImmediate(_areaVar.Find("Grid").GetChild(0).gameObject);
			}
		}

		foreach (var c in areas.Values) {
			var target = NGUITools.AddChild(_areaVar.Find("Grid").gameObject, _itemVar);
			target.name = c.IDVar;
			var lab = target.transform.Find("Label").GetComponent<UILabel>();
			lab.text = c.NameVar;
			UIEventListener.Get(target).onActivate += Func_SelectArea;

			target.SetActive(true);
		}

		_areaVar.Find("Grid").GetComponent<UIGrid>().repositionNow = true;
		_areaVar.GetComponent<UIScrollView>().ResetPosition();
		_areaVar.GetComponent<UIPanel>().Refresh();

		_areaVar.gameObject.SetActive(true);
	}

	// 点击x
	private void Func_ExitAddress(GameObject go)
	{
		exit(true);
	}

	// 返回按钮方法
	private void Func_Exit(GameObject go)
	{
		// Which list is active tells the step. Province closes the picker, city goes back to
		// provinces, and area goes back to cities.
		if (_provinceVar.gameObject.activeSelf) {
			if (exit != null) {
				exit(true);
			}
		} else if (_cityVar.gameObject.activeSelf) {
			// 当前所在市
			_sCityVar = string.Empty;
			// 文字
			string msgVar = _msgVar.text;
			// ShowUI clears the message, so the text saved just before is put back afterwards.
			ShowUI();
			_msgVar.text = msgVar;
			Func_UpdateIsShowLableBg();
		} else {
			// 区
			_sAreaVar = string.Empty;
			proxyVar.CurArea = string.Empty;
			_areaVar.gameObject.SetActive(false);
			_bgAreaVar.SetActive(false);
			_btnAreaVar.gameObject.SetActive(false);

			// The city list is rebuilt from the province still held in _sProvinceVar.
			Func_ShowCity(proxyVar.GetCitys(_sProvinceVar));
		}
	}

	// 点击省
	private void Func_SelectProvince(GameObject go, bool flag)
	{
		// flag is true on activation. A false call changes nothing.
		if (flag) {
			string name = go.name;
			_sProvinceVar = name;
			proxyVar.CurProvince = _sProvinceVar;

			_msgVar.text = titleVar + proxyVar.Address;
			Func_UpdateIsShowLableBg();

			// A province with cities enables the province button to open its city list. One with
			// no cities goes straight to the finish button.
			if (!string.IsNullOrEmpty(_sProvinceVar) && proxyVar.GetCitys(_sProvinceVar).Count != 0) {
				_sAreaVar = string.Empty;
				proxyVar.CurArea = string.Empty;

				this._btnProvinceVar.gameObject.SetActive(true);
				this._btnCityVar.gameObject.SetActive(false);
				this._btnAreaVar.gameObject.SetActive(false);
				Func_UpdateBtnState(this._btnProvinceVar, true);
			} else {
				this._btnProvinceVar.gameObject.SetActive(false);
				this._btnCityVar.gameObject.SetActive(false);
				this._btnAreaVar.gameObject.SetActive(true);
				Func_UpdateBtnState(this._btnAreaVar, true);
			}
		}
	}

	// 点击市
	private void Func_SelectCity(GameObject go, bool flag)
	{
		if (flag) {
			string name = go.name;
			_sCityVar = name;
			proxyVar.CurCity = _sCityVar;

			_msgVar.text = titleVar + proxyVar.Address;
			Func_UpdateIsShowLableBg();

			// A city with no areas clears any area and enables the finish button. Otherwise the
			// city button opens the area list.
			if (proxyVar.GetAreas(_sCityVar).Count == 0) {
				_sAreaVar = string.Empty;
				proxyVar.CurArea = string.Empty;

				this._btnCityVar.gameObject.SetActive(false);
				this._btnAreaVar.gameObject.SetActive(true);
				Func_UpdateBtnState(this._btnAreaVar, true);
			} else {
				this._btnCityVar.gameObject.SetActive(true);
				this._btnAreaVar.gameObject.SetActive(false);
				Func_UpdateBtnState(this._btnCityVar, true);
			}
		}
	}

	// 点击区
	private void Func_SelectArea(GameObject go, bool flag)
	{
		if (flag) {
			string name = go.name;
			_sAreaVar = name;
			proxyVar.CurArea = _sAreaVar;

			_msgVar.text = titleVar + proxyVar.Address;
			Func_UpdateIsShowLableBg();

			// The finish button becomes clickable only after an area is picked. Func_ClickArea
			// then raises eArea with it.
			Func_UpdateBtnState(this._btnAreaVar, true);
		}
	}

	// 点击省
	private void Func_ClickProvince(GameObject go)
	{
		// Nothing happens until a province has been selected, since the button opens that
		// province's cities.
		if (!string.IsNullOrEmpty(_sProvinceVar)) {
			Func_ShowCity(proxyVar.GetCitys(_sProvinceVar));
		}
	}

	// 点击市
	private void Func_ClickCity(GameObject go)
	{
		if (!string.IsNullOrEmpty(_sCityVar)) {
			Func_ShowArea(proxyVar.GetAreas(_sCityVar));
		}
	}

	// 点击最后一个完成
	private void Func_ClickArea(GameObject go)
	{
		if (!string.IsNullOrEmpty(_sAreaVar)) {
			if (this.eArea != null) {
				// All three selections are written back to the proxy before eArea fires, and only
				// when someone has subscribed.
				proxyVar.CurArea = _sAreaVar;
				proxyVar.CurCity = _sCityVar;
				proxyVar.CurProvince = _sProvinceVar;
				this.eArea(this._sAreaVar);
			}
		} else {
			// When the area list is not on screen, the city id stands in for the area. This path
			// applies only before the area step; a city with areas shows its list first.
			if (!_areaVar.gameObject.activeSelf) {
				_sAreaVar = _sCityVar;
				if (this.eArea != null) {
					proxyVar.CurArea = _sAreaVar;
					proxyVar.CurCity = _sCityVar;
					proxyVar.CurProvince = _sProvinceVar;
					this.eArea(this._sAreaVar);
				}
			}
		}
	}
}
}
