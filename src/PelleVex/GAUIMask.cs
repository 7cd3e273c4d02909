/*
 * Manages a shared full-screen NGUI mask that blocks the UI while any named lock is held.
 * Func_Load creates it once, hidden, at alpha 255. Func_Lock records each key with a requested
 * panel depth and shows the mask. Func_UnLock removes a key and then either hides the mask or
 * lowers the depth to the highest remaining request.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
	public class GAUIMask
	{
		private static GAUIMask _instanceVar;
		
		public static GAUIMask InstanceVar
		{
			get
			{
				if(_instanceVar == null)
				{
					_instanceVar = new GAUIMask();
				}
				
				return _instanceVar;
			}
		}

		GameObject _maskVar;
		UIPanel _panelVar;
		UITexture _textureVar;

		Dictionary<string, int> _maskDictVar = new Dictionary<string, int>();
        float _delayVar;
		
		public void Func_SetMaskAlpha(byte alpha = 200){
			_textureVar.color = new Color32(255, 255, 255, alpha);
		}
		/// <summary>Depths a lock can be asked for by name; Default is the depth of Func_Lock(key).</summary>
		public enum MaskType
		{
			Default = 5
		}

		public void Func_Lock (string key, MaskType type)
		{
			Func_Lock (key, (int)type);
		}

		public void Func_Lock (string key)
		{
			Func_Lock (key, 5);
		}

        public void Func_Lock (string key, int index)
		{
			if(!_maskDictVar.ContainsKey(key))
            {
                _maskDictVar.Add(key, index);
            }

            // Depth only rises while locks overlap, except for the first lock, which sets it
            // outright so no depth lingers from earlier locks. For example, locks at 10 then 5
            // keep depth 10. A repeated key keeps its first stored depth but may still raise the
            // panel.
            if (_panelVar.depth < index || _maskDictVar.Count == 1)
            {
                _panelVar.depth = index;
            }
			_maskVar.SetActive(true);
		}
		
		public void Func_UnLock (string key){
			if (_maskDictVar.ContainsKey(key)) {
				_maskDictVar.Remove(key);
			}
			else
			{
				// Unknown keys return early, leaving depth and visibility untouched.
				return;
			}
			
			if(_maskDictVar.Count == 0)
			{
				_maskVar.SetActive(false);
			}
			else
			{
                // Recomputes the highest stored depth starting from 0. For example, removing the
                // 10 lock from {10, 5} sets depth to 5.
                int _depthVar = 0;
                foreach(var v in _maskDictVar.Values)
                {
                    if (v > _depthVar)
                        _depthVar = v;
                }
                if (_panelVar.depth != _depthVar)
                {
                    _panelVar.depth = _depthVar;
                }
            }
		}
		
		public void Func_ForceUnLock (){
			_maskVar.SetActive(false);
			_maskDictVar.Clear();
		}

		public void Func_Load ()
		{
			if (_maskVar == null)
			{
                _maskVar = GameObject.Instantiate(Resources.Load<GameObject>("mask/Res_mas_k")) as GameObject;
                _maskVar.transform.parent = Main.instance.common.transform;
			    _panelVar = _maskVar.GetComponent<UIPanel>();
			    _textureVar = _maskVar.transform.Find("Texture").GetComponent<UITexture>();
			    _maskVar.SetActive(false);
				Func_SetMaskAlpha(255);
			}
		}

        public bool IsExitsKey(string key)
        {
            if (_maskDictVar.ContainsKey(key))
                return true;
            
            return false;
        }

        void Func_UpdateMask()
        {

        }

        public void Func_ShowLocks()
        {
            if(_maskDictVar.Count > 0)
            {
                foreach(string key in _maskDictVar.Keys)
                {
     
                }
            }
        }
    }
}
