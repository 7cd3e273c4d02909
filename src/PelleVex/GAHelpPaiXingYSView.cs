/*
 * Shows a help page whose label text and sprite layout come from text-table entries, using the
 * friend-table entries when the type is "friendtable" and the default ones otherwise. The first
 * call clones a hidden template object into a container named "yanshan" under the scroll view. It
 * then fills that container with sprites built from a "name,x,y;name,x,y" entry. Later calls find
 * the container by name and only reactivate it. Func_Del_child destroys the container and its
 * sprites, so the next Func_ShowUI builds it again.
 */
using UnityEngine;

namespace PelleVex
{
    public class GAHelpPaiXingYSView : GAViewBase
    {
        private UILabel uilVar;

        private GameObject goVar;

        private GameObject goImageVar;

        private GameObject goTemp_createVar;

        public GAHelpPaiXingYSView(UIAsset asset)
            : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        public void Func_ShowUI(string sType)
        {
            if (_view == null)
            {
                return;
            }
            _view.SetActive(true);
            string id = "390004";
            if (sType.Equals("friendtable"))
            {
                id = "390000";
            }
            string byId = GATextManager.Instance.GetByID(id);
            _view.transform.Find("Pai/ScrollView/Label").GetComponent<UILabel>().text = byId;
            goVar = _view.transform.Find("Pai/ScrollView/Object").gameObject;
            goVar.SetActive(false);
            // The lookup is by child name, so a container left by an earlier call is reused as it
            // is, whichever type built it; the type passed now changes only the label text.
            if (_view.transform.Find("Pai/ScrollView/yanshan") == null)
            {
                goTemp_createVar = (Object.Instantiate(goVar) as GameObject);
                goTemp_createVar.name = "yanshan";
                goTemp_createVar.transform.parent = _view.transform.Find("Pai/ScrollView");
                goTemp_createVar.transform.localPosition = new Vector3(0f, 241f, 0f);
                goTemp_createVar.transform.localScale = Vector3.one;
                goTemp_createVar.SetActive(true);
                goImageVar = _view.transform.Find("Pai/ScrollView/SpriteItem").gameObject;
                string id2 = "390005";
                if (sType.Equals("friendtable"))
                {
                    id2 = "390001";
                }
                string byId2 = GATextManager.Instance.GetByID(id2);
                // Each ';'-separated segment needs at least three comma fields: the sprite name,
                // then x and y as integer text, because Convert.ToInt32 parses them; e.g.
                // "a,10,-20" puts sprite "a" at (10, -20).
                string[] array = byId2.Split(';');
                int num = array.Length;
                for (int i = 0; i < num; i++)
                {
                    string[] array2 = array[i].Split(',');
                    GameObject gameObject = Object.Instantiate(goImageVar) as GameObject;
                    gameObject.transform.parent = goTemp_createVar.transform;
                    int x = System.Convert.ToInt32(array2[1]);
                    int y = System.Convert.ToInt32(array2[2]);
                    gameObject.transform.localPosition = new Vector3(x, y, 0f);
                    gameObject.transform.localScale = Vector3.one;
                    gameObject.name = string.Empty + i;
                    gameObject.GetComponent<UISprite>().spriteName = array2[0];
                    // MakePixelPerfect resizes the widget to the sprite that is now set, so it has
                    // to run after the sprite name is assigned.
                    gameObject.transform.GetComponent<UISprite>().MakePixelPerfect();
                    gameObject.SetActive(true);
                }
            }
            else
            {
                _view.transform.Find("Pai/ScrollView/yanshan").gameObject.SetActive(true);
            }
        }

        public void Func_Del_child()
        {
            if (goTemp_createVar != null)
            {
                if (goTemp_createVar.transform.childCount > 0)
                {
                    // Object.Destroy is deferred to the end of the frame, so childCount does not
                    // shrink during the loop and every index stays valid.
                    for (int i = 0; i < goTemp_createVar.transform.childCount; i++)
                    {
                        GameObject gameObject = goTemp_createVar.transform.GetChild(i).gameObject;
                        Object.Destroy(gameObject);
                    }
                }
                // Clearing the field makes a second call do nothing.
                Object.Destroy(goTemp_createVar);
                goTemp_createVar = null;
            }
        }
    }
}
