using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Plays the landlord head change on the Dou Di Zhu table (the "DdzDesk" object under
    /// "GameWorld"): three 0.25 s steps, landlord sprite and transform clip, effect hidden and
    /// scale reset, Animator off.
    /// </summary>
    public class GADdzChangeHeroScript : MonoBehaviour
    {
        private static GADdzChangeHeroScript _instance;
        private VelneRel.GADdzDeskView dview;

        public static GADdzChangeHeroScript Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject world = GameObject.Find("GameWorld");
                    Transform t = world != null ? world.transform.Find("DdzDesk") : null;
                    if (t == null)
                    {
                        return null;
                    }
                    _instance = t.GetComponent<GADdzChangeHeroScript>();
                    if (_instance == null)
                    {
                        _instance = t.gameObject.AddComponent<GADdzChangeHeroScript>();
                    }
                }
                return _instance;
            }
        }

        /// <summary>The desk whose heads change; set before start or stop.</summary>
        public void Set(VelneRel.GADdzDeskView desk)
        {
            dview = desk;
        }

        public void Func_StartWaitheadScale(int site)
        {
            StartCoroutine("WaitheadScale", site);
        }

        public void Func_StopWaitheadScale()
        {
            StopCoroutine("WaitheadScale");
            if (dview == null)
            {
                return;
            }
            dview._changeEffectVar.SetActive(false);
            foreach (GameObject head in dview._headVar)
            {
                if (head != null)
                {
                    head.transform.localScale = Vector3.one;
                    head.GetComponent<Animator>().enabled = false;
                }
            }
        }

        System.Collections.IEnumerator WaitheadScale(int site)
        {
            yield return new WaitForSeconds(0.25f);
            try
            {
                dview._headVar[site].GetComponent<UISprite>().spriteName = "ddz-513";
                dview._headVar[site].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "dizhu_shiine";
                dview._headVar[site].GetComponent<UISprite>().MakePixelPerfect();
                dview.Func_PlayHeroAnmi(new VelneRel.GADeskInfo(site, VelneRel.AnmiName.bianshen));
            }
            catch { }
            yield return new WaitForSeconds(0.25f);
            try
            {
                dview._changeEffectVar.SetActive(false);
                dview._headVar[site].transform.localScale = Vector3.one;
            }
            catch { }
            yield return new WaitForSeconds(0.25f);
            try
            {
                dview._headVar[site].GetComponent<Animator>().enabled = false;
            }
            catch { }
        }
    }
}
