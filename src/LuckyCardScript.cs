/*
 * Runs the reveal of a lucky card draw held by a GALuckyCardView, which Set must supply first.
 * TurnFrontOtherCards waits, shuffles the award strings, puts the non-chosen awards on the
 * unselected cards and flips them. Each finished flip calls showResult, which counts flips on the
 * view. Once all but the selected card are done, it starts the result sequence on Main.instance.
 * That sequence highlights the chosen card, greys the others, and either passes a bean or crab
 * award to an alert animation or shows the phone-fee alert with its sound. LanternFlash runs an
 * endless alternating light loop whose speed comes from the view's frequencyVar, which the result
 * sequence raises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LuckyCardScript : MonoBehaviour {

    //引用changeScene中的luckyCardShowVar
    private PelleVex.GALuckyCardView lcView;
	
    /// <summary>
    /// TurnFrontOtherCards and LanternFlash read lcView without a null check, so this must run
    /// before them.
    /// </summary>
    public void Set(PelleVex.GALuckyCardView lcView)
    {
        this.lcView = lcView;
    }

    /// <summary>
    /// show result 
    /// </summary>
    public void TurnFrontOtherCards()
    {
        // Started by method name, so renaming turnFrontOtherCardsInCoroutine breaks this at
        // runtime, not at compile time; 0.7 arrives as the delay in seconds.
        StartCoroutine("turnFrontOtherCardsInCoroutine", 0.7f);
    }

    private IEnumerator turnFrontOtherCardsInCoroutine(float sec)
    {
        //将不选择奖品放置到list中
        List<string> list = randomOrder(lcView.itemStrArrVar) ;
        // Remove drops only the first match, so if the selected string appears twice in
        // itemStrArrVar, one copy stays in the pool for the other cards.
        list.Remove(lcView.itemStrSelectedVar);

        yield return new WaitForSeconds(sec);
        // Walks the first ten entries of cardEventArrVar; each unselected card takes the head of
        // the shuffled pool, so the pool needs one entry per unselected card here or list[0]
        // throws.
        for (int i = 0; i < 10; i++)
        {
            if (!lcView.cardEventArrVar[i].isSelected)
            {
                lcView.cardEventArrVar[i].SetAwardUI(getAwardInfo(list[0]));
                list.Remove(list[0]);

                // Registered before the animation plays so the end of this card's turn reaches
                // showResult.
                lcView.cardEventArrVar[i].SetCallBackOnTurnFinish(showResult);
                lcView.cardEventArrVar[i].cardVar.GetComponent<Animation>().Play("turncard");                
            }
        }

        PelleVex.GAAudioClipManager.Instance.PlaySoundStart(49000205u, false);
    }

    /// <summary>
    /// Builds a shuffled copy by inserting each element at a random index from 0 to the current
    /// count, leaving strArr unchanged; for [a, b, c], a takes slot 0, b goes before or after it,
    /// then c picks one of three slots.
    /// </summary>
    private List<string> randomOrder(string[] strArr)
    {
        List<string> toBeRandom = new List<string>(strArr);
        System.Random ran = new System.Random();
        List<string> list = new List<string>();

        foreach(string ss in toBeRandom)
        {
            list.Insert(ran.Next(list.Count + 1), ss);
        }

        return list;
    }

    //show award info according to number
    private PelleVex.GALuckyCardAwardInfo getAwardInfo(string awardStr)
    {
        PelleVex.GAAwardType type = PelleVex.GAAwardType.Bean;
        int count = 0;
        string[] strArr = awardStr.Split('_');
        
        // The part before the first underscore picks the type, and an unmatched prefix keeps the
        // Bean default; "pangxie_3" gives Crab with count 3.
        switch (strArr[0])
        {
            case "kuailedou":
                type = PelleVex.GAAwardType.Bean;
                break;
            case "pangxie":
                type = PelleVex.GAAwardType.Crab;
                break;
            case "huafei":
                type = PelleVex.GAAwardType.PhoneFees;
                break;
        }
        // A string with no underscore makes strArr[1] throw IndexOutOfRangeException, and a
        // non-numeric count makes Convert.ToInt32 throw FormatException.
        count = System.Convert.ToInt32(strArr[1]);
        
        PelleVex.GALuckyCardAwardInfo vo = new PelleVex.GALuckyCardAwardInfo(type, count);
        return vo;
    }

    //every turn finish invokes this method
    private void showResult()
    {
        lcView.readyCardCountVar++;

        // Every card except the selected one flips, so with ten cards the ninth callback starts
        // the result; resetting the counter lets a later round count from zero.
        if (lcView.readyCardCountVar == lcView.cardEventArrVar.Length-1)
        {
            // Runs on Main.instance, so the sequence follows that object's lifetime rather than
            // this component's.
            PelleVex.Main.instance.StartCoroutine(showResultInCoroutine(0.5f)); 
            lcView.readyCardCountVar = 0;
        }
    }

    private IEnumerator showResultInCoroutine(float sec)
    {
        PelleVex.GAAudioClipManager.Instance.PlaySoundStart(49000203u, false);
        yield return new WaitForSeconds(0.05f);

        // lanternFlashInCoroutine rereads frequencyVar at each wait, so the lanterns speed up from
        // their next half-cycle.
        lcView.frequencyVar = 0.17f; //暗卡闪灯频率加快
        foreach (PelleVex.GALuckyCardEvent card in lcView.cardEventArrVar)
        {
            if (card.isSelected)
            {
                card.PlayHighSpeedLight();
            }
            else
            {
                card.setCardColor(new Color(0.5f, 0.5f, 0.5f));
            }
        }

        yield return new WaitForSeconds(sec);
        // The selected string is parsed only after the delay; Bean and Crab go to the animated
        // box, PhoneFees to the alert, and any other type shows nothing.
        PelleVex.GALuckyCardAwardInfo awardInfo = getAwardInfo(lcView.itemStrSelectedVar);

        if (awardInfo.typeVar == PelleVex.GAAwardType.Bean || awardInfo.typeVar == PelleVex.GAAwardType.Crab)
        {
            playLuckBox(awardInfo);
        }
        else if (awardInfo.typeVar == PelleVex.GAAwardType.PhoneFees)
        {
            lcView.alertResultRootVar.SetActive(true);
            // The sound coroutine runs in parallel on Main.instance while this one waits half a
            // second before showing the second alert object.
            PelleVex.Main.instance.StartCoroutine(playShowAwardAtLast());
            yield return new WaitForSeconds(0.5f);
            lcView.alertResultOthersVar.SetActive(true);
        }
    }

    //play luckbox animate
    private void playLuckBox(PelleVex.GALuckyCardAwardInfo awardInfo)
    {
        PelleVex.AwardKinds award = PelleVex.AwardKinds.coin;
        if (awardInfo.typeVar == PelleVex.GAAwardType.Bean)
        {
            award = PelleVex.AwardKinds.coin;
        }
        else if (awardInfo.typeVar == PelleVex.GAAwardType.Crab)
        {
            award = PelleVex.AwardKinds.crab;
        }

        // The award carries executeOnAnimFinish as its finish callback for whoever handles this
        // notification.
        PelleVex.GameFacade.Instance.SendNotification("AlertMediatorplaygetcrabeffect",
             new PelleVex.GAAward(awardInfo.countVar, award, executeOnAnimFinish)); //通知AlertMediator
    }

    private void executeOnAnimFinish()
    {
        // Sent in sequence after the award animation: a role info update, then destroy for the
        // lucky card mediator, then the alert mediator's finish handling.
        PelleVex.GameFacade.Instance.SendNotification("update role info");
        PelleVex.GameFacade.Instance.SendNotification("LuckyCardMediatordestroy");
        PelleVex.GameFacade.Instance.SendNotification("AlertMediatordealfinishcallback");
    }

    private IEnumerator playShowAwardAtLast()
    {
        // Background music is stopped, the award sound plays, and after a fixed 6.373-second wait
        // a background track starts looping.
        if (PelleVex.GAAudioClipManager.Instance.BkSoundIsPlay())//当前BK是否在播放（true）
        {
            PelleVex.GAAudioClipManager.Instance.StopBKSound();//停止播放BK
        }
        PelleVex.GAAudioClipManager.Instance.PlaySoundStart(49000202u, false);//播放开心得到话费的音效

        yield return new WaitForSeconds(6.373f);//等待开心话费音效播放完了
        PelleVex.GAAudioClipManager.Instance.PlayBKSoundStart(49000001u, true); //播放Bk 大厅
    }

    /// <summary>
    /// 灯闪烁效果
    /// </summary>
    public void LanternFlash()
    {
        // The coroutine never ends by itself; it stops only through StopCoroutine or when this
        // GameObject is deactivated or destroyed.
        StartCoroutine("lanternFlashInCoroutine");
    }

    private IEnumerator lanternFlashInCoroutine()
    {
        int count = lcView.lanternArrVar.Length;
        // Each cycle lights even-indexed lanterns and darkens odd ones, waits, then swaps; with
        // four lanterns, 0 and 2 are on, then 1 and 3.
        while (true)
        {
            for (int i = 0; i < count; i++)
            {
                if (i % 2 == 0)
                {
                    lanternSetOn(lcView.lanternArrVar[i]);
                }
                else
                {
                    lanternSetOff(lcView.lanternArrVar[i]);
                }
            }
            
            yield return new WaitForSeconds(lcView.frequencyVar);

            for (int i = 0; i < count; i++)
            {
                if (i % 2 == 0)
                {
                    lanternSetOff(lcView.lanternArrVar[i]);
                }
                else
                {
                    lanternSetOn(lcView.lanternArrVar[i]);
                }
            }
            yield return new WaitForSeconds(lcView.frequencyVar);
        }
    }

    /// <summary>
    /// Toggles the children named on and off; a lantern missing either child makes Find return null
    /// and the call throw, and nothing changes while lcView is null.
    /// </summary>
    private void lanternSetOn(GameObject lantern)
    {
        if (lcView != null)
        {
            lantern.transform.Find("on").gameObject.SetActive(true);
            lantern.transform.Find("off").gameObject.SetActive(false);
        }
    }
    private void lanternSetOff(GameObject lantern)
    {
        if (lcView != null)
        {
            lantern.transform.Find("off").gameObject.SetActive(true);
            lantern.transform.Find("on").gameObject.SetActive(false);
        }
    }
}
