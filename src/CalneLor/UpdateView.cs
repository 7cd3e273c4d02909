/*
 * Moves the nodes listed in the view's UpdateInfo into the live scene, replacing any node already
 * there with the same name. Cover acts once per instance. It first has every
 * AnimationEventListener under the scene object deskMain rebuild its paths. Then, for each entry,
 * it places the entry's node under the named root and carries over the listener data of the node
 * it replaces. GetAnimationEvent pairs listeners across the two hierarchies by object and parent
 * names.
 */
using PelleVex;
using UnityEngine;

namespace CalneLor


{
    public class UpdateView : GAViewBase
    {
        /// <summary>
        /// Set by the first Cover that finds a view, so later calls return at once.
        /// </summary>
        private bool isCover = false;
        public UpdateView(UIAsset asset)
            : base(asset)
        {

        }
        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        public void Cover()
        {
            if (_view == null)
            {
                return;
            }
            if (isCover)
            {
                return;
            }
            isCover = true;
            GameObject deskMain = GameObject.Find("deskMain");

            // Passing true includes inactive children.
            AnimationEventListener[] deskMainEvents = deskMain.GetComponentsInChildren<AnimationEventListener>(true);
            for (int i = 0; i < deskMainEvents.Length; i++)
            {
                deskMainEvents[i].InitPath();
            }
            UpdateInfo info = _view.GetComponent<UpdateInfo>();
            if (info != null)
            {
                for (int i = 0; i < info.updateDatas.Count; i++)
                {
                    UpdateData date = info.updateDatas[i];
                    GameObject rootNode = GameObject.Find(date.rootNoteName);
                    if (rootNode != null)
                    {
                        //保存原有的位置
                        Vector3 tmpPosition = date.note.transform.localPosition;
                        Quaternion tmpRotation = date.note.transform.localRotation;
                        Vector3 tmpScale = date.note.transform.localScale;

                        Transform rootTrans = null;
                        Transform trans = null;
                        // path is relative to the root node; an empty path means the node is a
                        // direct child of the root.
                        if(date.path != string.Empty)
                        {
                            trans = rootNode.transform.Find(date.path + "/" + date.note.name);
                        }
                        else
                        {
                            trans = rootNode.transform.Find(date.note.name);
                        }
                        if (trans != null)
                        {
                            AnimationEventListener temp = trans.GetComponent<AnimationEventListener>();
                            // The held node takes over list, Parents and Paths from the scene node
                            // it replaces, and gets a listener component added if it has none.
                            if(temp!=null)
                            {
                                AnimationEventListener tempDate = date.note.GetComponent<AnimationEventListener>();
                                if(tempDate == null)
                                {
                                    tempDate = date.note.AddComponent<AnimationEventListener>();
                                }
                                tempDate.list  = temp.list;
                                tempDate.Parents = temp.Parents;
                                tempDate.Paths = temp.Paths;
                            }
                            rootTrans = trans.parent;

                            // Listeners below both nodes, inactive ones included, are paired by
                            // name so that each held child keeps the event data of its scene
                            // counterpart.
                            AnimationEventListener[] allEvents = trans.GetComponentsInChildren<AnimationEventListener>(true);

                            AnimationEventListener[] holdEvents = date.note.GetComponentsInChildren<AnimationEventListener>(true);
                            for(int k = 0;k<holdEvents.Length;k++)
                            {
                               AnimationEventListener aimEvent = GetAnimationEvent(allEvents, holdEvents[k].transform);
                               if(aimEvent != null)
                                {
                                    holdEvents[k].list = aimEvent.list;
                                    holdEvents[k].Parents = aimEvent.Parents;
                                    holdEvents[k].Paths = aimEvent.Paths;
                                }
                            }
                            // Destroy takes effect at the end of the frame, so the node is
                            // detached first; this drops it from the hierarchy at once, so later
                            // Find calls in this loop cannot return it.
                            trans.parent = null;
                            GameObject.Destroy(trans.gameObject);
                        }
                        else
                        {
                            // With no node to replace, the held node goes under root/path.
                            rootTrans = rootNode.transform.Find(date.path);
                        }
                        // Assigning parent keeps the world pose, so the local position, rotation
                        // and scale saved above are written back to keep the node's local layout
                        // under its new parent.
                        date.note.transform.parent = null;
                        date.note.transform.parent = rootTrans;
                        date.note.transform.localPosition = tmpPosition;
                        date.note.transform.localRotation = tmpRotation;
                        date.note.transform.localScale = tmpScale;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first listener whose object name and parent name equal those of trans, or
        /// null if none match. Names are compared, not identity, because the two sets live in
        /// different hierarchies.
        /// </summary>
        AnimationEventListener GetAnimationEvent(AnimationEventListener[] arr, Transform trans)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i].gameObject.name == trans.name && arr[i].gameObject.transform.parent.name == trans.parent.name)
                {
                    return arr[i];
                }
            }
            return null;
        }
    }
}
