using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Receives the events that an animation clip calls on its object and passes them on: a
    /// clip's end calls Finish, a clip's mark calls CallBack. CallBack also shows the objects of
    /// list; an entry lost when its object was replaced is found again by the path of Paths
    /// under the object named in Parents.
    /// </summary>
    public class AnimationEventListener : MonoBehaviour
    {
        public delegate void VoidDelegate();
        public delegate void GameObjectDelegate(GameObject go);

        public VoidDelegate finish;
        public GameObjectDelegate callBack;
        public List<GameObject> list = new List<GameObject>();
        public List<string> Parents = new List<string>();
        public List<string> Paths = new List<string>();

        public static AnimationEventListener Get(GameObject go)
        {
            AnimationEventListener listener = go.GetComponent<AnimationEventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<AnimationEventListener>();
            }
            return listener;
        }

        /// <summary>Notes where each object of list sits (its top object and the path under it).</summary>
        public void InitPath()
        {
            Parents.Clear();
            Paths.Clear();
            foreach (GameObject go in list)
            {
                if (go == null)
                {
                    Parents.Add(string.Empty);
                    Paths.Add(string.Empty);
                    continue;
                }
                Transform t = go.transform;
                string path = t.name;
                while (t.parent != null && t.parent.parent != null)
                {
                    t = t.parent;
                    path = t.name + "/" + path;
                }
                Parents.Add(t.parent != null ? t.parent.name : t.name);
                Paths.Add(t.parent != null ? path : string.Empty);
            }
        }

        public void Finish()
        {
            if (finish != null)
            {
                finish();
            }
        }

        public void CallBack()
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go = list[i];
                if (go == null && i < Parents.Count && i < Paths.Count)
                {
                    GameObject parent = GameObject.Find(Parents[i]);
                    Transform t = parent == null ? null : Paths[i].Length == 0 ? parent.transform : parent.transform.Find(Paths[i]);
                    go = t != null ? t.gameObject : null;
                    list[i] = go;
                }
                if (go != null)
                {
                    go.SetActive(true);
                }
            }
            if (callBack != null)
            {
                callBack(gameObject);
            }
        }
    }
}
