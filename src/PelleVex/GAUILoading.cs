/*
 * Manages one shared NGUI loading overlay. Func_Load instantiates the prefab once under Main's
 * common object and caches its Texture, Label and Click children, and the methods that touch them
 * assume it has run. Func_Show and Func_Hide keep a list of keys so the overlay stays up until the
 * last requester hides it. Showing and hiding also toggle input blocking through InputMng and
 * Main's timeout check. The same prefab hosts a click effect, a progress label refreshed each
 * frame from GALoadWebTexture, and a Drag child that carries a dragged object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelleVex
{
	public class GAUILoading
	{
        private static GAUILoading _instanceVar;

        public static GAUILoading InstanceVar
        {
            get
            {
                if (_instanceVar == null)
                {
                    _instanceVar = new GAUILoading();
                }

                return _instanceVar;
            }
        }

		private GameObject loadingVar;
		private GameObject texVar;
		/// <summary>
		/// Keys of callers that currently want the overlay shown. A key appears at most once, so
		/// showing twice with the same key needs only one hide.
		/// </summary>
		private List<string> _loadingListVar = new List<string>();
		private UILabel labelVar;
		private GameObject clickVar;

		private GAUILoading()
		{
		}
		
		//是否处于锁住的状态
		public bool IsLock
		{
			get
			{
				if (_loadingListVar != null) {
					if(_loadingListVar.Count == 0)
						return false;
					else
						return true;
				}
				return false;
			}
		}
		//是否是显示的状态
		public bool isActiveVar {
			get{
				if (loadingVar != null){
					// Visibility is read from the Texture child, because Func_Load leaves the root
					// active and only the children are toggled.
					return texVar.activeSelf;
				}
				return false;
			}
		}		
		public void Func_SetActive(bool flag){
			if (loadingVar != null){
				texVar.SetActive(flag);
                if (flag)
                {
                    // Input is stopped and restarted under this class's type name, so each Stop
                    // here is paired with a Start under the same key.
                    InputMng.instance.Stop(GetType().Name);
                }
                else
                {
                    InputMng.instance.Start(GetType().Name);
                }
			}
		}	
		public void Func_Show(string key){
            Func_Show(key, 100);
		}

        UIPanel _panelVar;
        public void Func_Show(string key, int depth)
        {
            if (!_loadingListVar.Contains(key))
            {
                _loadingListVar.Add(key);
            }

            // _panelVar is set only by Func_Load. The depth of the latest call wins even if an
            // earlier key asked for a higher one.
            _panelVar.depth = depth;

            Func_SetActive(true);

            Main.instance.StartTimeOutCheck();
        }

		public void Func_Hide(string key){
			if (_loadingListVar.Contains(key)){
				_loadingListVar.Remove(key);
			}
			// The overlay hides only when no key remains. The timeout check is still stopped on
			// every call, even while other keys keep the overlay up.
			if (_loadingListVar.Count == 0){
				Func_Reset();
			}

            Main.instance.StopTimeOutCheck();
        }
		public bool Func_Have(string key){
			return _loadingListVar.Contains(key);
		}
		public bool HaveLoading{
			get{
				if (_loadingListVar.Count>0){
					return true;
				}else{
					return false;
				}		
			}
		}
		
		public void Func_Load(){
			if (loadingVar == null){
                loadingVar = GameObject.Instantiate(Resources.Load<GameObject>("loading/Res_loadin_g")) as GameObject;
                loadingVar.transform.parent = Main.instance.common.transform;
                Main.instance.ResetUIRoot(loadingVar);
                loadingVar.SetActive(true);
			    _panelVar = loadingVar.GetComponent<UIPanel>();
                clickVar = loadingVar.transform.FindChild("Click").gameObject;
                clickVar.SetActive(false);
                texVar = loadingVar.transform.FindChild("Texture").gameObject;
                texVar.SetActive(false);

                labelVar = loadingVar.transform.Find("Label").GetComponent<UILabel>();
                labelVar.gameObject.SetActive(false);
			}
		}

        public void Func_SetClickEffect(bool state)
        {
            clickVar.SetActive(state);
        }

        public void Func_ClickEffect(float x,float y)
        {
            clickVar.SetActive(false);
            clickVar.transform.localPosition = new Vector3(x, y, 0);
            clickVar.SetActive(true);
        }

        public void Func_ForceHide() {
            Func_Reset();
        }

        public void Func_ShowLodingLable(string msg)
        {
            labelVar.gameObject.SetActive(true);
            labelVar.text = msg;
        }

        void Func_Reset()
        {
            // Empties the label, detaches the progress updater, hides the overlay and drops every
            // key, so Func_ForceHide ends all requests at once.
            Func_ShowLodingLable(string.Empty);

            Main.updateEvent -= Func_Main_updateEvent;
            Func_SetActive(false);
            _loadingListVar.Clear();

            Main.instance.SetTimeOutCheckState(false);
            Main.instance.StopTimeOutCheck();
        }

        public void Func_ShowLoadWebTextureProgress()
        {
            Main.instance.SetTimeOutCheckState(true);

            labelVar.gameObject.SetActive(true);
            // Removing before adding keeps the handler subscribed exactly once if this is called
            // repeatedly.
            Main.updateEvent -= Func_Main_updateEvent;
            Main.updateEvent += Func_Main_updateEvent;
        }

        void Func_Main_updateEvent()
        {
            labelVar.text = GALoadWebTexture.InstanceVar.Progress + "%";
        }

        GameObject _curGoVar;
        UnityEngine.Vector3 _vec;
        public void Drag(GameObject go, Vector3 vec) {
            _curGoVar = go;
            // The object goes under the prefab's Drag child with its rotation and scale reset.
            // RefreshDrag then moves that Drag parent to x,y, keeping its z, and reapplies the
            // original offset _vec.
            _curGoVar.transform.parent = loadingVar.transform.FindChild("Drag");
            _curGoVar.transform.localEulerAngles = Vector3.zero;
            _curGoVar.transform.localScale = Vector3.one;
            _curGoVar.transform.localPosition = vec;
            _vec = vec;
        }

        public void RefreshDrag(float x,float y) {
            if (_curGoVar == null) {
                return;
            }
            _curGoVar.transform.parent.localPosition =new Vector3(x,y, _curGoVar.transform.parent.localPosition.z);
            _curGoVar.transform.localPosition = _vec;
        }

        public void DragOut() {
           if(_curGoVar != null)
           {
                // The dragged object is destroyed, not returned to its former parent.
                GameObject.DestroyImmediate(_curGoVar);
                _curGoVar = null;
           }
        }
     }
}
