/*
 * Plays a short head-change animation for one seat of a card-game desk view, and resets every
 * seat's head when it is stopped. One component is found on, or added to, the DdzDesk child of
 * GameWorld. Func_Set must give it the desk view before anything else, because every later step
 * uses that view. Func_StartWaitheadScale starts a timed coroutine by name, and
 * Func_StopWaitheadScale cancels it by the same name, then restores each seat's head scale and
 * animator.
 */
using VelneRel;
using PelleVex;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 换头像
    /// </summary>
    public class GAJzdChangeHeroScript : MonoBehaviour
    {
        /// <summary>
        /// Cached component. It stays null while DdzDesk cannot be found, so the next access
        /// retries the lookup.
        /// </summary>
        private static GAJzdChangeHeroScript _instance;
        private VeltaVia.GAJzdDeskBaseView jview;
        /// <summary>
        /// 开始中
        /// </summary>
        void Start()
        {
        }

        void Update()
        {
        }

        /// <summary>
        /// 单例实例
        /// </summary>
        public static GAJzdChangeHeroScript Instance
        {
            get
            {
                if (_instance == null)
                {
                    Transform t = GameObject.Find("GameWorld").transform.Find("DdzDesk");
                    if (t != null)
                    {
                        // Reuses a component already on DdzDesk and adds one only when none is
                        // there, so this path never attaches a second one.
                        _instance = t.GetComponent<GAJzdChangeHeroScript>();
                        if (_instance == null)
                            _instance = t.gameObject.AddComponent<GAJzdChangeHeroScript>();
                        return _instance;
                    }
                    else
                        return null;
                }
                else
                {
                    return _instance;
                }
            }
        }

        /// <summary>
        /// 传相对象
        /// </summary>
        /// <param name="desk"></param>
        public void Func_Set(VeltaVia.GAJzdDeskBaseView desk)
        {
            jview = desk;
        }
        /// <summary>
        /// 开始换头像
        /// </summary>
        /// <param name="site">桌面位置</param> 
        public void Func_StartWaitheadScale(int site)
        {
            // Started by string name because Unity's StopCoroutine(string) only stops coroutines
            // started with that same name, and Func_StopWaitheadScale relies on this.
            StartCoroutine("WaitheadScale", site);
        }
        /// <summary>
        /// 结束换头像
        /// </summary>
        public void Func_StopWaitheadScale()
        {
            StopCoroutine("WaitheadScale");
            jview._changeEffectVar.SetActive(false);
            VeltaVia.GAJzdDeskProxy deskProxy = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as VeltaVia.GAJzdDeskProxy;

            // Resets every seat from 0 to SiteCountVar minus one, not only the animating seat, so
            // _headVar must hold at least SiteCountVar heads.
            for (int i = 0; i < deskProxy.SiteCountVar; i++)
            {
                jview._headVar[i].transform.localScale = Vector3.one;
                jview._headVar[i].GetComponent<Animator>().enabled = false;
            }

        }
        /// <summary>
        /// 换头像动画
        /// </summary>
        /// <param name="site">桌面位置</param>
        /// <returns>时间</returns>
        System.Collections.IEnumerator WaitheadScale(int site)
        {
            // Three steps run 0.25 seconds apart, 0.75 seconds in all. Each step has its own try
            // block, so an exception in one does not stop the later ones.
            yield return new WaitForSeconds(0.25f);
            try
            {
                jview._headVar[site].GetComponent<UISprite>().spriteName = "ddz-513";
                jview._headVar[site].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "dizhu_shiine";
                jview._headVar[site].GetComponent<UISprite>().MakePixelPerfect();
                jview.Func_PlayHeroAnmi(new GADeskInfo(site, VelneRel.AnmiName.bianshen));
            }
            catch { }
            yield return new WaitForSeconds(0.25f);
            try
            {
                jview._changeEffectVar.SetActive(false);
                jview._headVar[site].transform.localScale = Vector3.one;
            }
            catch { }
            yield return new WaitForSeconds(0.25f);
            try
            {
                jview._headVar[site].GetComponent<Animator>().enabled = false;
            }
            catch { }
        }

    }
}
