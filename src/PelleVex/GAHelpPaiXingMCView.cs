/*
 * Fills a help panel's scroll view from localized text. Func_ShowUI sets a label from one text
 * entry. When no container named mengcun exists yet, it also clones a hidden template into that
 * container and adds one sprite for each entry of a second text. Both text IDs depend on whether
 * sType is friendtable. Later calls only reactivate the existing container, and Func_Del_child
 * destroys the container so that the next call builds it again.
 */
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 麻城跑法
    /// </summary>
    public class GAHelpPaiXingMCView : GAViewBase
    {
        private UILabel uilVar;

        private GameObject goVar;

        private GameObject goImageVar;
        private GameObject goTemp_createVar;


        /// <summary>
        /// Initializes a new instance of the GAHelpPaiXingMCView class.
        /// </summary>
        /// <param name="asset">Asset.</param>
        public GAHelpPaiXingMCView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }


        public void Func_ShowUI(string sType)
        {
            if (this._view == null)
            {
                return;
            }
            _view.SetActive(true);
            string strId = "390006";
            if (sType.Equals("friendtable"))
            {
                strId = "390002";
            }
            string str = GATextManager.Instance.GetByID(strId);
            _view.transform.Find("Pai/ScrollView/Label").GetComponent<UILabel>().text = str;
            goVar = _view.transform.Find("Pai/ScrollView/Object").gameObject;
            // The template stays inactive. Clones inherit that inactive state, which is why the
            // container is activated explicitly below.
            goVar.SetActive(false);
            if (_view.transform.Find("Pai/ScrollView/mengcun") == null)
            {
                goTemp_createVar = GameObject.Instantiate(goVar) as GameObject;
                goTemp_createVar.name = "mengcun";
                goTemp_createVar.transform.parent = _view.transform.Find("Pai/ScrollView");
                // Local position and scale are set after reparenting, because assigning
                // transform.parent keeps the world transform.
                goTemp_createVar.transform.localPosition = new Vector3(0, 241, 0);
                goTemp_createVar.transform.localScale = Vector3.one;

                goTemp_createVar.SetActive(true);
                goImageVar = _view.transform.Find("Pai/ScrollView/SpriteItem").gameObject;
                strId = "390007";
                if (sType.Equals("friendtable"))
                {
                    strId = "390003";
                }
                string str1 = GATextManager.Instance.GetByID(strId);
                // Entries are separated by ';' and fields by ','. For example, s1,0,30;s2,-50,30
                // yields children named 0 and 1, showing sprites s1 and s2 at (0,30) and (-50,30).
                // Each entry needs three fields with integer second and third values, otherwise
                // the indexing or Convert.ToInt32 throws.
                string[] sA = str1.Split(';');
                int n = sA.Length;
                // Splitting an empty string still yields one empty entry, so n is forced to zero
                // and no sprites are created.
                if (string.IsNullOrEmpty(str1))
                {
                    n = 0;
                }

                for (int i = 0; i < n; i++)
                {
                    string[] str2 = sA[i].Split(',');
                    GameObject go = GameObject.Instantiate(goImageVar) as GameObject;
                    go.transform.parent = goTemp_createVar.transform;

                    int x = System.Convert.ToInt32(str2[1]);
                    int y = System.Convert.ToInt32(str2[2]);
                    go.transform.localPosition = new Vector3(x, y, 0);
                    go.transform.localScale = Vector3.one;
                    go.name = "" + i;
                    go.GetComponent<UISprite>().spriteName = str2[0];
                    // This runs after spriteName is set, so the sprite takes that sprite's native
                    // pixel size.
                    go.transform.GetComponent<UISprite>().MakePixelPerfect();
                    go.SetActive(true);
                }
            }
            else
            {
                // An existing container is reused exactly as it was built. Its sprites therefore
                // reflect the sType of the call that created it.
                _view.transform.Find("Pai/ScrollView/mengcun").gameObject.SetActive(true);
            }
        }

        public void Func_Del_child()
        {
            if (goTemp_createVar != null)
            {
                if (goTemp_createVar.transform.childCount > 0)
                {
                    // Unity defers Destroy to the end of the frame, so childCount does not change
                    // during the loop and every child is visited.
                    for (int i = 0; i < goTemp_createVar.transform.childCount; i++)
                    {
                        GameObject child = goTemp_createVar.transform.GetChild(i).gameObject;
                        GameObject.Destroy(child);
                    }
                }
                GameObject.Destroy(goTemp_createVar);
                goTemp_createVar = null;
            }
        }


        public void BaseFuncInitView()
        {
            base.Func_InitView();
        }
    }
}
