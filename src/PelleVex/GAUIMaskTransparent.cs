/*
 * Keeps a second instance of the mask prefab, renamed MaskTransparent, with near-zero texture
 * alpha so it blocks input while staying practically invisible. The constructor loads it. Unlike
 * GAUIMask, it holds no keys, so a single Func_UnLock hides it however many Func_Lock calls came
 * before.
 */
using UnityEngine;

namespace PelleVex
{
    public class GAUIMaskTransparent
    {
        GameObject _maskVar;
        UIPanel _panelVar;
        UITexture _textureVar;

        private static GAUIMaskTransparent _instanceVar;

        public static GAUIMaskTransparent InstanceVar
        {
            get
            {
                if (_instanceVar == null)
                {
                    _instanceVar = new GAUIMaskTransparent();
                }

                return _instanceVar;
            }
        }
        public GAUIMaskTransparent()
        {
            Func_Load();
        }
        public void Func_Load()
        {
            if (_maskVar == null)
            {
                _maskVar = GameObject.Instantiate(Resources.Load<GameObject>("mask/Res_mas_k")) as GameObject;
                _maskVar.name = "MaskTransparent";
                _maskVar.transform.parent = Main.instance.common.transform;
                _panelVar = _maskVar.GetComponent<UIPanel>();
                _textureVar = _maskVar.transform.Find("Texture").GetComponent<UITexture>();
                _textureVar.alpha = 0.003f;
                _maskVar.SetActive(false);
            }
        }

        /// <param name="depth">depth规范： mask 5，通用对话框固定  10</param>
        public void Func_Lock(int depth)
        {
            // The depth is set on every call, so the last caller decides it.
            _panelVar.depth = depth;
            _maskVar.SetActive(true);
        }

        public void Func_UnLock()
        {
            _maskVar.SetActive(false);
        }
    }
}
