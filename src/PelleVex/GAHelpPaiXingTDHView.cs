/*
 * Builds the TDH help content inside a scroll view from localized text. Func_ShowUI writes one
 * text into the label. If no child named tuidaohu exists, it clones an inactive template into that
 * container and places a sprite for each entry of a second text. sType equal to friendtable
 * switches both lookups to alternate text IDs. Func_Del_child removes the container and its
 * sprites, so the following Func_ShowUI call creates them anew.
 */
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 推倒胡
    /// </summary>
    public class GAHelpPaiXingTDHView : GAViewBase
    {
        private UILabel uilVar;

        private GameObject goVar;


        private GameObject goImageVar;
        private GameObject goTemp_createVar;
        /// <summary>
        /// Initializes a new instance of the GAHelpPaiXingTDHView class.
        /// </summary>
        /// <param name="asset">Asset.</param>
        public GAHelpPaiXingTDHView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// 玩法说明信息
        /// </summary>
        public void Func_ShowUI(string sType)
        {
            if (this._view == null)
            {
                return;
            }
            // Activates the panel before the lookups, so the label and container below appear with
            // it.
            _view.SetActive(true);
            string strId = "390014";
            if (sType.Equals("friendtable"))
            {
                strId = "390012";
            }
            string str = GATextManager.Instance.GetByID(strId);

            _view.transform.Find("Pai/ScrollView/Label").GetComponent<UILabel>().text = str;
            goVar = _view.transform.Find("Pai/ScrollView/Object").gameObject;
            // The template itself is kept hidden. Only the container cloned from it is shown, and
            // that clone starts inactive because Instantiate copies this state.
            goVar.SetActive(false);
            if (_view.transform.Find("Pai/ScrollView/tuidaohu") == null)
            {
                goTemp_createVar = GameObject.Instantiate(goVar) as GameObject;
                goTemp_createVar.name = "tuidaohu";
                goTemp_createVar.transform.parent = _view.transform.Find("Pai/ScrollView");
                // The local position and scale are reset after reparenting, because assigning
                // transform.parent preserves the world position and scale.
                goTemp_createVar.transform.localPosition = new Vector3(0, 241, 0);
                goTemp_createVar.transform.localScale = Vector3.one;

                goTemp_createVar.SetActive(true);
                goImageVar = _view.transform.Find("Pai/ScrollView/SpriteItem").gameObject;
                strId = "390015";
                if (sType.Equals("friendtable"))
                {
                    strId = "390013";
                }
                string str1 = GATextManager.Instance.GetByID(strId);
                // Each ';' entry is split into sprite name, x and y. For example, tile,-40,12
                // becomes a child named 0 using sprite tile at local (-40,12). Missing fields or
                // non-integer coordinates make the indexing or Convert.ToInt32 throw.
                string[] sA = str1.Split(';');
                int n = sA.Length;
                // An empty text still splits into one empty entry, so the count is set to zero to
                // avoid parsing it.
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
                    // Children are named by their index within the text, starting at 0.
                    go.name = "" + i;
                    go.GetComponent<UISprite>().spriteName = str2[0];
                    // Called after spriteName is assigned, so the size matches that sprite's
                    // native pixels.
                    go.transform.GetComponent<UISprite>().MakePixelPerfect();
                    go.SetActive(true);
                }
            }
            else
            {
                // The existing container is only reactivated and is not rebuilt. Its sprites stay
                // as created by the first call, whatever sType is now.
                _view.transform.Find("Pai/ScrollView/tuidaohu").gameObject.SetActive(true);
            }
        }

        public void Func_Del_child()
        {
            if (goTemp_createVar != null)
            {
                if (goTemp_createVar.transform.childCount > 0)
                {
                    // Unity's Destroy takes effect at the end of the frame, so childCount stays
                    // fixed while this loop runs and each child is reached.
                    for (int i = 0; i < goTemp_createVar.transform.childCount; i++)
                    {
                        GameObject child = goTemp_createVar.transform.GetChild(i).gameObject;
                        GameObject.Destroy(child);
                    }
                }
                GameObject.Destroy(goTemp_createVar);
                // Clearing the reference makes a second call skip all of this.
                goTemp_createVar = null;
            }
        }


        public void BaseFuncInitView()
        {
            base.Func_InitView();
        }
    }
}
