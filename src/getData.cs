/*
 * Restores and exports sprite layouts as text in the form "name,x,y;name,x,y". Start wires Btn to
 * ClickBtn, and when Save holds text, init rebuilds one itemBase clone per segment under gobj.
 * ClickBtn walks gobj's children named after itemBase with indices counting up from 1, joins their
 * sprite names and positions, and logs the string in the same form init reads.
 */
using UnityEngine;
using System;
using System.Globalization;

public class getData : MonoBehaviour
{
	public GameObject Main;
	public UILabel uil;
	public GameObject itemBase;//生成的预制体
	public GameObject gobj;//承载生成的预制体
	public UILabel Save;
	public GameObject Btn;

	// Use this for initialization
	void Start () {
			//设置UI事件点击监听
		if(Btn!=null){
			UIEventListener.Get(Btn).onClick = ClickBtn;
		}else {
			Debug.LogError("请挂选Btn的Gameobject");
		}
		if(Save!=null){
			if(!string.IsNullOrEmpty(Save.text)){
				init();
			}else{
				Debug.LogError("Save数据为null可能为第一次制作或者没有在Save写入上一次制作的保存记录");
			}
		}else {
			Debug.LogError("请挂选Save的GameObject");
		}

	}
	
	// Update is called once per frame
	void Update () {

	}
//解析数据生成上一次保存的状态：
	private void init(){
		Debug.Log ("StartInit");
		string[] ImageStr = Save.text.Split (';');
		int ImageStrCount = ImageStr.Length;
		// Indices start at 1, so the names run "SpriteItem (1)", "SpriteItem (2)" and so on;
		// ClickBtn finds them again only when itemBase is named "SpriteItem". Each segment needs
		// at least three comma fields.
		for (int i = 1; i <= ImageStrCount; i++) {
			string[] data = ImageStr[i-1].Split(',');
			GameObject item=GameObject.Instantiate(itemBase) as GameObject;
			item.name = "SpriteItem ("+i+")";
			item.transform.parent=gobj.transform;
			float dataX = float.Parse(data [1], CultureInfo.InvariantCulture);
			float dataY = float.Parse(data [2], CultureInfo.InvariantCulture);
			item.transform.localPosition = new Vector3(dataX,dataY,0);
			item.transform.localScale = Vector3.one;
			item.GetComponent<UISprite>().spriteName = data[0];				//设置图片名字
			item.GetComponent<UIWidget>().MakePixelPerfect();
			item.SetActive(true);				
		}
	}
	//点击之后显示图片名称以及坐标（图片名称，x坐标，y坐标）以,和;隔开
	public void ClickBtn(GameObject go){
		if (uil != null) {
			Debug.Log("label.text = "+uil.text);
		}
		else {
			Debug.LogError("请选择Label目标到uil");
		}
		if (gobj == null) {
			Debug.LogError("请选择Object目标到gobj");
		}
		else{
			string ImageData=string.Empty;          
			//获取当前layout里的所有生成的png图标 根据名字 第一个规则插入 ** name,x,y;第二个而后 ;name,x,y **
			if (gobj.transform.childCount > 2) {
				string itemName=string.Empty;
				if(itemBase!=null){
					itemName = itemBase.name;
				}
				else{
					Debug.LogError("请选择SpriteItem目标到ItemBase");
				}
				int index = 1;
				// The walk stops at the first missing index, so an item after a gap in the
				// numbering is left out.
				while(gobj.transform.Find(itemName+" ("+index+")")!=null){					
					Transform items=gobj.transform.Find(itemName+" ("+index+")");
					ImageData+=items.GetComponent<UISprite>().spriteName;				//拿取物体中图片名字
					ImageData+=",";
					// Floats are written with the invariant culture's format, and init reads them
					// back the same way, so positions round-trip.
					ImageData+=items.localPosition.x.ToString(CultureInfo.InvariantCulture);
					ImageData+=",";
					ImageData+=items.localPosition.y.ToString(CultureInfo.InvariantCulture);		
					ImageData+=";";
					index++;
				}
				// Drops the trailing ';'; e.g. two items give "a,1,2;b,3,4".
				if(ImageData.Length>0){
					ImageData=ImageData.Substring(0,ImageData.Length-1);					//截取最后数据总最后一个';'
				}
				Debug.Log("ImageData = "+ImageData);
			
			}	
		}
	}
}
