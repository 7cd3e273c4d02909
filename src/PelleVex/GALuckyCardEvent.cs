/*
 * Builds a shuffling, flipping lucky card from a card GameObject, and sorts each award into a size
 * level that picks which icon the card shows. GALuckyCardEvent finds its child objects by fixed
 * names when it is constructed and keeps their active state in step with the card's face. Shuffle
 * spins the card out to shufflePositionVar and back, then starts a random drift, turns on the idle
 * effect and lets the card be clicked. Flipping is driven by the "turncard" animation, whose
 * callback component calls ChangeFrontOrBack. SetAwardUI fills in the award that is revealed when
 * the card turns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using XLua;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Holds one award's type and count, and the display level worked out from them.
    /// </summary>
    public class GALuckyCardAwardInfo
    {
        public GAAwardType typeVar;
        public int countVar;
        public AwardCountLevel levelVar;

        public GALuckyCardAwardInfo(GAAwardType type, int count)
        {
            typeVar = type;
            countVar = count;
            // The level is computed only here, so changing countVar later leaves levelVar as it
            // was.
            levelVar = getAwardCountLevel();
        }

        /// <summary>
        /// Maps the count to a level using thresholds that depend on the type; a type with no case
        /// here keeps Null.
        /// </summary>
        AwardCountLevel getAwardCountLevel()
        {
            AwardCountLevel level = AwardCountLevel.Null;
            switch (typeVar)
            {
                case GAAwardType.Bean:
                    // Bean: 0–4999 gives Level1 and 5000–19999 gives Level2; anything else falls
                    // to Level3. For example, 12000 gives Level2.
                    if (countVar >= 0 && countVar < 5000)
                        level = AwardCountLevel.Level1;
                    else if (countVar >= 5000 && countVar < 20000)
                        level = AwardCountLevel.Level2;
                    else
                        level = AwardCountLevel.Level3;
                    break;
                case GAAwardType.Crab:
                    // Crab: 0–9 gives Level1 and 10–49 gives Level2; anything else gives Level3,
                    // so 50 gives Level3.
                    if (countVar >= 0 && countVar < 10)
                        level = AwardCountLevel.Level1;
                    else if (countVar >= 10 && countVar < 50)
                        level = AwardCountLevel.Level2;
                    else
                        level = AwardCountLevel.Level3;
                    break;
                case GAAwardType.PhoneFees:
                    // PhoneFees has only two levels: 0–4 gives Level1 and anything else gives
                    // Level2, which matches the two icons setPhoneFees switches.
                    if (countVar >= 0 && countVar < 5)
                        level = AwardCountLevel.Level1;
                    else
                        level = AwardCountLevel.Level2;
                    break;
            }

            return level;
        }

        public override string ToString()
        {
            // Fields are joined with two spaces, for example "Bean  12000  Level2".
            return typeVar.ToString() + "  " + countVar.ToString() + "  " + levelVar.ToString();
        }
    }

    /// <summary>
    /// Wraps one card GameObject; it is a plain class, so its coroutines and per-frame updates run
    /// through Main.instance and Main.updateEvent.
    /// </summary>
    public class GALuckyCardEvent
    {
        /// <summary>
        /// Root object; every child lookup in init is made relative to it.
        /// </summary>
        public GameObject cardVar;

        private GameObject bgRootVar;
        private GameObject frontVar;
        private GameObject backVar;
        private GameObject commonEffectVar;
        private GameObject commonLightVar;
        private GameObject particleVar;
        private GameObject huawenVar;

        private GameObject clickEffectVar;
        private GameObject boomlightVar;
        private GameObject clickLightVar;

        private GameObject awardRootVar;
        private GameObject beanVar;
        private GameObject crabVar;
        private GameObject phoneFeesVar;

        private TweenPosition tPositionVar;
        private TweenRotation tRotationVar;
        /// <summary>
        /// The drift target currently tweened to; each setNewPosition step starts from it.
        /// </summary>
        private Vector3 positionVar;
        /// <summary>
        /// Home position captured at construction; shuffle returns here and drift is clamped to
        /// within delta of it.
        /// </summary>
        private Vector3 originalPositionVar;
        private float x;
        /// <summary>
        /// Half-width of the square the drift moves on, in local units.
        /// </summary>
        private float delta = 4;
        private float pi = Mathf.PI;
        /// <summary>
        /// Tracks which of front/back is shown; ChangeFrontOrBack toggles it.
        /// </summary>
        private bool isFrontFace = true;

        /// <summary>
        /// Set only by onClick; nothing here clears it.
        /// </summary>
        public bool isSelected = false;
        /// <summary>
        /// Must be set before Shuffle, which tweens to it and back.
        /// </summary>
        public Vector3 shufflePositionVar;
        public Action onShuffleFinishVar;
        /// <summary>
        /// Both sound delegates are invoked in shuffleInCoroutine with no null check, so they must
        /// be assigned before Shuffle.
        /// </summary>
        public Action playShuffleSound1Var;
        public Action playShuffleSound2Var;

        public GALuckyCardEvent(GameObject card)
        {
            cardVar = card;
            init();
        }

        /// <summary>
        /// Each child is found by exact name; if one is missing, Find returns null and the
        /// .gameObject access throws. Everything except bg and front starts inactive.
        /// </summary>
        void init()
        {
            
            // Clicks stay off until the shuffle finishes and enableBoxCollider runs.
            cardVar.GetComponent<BoxCollider>().enabled = false;

            bgRootVar = cardVar.transform.Find("bg").gameObject;
            bgRootVar.SetActive(true);
            frontVar = bgRootVar.transform.Find("front").gameObject;
            frontVar.SetActive(true);
            backVar = bgRootVar.transform.Find("back").gameObject;
            backVar.SetActive(false);

            commonEffectVar = cardVar.transform.Find("commonEffect").gameObject;
            commonEffectVar.SetActive(false);
            commonLightVar = commonEffectVar.transform.Find("commonLight").gameObject;
            commonLightVar.SetActive(false);
            particleVar = commonEffectVar.transform.Find("Particle System").gameObject;
            particleVar.SetActive(false);
            huawenVar = commonEffectVar.transform.Find("huawen").gameObject;
            huawenVar.SetActive(false);


            clickEffectVar = cardVar.transform.Find("clickEffect").gameObject;
            clickEffectVar.SetActive(false);
            boomlightVar = clickEffectVar.transform.Find("boomlight").gameObject;
            boomlightVar.SetActive(false);
            clickLightVar = clickEffectVar.transform.Find("clickLight").gameObject;
            clickLightVar.SetActive(false);

            awardRootVar = cardVar.transform.Find("item").gameObject;
            awardRootVar.SetActive(false);
            beanVar = awardRootVar.transform.Find("kuailedou").gameObject;
            beanVar.SetActive(false);
            crabVar = awardRootVar.transform.Find("pangxie").gameObject;
            crabVar.SetActive(false);
            phoneFeesVar = awardRootVar.transform.Find("huafei").gameObject;
            phoneFeesVar.SetActive(false);

            // Resets every tint to white; setCardColor can dim the card later.
            setCardColor(new Color(1f, 1f, 1f));

            tPositionVar = cardVar.GetComponent<TweenPosition>();
            tRotationVar = cardVar.GetComponent<TweenRotation>();
            // positionVar starts at home, so the first drift step is measured from there.
            originalPositionVar = cardVar.transform.localPosition;
            positionVar = originalPositionVar;

            isFrontFace = true;
            // Registers the face swap on the animation callback component, so each "turncard" play
            // that reaches that callback flips the face.
            cardVar.GetComponent<GALuckyCardOnAnimCallBack>().onTurnHalfCallBack = ChangeFrontOrBack;
        }

        public void SetCallBackOnTurnFinish(Action action)
        {
            // Stored on the same callback component as the half-turn hook, and it replaces any
            // earlier action.
            cardVar.GetComponent<GALuckyCardOnAnimCallBack>().onTurnFinishCallBack = action;
        }

        public void SetCallBackOnShuffleFinish(Action action)
        {
            onShuffleFinishVar = action;
        }

        public void Shuffle()
        {
            // Runs on Main.instance, so the sequence continues even though this object is not a
            // MonoBehaviour.
            Main.instance.StartCoroutine(shuffleInCoroutine());
        }

        IEnumerator shuffleInCoroutine()
        {
            // A random 0.5–0.7 s start delay keeps several cards from moving in lockstep.
            float sec = UnityEngine.Random.Range(0.5f, 0.7f);
            yield return new WaitForSeconds(sec);

            playShuffleSound1Var();
            float durationFirst = UnityEngine.Random.Range(0.2f, 0.4f);

            // Out leg: from home to shufflePositionVar while spinning 720° on Z, with both tweens
            // sharing one random 0.2–0.4 s duration.
            tPositionVar.from = originalPositionVar;
            tPositionVar.to = shufflePositionVar;
            tPositionVar.duration = durationFirst;
            tPositionVar.ResetToBeginning();
            tPositionVar.PlayForward();
            tRotationVar.from = new Vector3(0f, 0f, 0f);
            tRotationVar.to = new Vector3(0f, 0f, 720f);
            tRotationVar.duration = durationFirst;
            tRotationVar.ResetToBeginning();
            tRotationVar.PlayForward();

            // Fixed 1 s wait measured from the start of the out leg, so the card rests at the
            // shuffle position for 0.6–0.8 s.
            yield return new WaitForSeconds(1f);

            playShuffleSound2Var();
            float durationSecond = UnityEngine.Random.Range(0.2f, 0.4f);
            // Back leg mirrors the out leg with a fresh random duration, and the wait below
            // matches it so the next steps run on arrival.
            tPositionVar.from = shufflePositionVar;
            tPositionVar.to = originalPositionVar;
            tPositionVar.duration = durationSecond;
            tPositionVar.ResetToBeginning();
            tPositionVar.PlayForward();
            tRotationVar.from = new Vector3(0f, 0f, 0f);
            tRotationVar.to = new Vector3(0f, 0f, 720f);
            tRotationVar.duration = durationSecond;
            tRotationVar.ResetToBeginning();
            tRotationVar.PlayForward();
            yield return new WaitForSeconds(durationSecond);

            // Drift, idle effect and clicking start only after the card is home, because drift
            // tweens from positionVar, which equals home at this point.
            Move();
            enableCommonEffect();
            enableBoxCollider();

            // The finish action fires once and is then cleared, so a later Shuffle needs
            // SetCallBackOnShuffleFinish again.
            if (onShuffleFinishVar != null)
            {
                onShuffleFinishVar();
                onShuffleFinishVar = null;
            }

            yield break;
        }

        void enableBoxCollider()
        {
            cardVar.GetComponent<BoxCollider>().enabled = true;
        }

        public void DisableBoxCollider()
        {
            cardVar.GetComponent<BoxCollider>().enabled = false;
        }

        void enableCommonEffect()
        {
            commonEffectVar.SetActive(true);
            commonLightVar.SetActive(true);
            huawenVar.SetActive(true);
            particleVar.SetActive(true);
        }

        public void DisableCommonEffect()
        {
            // Only the root is deactivated; the children stay active until enableCommonEffect
            // turns them on together with the root.
            commonEffectVar.SetActive(false);
        }

        /// <summary>
        /// Marks the card chosen, starts the flip and swaps the idle effect for the click burst;
        /// the award itself appears when the flip callback runs ChangeFrontOrBack.
        /// </summary>
        public void onClick()
        {
            isSelected = true;
            cardVar.GetComponent<Animation>().Play("turncard");
            commonEffectVar.SetActive(false);
            clickEffectVar.SetActive(true);
            boomlightVar.SetActive(true);
        }

        public void PlayHighSpeedLight()
        {
            clickLightVar.SetActive(true);
        }

        public void TurnBack()
        {
            // A random 0.1–0.5 s delay staggers cards that are turned together.
            Main.instance.StartCoroutine(delayTurn(UnityEngine.Random.Range(0.1f, 0.5f)));
        }

        IEnumerator delayTurn(float sec)
        {
            yield return new WaitForSeconds(sec);

            cardVar.GetComponent<Animation>().Play("turncard");
        }

        /// <summary>
        /// Turning away from the front shows the back with huawen and hides the award; turning back
        /// shows the front with the award root active.
        /// </summary>
        public void ChangeFrontOrBack()
        {
            if (isFrontFace)
            {
                backVar.SetActive(true);
                frontVar.SetActive(false);
                huawenVar.SetActive(true);
                awardRootVar.SetActive(false);
                isFrontFace = false;
            }
            else
            {
                backVar.SetActive(false);
                frontVar.SetActive(true);
                huawenVar.SetActive(false);
                awardRootVar.SetActive(true);
                isFrontFace = true;
            }
        }

        /// <summary>
        /// Shows the award root directly, without a flip.
        /// </summary>
        public void EnableAward()
        {
            awardRootVar.SetActive(true);
        }

        /// <summary>
        /// Activates exactly one of the three award nodes and fills it in. It does not activate
        /// awardRootVar, which ChangeFrontOrBack or EnableAward do.
        /// </summary>
        public void SetAwardUI(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.typeVar)
            {
                case GAAwardType.Bean:
                    beanVar.SetActive(true);
                    crabVar.SetActive(false);
                    phoneFeesVar.SetActive(false);
                    setBean(awardInfo);
                    break;
                case GAAwardType.Crab:
                    beanVar.SetActive(false);
                    crabVar.SetActive(true);
                    phoneFeesVar.SetActive(false);
                    setCrab(awardInfo);
                    break;
                case GAAwardType.PhoneFees:
                    beanVar.SetActive(false);
                    crabVar.SetActive(false);
                    phoneFeesVar.SetActive(true);
                    setPhoneFees(awardInfo);
                    break;
            }
        }

        /// <summary>
        /// With a Null level the icons keep their previous state, but the label is still written.
        /// </summary>
        void setBean(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.levelVar)
            {
                case AwardCountLevel.Null:
                    break;
                case AwardCountLevel.Level1:
                    beanVar.transform.Find("icon0").gameObject.SetActive(true);
                    beanVar.transform.Find("icon1").gameObject.SetActive(false);
                    beanVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level2:
                    beanVar.transform.Find("icon0").gameObject.SetActive(false);
                    beanVar.transform.Find("icon1").gameObject.SetActive(true);
                    beanVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level3:
                    beanVar.transform.Find("icon0").gameObject.SetActive(false);
                    beanVar.transform.Find("icon1").gameObject.SetActive(false);
                    beanVar.transform.Find("icon2").gameObject.SetActive(true);
                    break;
            }
            // Label is the count followed by a fixed suffix, for example "12000" plus the suffix.
            beanVar.transform.Find("Label").gameObject.GetComponent<UILabel>().text = awardInfo.countVar.ToString() + "快乐豆";
        }

        void setCrab(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.levelVar)
            {
                case AwardCountLevel.Null:
                    break;
                case AwardCountLevel.Level1:
                    crabVar.transform.Find("icon0").gameObject.SetActive(true);
                    crabVar.transform.Find("icon1").gameObject.SetActive(false);
                    crabVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level2:
                    crabVar.transform.Find("icon0").gameObject.SetActive(false);
                    crabVar.transform.Find("icon1").gameObject.SetActive(true);
                    crabVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level3:
                    crabVar.transform.Find("icon0").gameObject.SetActive(false);
                    crabVar.transform.Find("icon1").gameObject.SetActive(false);
                    crabVar.transform.Find("icon2").gameObject.SetActive(true);
                    break;
            }
            // Suffix text comes from the text manager entry with that ID.
            crabVar.transform.Find("Label").gameObject.GetComponent<UILabel>().text = awardInfo.countVar.ToString() + GATextManager.Instance.GetByID("260009");
        }

        void setPhoneFees(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.levelVar)
            {
                case AwardCountLevel.Null:
                    break;
                case AwardCountLevel.Level1:
                    phoneFeesVar.transform.Find("icon0").gameObject.SetActive(true);
                    phoneFeesVar.transform.Find("icon1").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level2:
                    phoneFeesVar.transform.Find("icon0").gameObject.SetActive(false);
                    phoneFeesVar.transform.Find("icon1").gameObject.SetActive(true);
                    break;
            }
            // Only icon0/icon1 exist in this switch because PhoneFees levels stop at Level2.
            phoneFeesVar.transform.Find("Label").gameObject.GetComponent<UILabel>().text = awardInfo.countVar.ToString() + "元 话费";
        }

        /// <summary>
        /// Tints both faces and all three award nodes, including hidden ones, so a later reveal
        /// uses the same color.
        /// </summary>
        public void setCardColor(Color color)
        {
            frontVar.GetComponent<UITexture>().color = color;
            backVar.GetComponent<UITexture>().color = color;
            setSingleAwardColor(beanVar, color);
            setSingleAwardColor(crabVar, color);
            setSingleAwardColor(phoneFeesVar, color);
        }

        void setSingleAwardColor(GameObject award, Color color)
        {
            award.transform.Find("icon0").gameObject.GetComponent<UITexture>().color = color;
            award.transform.Find("icon1").gameObject.GetComponent<UITexture>().color = color;
            // The empty catch lets an award node without an icon2 child pass, so the Label below
            // still gets tinted.
            try
            {
                award.transform.Find("icon2").gameObject.GetComponent<UITexture>().color = color;
            }
            catch
            {
            }
            award.transform.Find("Label").gameObject.GetComponent<UILabel>().color = color;
        }

        public void Move()
        {
            // Adds update to the global per-frame event; a second Move without StopMove adds it
            // twice, and each StopMove removes one.
            Main.updateEvent += update;
        }

        public void StopMove()
        {
            Main.updateEvent -= update;
        }

        /// <summary>
        /// Countdown in seconds to the next drift step; it starts at 0, so the first update steps
        /// at once.
        /// </summary>
        float curFloatSec;
        int curIntSec;

        void update()
        {
            // Trace: 0 minus one frame is below zero, so FloorToInt gives -1 and a step runs; the
            // reset to 2 then takes about 2 s to go negative again, matching the 2 s tween.
            curFloatSec -= Time.deltaTime;
            curIntSec = Mathf.FloorToInt(curFloatSec);

            if (curIntSec < 0)
            {
                setNewPosition();
                curFloatSec = 2;
                curIntSec = 2;
            }
        }

        /// <summary>
        /// Picks a random direction and moves to where that ray meets a square of half-width delta
        /// around the current target, so each step is delta along one axis and up to delta on the
        /// other.
        /// </summary>
        void setNewPosition()
        {
            // Random.Range with floats includes both ends, so the angle is in [0, 2π] and 2π lands
            // in the last branch.
            float posInPi = UnityEngine.Random.Range(0f, 2f) * pi;
            float newX = positionVar.x;
            float newY = positionVar.y;

            // Example: an angle of 0.1π gives x+4 and y+4·tan(0.1π) ≈ y+1.3.
            if (posInPi >= 0f && posInPi <= 0.25f * pi)
            {
                newX = positionVar.x + delta;
                newY = positionVar.y + delta * Mathf.Tan(posInPi);
            }
            else if (posInPi > 0.25f * pi && posInPi <= 0.5f * pi)
            {
                // Near 0.5π the tangent grows very large, so the x offset shrinks toward 0 and the
                // step is almost straight up by delta.
                newX = positionVar.x + delta / Mathf.Tan(posInPi);
                newY = positionVar.y + delta;
            }
            else if (posInPi > 0.5f * pi && posInPi <= 0.75f * pi)
            {
                float interval = posInPi - 0.5f * pi;
                newX = positionVar.x - delta * Mathf.Tan(interval);
                newY = positionVar.y + delta;
            }
            else if (posInPi > 0.75f * pi && posInPi <= pi)
            {
                float interval = pi - posInPi;
                newX = positionVar.x - delta;
                newY = positionVar.y + delta * Mathf.Tan(interval);
            }
            else if (posInPi > pi && posInPi <= 1.25f * pi)
            {
                float interval = posInPi - pi;
                newX = positionVar.x - delta;
                newY = positionVar.y - delta * Mathf.Tan(interval);
            }
            else if (posInPi > 1.25f * pi && posInPi <= 1.5f * pi)
            {
                float tempPi = 1.5f * pi;
                float interval = tempPi - posInPi;
                newX = positionVar.x - delta * Mathf.Tan(interval);
                newY = positionVar.y - delta;
            }
            else if (posInPi > 1.5f * pi && posInPi <= 1.75f * pi)
            {
                float interval = posInPi - 1.5f * pi;
                newX = positionVar.x + delta * Mathf.Tan(interval);
                newY = positionVar.y - delta;
            }
            else
            {
                float interval = 2f * pi - posInPi;
                newX = positionVar.x + delta;
                newY = positionVar.y - delta * Mathf.Tan(interval);
            }

            // Clamping keeps the target inside home ± delta on each axis, so repeated steps cannot
            // wander off.
            if (newX > originalPositionVar.x + delta)
                newX = originalPositionVar.x + delta;
            else if (newX < originalPositionVar.x - delta)
                newX = originalPositionVar.x - delta;
            if (newY > originalPositionVar.y + delta)
                newY = originalPositionVar.y + delta;
            else if (newY < originalPositionVar.y - delta)
                newY = originalPositionVar.y - delta;

            // Each step tweens over 2 s from the previous target, so motion stays continuous.
            if (tPositionVar != null)
            {
                tPositionVar.from = positionVar;
                // Z is set to 0 here rather than taken from the home position.
                tPositionVar.to = new Vector3(newX, newY, 0f);
                tPositionVar.duration = 2f;
                tPositionVar.ResetToBeginning();
                tPositionVar.PlayForward();
            }

            // The new target is recorded even when there is no tween, so the next step starts from
            // it.
            positionVar = new Vector3(newX, newY, 0f);
        }

    }
}
