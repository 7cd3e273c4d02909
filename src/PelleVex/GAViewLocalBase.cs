/*
 * Adopts a screen that already exists in the scene instead of downloading it. Func_Show finds the
 * active object by name. Func_PostProcess then resets its shaders, fonts and layers, configures
 * its UIRoot, parents it under Main and raises loadFinish. Later shows only toggle the object and
 * raise loadFinish again, while hide and destroy act on the object or record a flag when it is
 * missing.
 */
using UnityEngine;
using XLua;

namespace PelleVex{
	[GAHotfix]
	public class GAViewLocalBase 
	{
		protected GameObject _view;

		protected string _url;
		protected bool _enable=true;
		protected bool _valid=true;
		private int _version = -1;
		private string _name = string.Empty;

		public event System.Action loadFinish;

        public GAViewLocalBase(string url, string name, int version)
        {
			_url = url;
			_version = version;
			_name = name;
		}

		public GAViewLocalBase(UIAsset asset) 
		{
			this._url = asset.Url;
			this._version = asset.Version;
			this._name = asset.Name;
		}

		public virtual void Func_Show()
		{
			this.Func_Show(true);
		}

		/// <summary>
		/// Makes sure every label has a font. A label with neither font gets the title bitmap font
		/// if its name ends in "_TF" or it is tagged "Font", and the game TrueType font otherwise.
		/// A label whose TrueType font is named differently from the game font, and that has no
		/// bitmap font, is switched to the title bitmap font. Popup lists are filled only when they
		/// have no font and are tagged "Font".
		/// </summary>
		void Func_ResetFont(GameObject view)
		{
			view.layer = 5;
			Func_SetLayer(view.transform);
			
			// Passing true includes inactive children, so hidden parts of the screen are fixed as
			// well.
			UILabel[] labels = view.GetComponentsInChildren<UILabel>(true);
			for (int i=0; i<labels.Length; i++) {
				if (labels[i].trueTypeFont == null) {
					if (labels[i].bitmapFont == null) {
						if (labels [i].name.EndsWith ("_TF") || labels [i].tag.Equals ("Font")) {
							labels [i].bitmapFont = GAGameFont.InstanceVar.titleFontVar;
						} else {
							labels [i].trueTypeFont = GAGameFont.InstanceVar.fontVar;
						}
					}
				} else if (!labels[i].trueTypeFont.name.Equals(GAGameFont.InstanceVar.fontVar.name) && labels[i].bitmapFont == null)
				{
					labels[i].trueTypeFont = null;
					labels[i].bitmapFont = GAGameFont.InstanceVar.titleFontVar;
					
				}
			}
			
			UIPopupList[] lists = view.GetComponentsInChildren<UIPopupList>(true);
			for (int i=0; i<lists.Length; i++) {
				if (lists[i].trueTypeFont == null && lists[i].bitmapFont == null && lists[i].tag.Equals ("Font"))
				{
					lists[i].trueTypeFont = GAGameFont.InstanceVar.fontVar;
				}
			}
		}
		
		/// <summary>
		/// Recurses depth-first; enumerating a Transform yields only its direct children, so the
		/// caller sets the root's own layer.
		/// </summary>
		void Func_SetLayer(Transform root) {
			foreach (Transform child in root) {
				child.gameObject.layer = 5;
				Func_SetLayer(child);
			}
		}

		public virtual void Func_Show( bool enable )
		{
			if(_view == null) {
				_enable = enable;
				_valid=true;
                // GameObject.Find returns only active objects, so a screen left inactive in the
                // scene comes back null and is not shown.
                _view = GameObject.Find(_name);
                if (_view != null)
                {
                    this.Func_PostProcess();
                }
            }
			else {
				_view.SetActive(enable);
				this.Func_ReInit();
			}
			
		}

		protected void Func_PostProcess()
		{
            Main.instance.ResetShader(_view);
            Func_ResetFont(_view);
            Debug.Log("InitView---------start--------" + _view.name);
            this.Func_InitView();
			Main.instance.ResetUIRoot(_view);
			Debug.Log ("InitView---------end--------"+_view.name);
			if(loadFinish != null) 
			{
				loadFinish();
			}
		}


		protected void Func_ReInit()
		{
			if(loadFinish != null) {
				loadFinish();
			}
		}
        

        protected virtual void Func_InitView()
		{
            Debug.Log("ViewLocalBase-----InitView");
            UIRoot uiroot;
            uiroot = _view.GetComponent<UIRoot>();
            if (uiroot != null)
            {
                // Scales to a constrained 1136x640 design size that fits height only, so the
                // visible width varies with aspect ratio.
                uiroot.scalingStyle = UIRoot.Scaling.Constrained;
                uiroot.manualWidth = 1136;
                uiroot.manualHeight = 640;
                uiroot.fitHeight = true;
                uiroot.fitWidth = false;
            }
            _view.name=_name;
			this._view.transform.parent = Main.instance.transform;
			if(!_enable){
				Func_Hide();
			}			
			if(!_valid){
				Func_Destroy();
			}else{	
				// With no downloader here, unused assets are released through Resources instead.
				Resources.UnloadUnusedAssets();
			}
		}


		public float Func_ResetView(float offset)
		{
			return 0f;
		}
		

		public virtual void Func_Hide()
		{
			if(_view != null)
			{
				_view.SetActive(false);
			}
			else
			{
				_enable = false;
			}
		}


		public virtual void Func_Destroy()
		{
			
			if(_view != null)
			{
				Object.DestroyImmediate(_view , true);
			}
			else
			{
				_valid = false;
			}
            _view = null;
        }
	}

}
