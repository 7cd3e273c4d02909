/*
 * Shows and hides per-seat liang markers in two inherited UI trees, _deskInfo and _friend. The
 * constructor fetches the mahjong proxy once. Showing reads each player's real kou count from that
 * proxy and fills both trees. Hiding clears seats 0 to 3 without consulting the proxy.
 */
using PelleVex;
using UnityEngine;

namespace CalneLor
{
    public class YanShanDeskPlayerInfoView : GADeskPlayerInfoBaseView
    {
        protected YanShanMajongProxy _ysProxy;

        public YanShanDeskPlayerInfoView(Transform root) :
            base(root)
        {
            // `as` yields null if no proxy is registered under this name or it is another type,
            // and SHowLiangInfo needs a non-null proxy.
            _ysProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;
        }

        // 是否是某座在亮倒
        public void SHowLiangInfo()
        {
            Transform tsfm = null;
            Transform panelFrindtmp = null;
            foreach (var item in _ysProxy.PlayerModels)
            {
                // The seat key cast to int names the child path; key 2 looks up "2/liang" under
                // both trees.
                int num = (int)item.Key;
                int koucount = _ysProxy.GetRealKouCount(item.Key);
                // Seats with a count of zero or less are not touched, so a marker shown earlier
                // stays visible until HideLiangInfo runs.
                if (koucount > 0)
                {
                    tsfm = _deskInfo.Find(num + "/liang");
                    tsfm.gameObject.SetActive(true);
                    tsfm.Find("Label").GetComponent<UILabel>().text = koucount.ToString();
                    panelFrindtmp = _friend.Find(num + "/liang");
                    panelFrindtmp.gameObject.SetActive(true);
                    panelFrindtmp.Find("Label").GetComponent<UILabel>().text = koucount.ToString();
                    GameObject liangTmp = panelFrindtmp.Find("liang").gameObject;
                    GameObject minggandTmp = panelFrindtmp.Find("kou").gameObject;

                    // Both icons are switched off first. Then the proxy-wide IsAnKou and IsMingKou
                    // flags turn on "kou" and "liang", and these flags are the same for every
                    // seat. Both icons can end up visible.
                    liangTmp.SetActive(false);
                    minggandTmp.SetActive(false);
                    if (_ysProxy.IsAnKou)
                    {
                        minggandTmp.SetActive(true);
                    }

                    if (_ysProxy.IsMingKou)
                    {
                        liangTmp.SetActive(true);
                    }
                }
            }
        }

        public void HideLiangInfo()
        {
            // A fixed range of four seats, independent of how many entries PlayerModels holds.
            for (int num = 0; num < 4; num++)
            {
                if (_deskInfo != null)
                {
                    Transform tsfm = _deskInfo.Find(num + "/liang");
                    tsfm.gameObject.SetActive(false);
                }

                if (_friend != null)
                {
                    Transform panelFrindtmp = _friend.Find(num + "/liang");
                    panelFrindtmp.gameObject.SetActive(false);
                }
            }
        }

    }
}
