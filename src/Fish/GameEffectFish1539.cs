/*
 * Runs the death sequence of boss 1539. 3.5 s after death, the model is loaded at y 600 and
 * dropped to 0 over 2 s with a DOTween move. At 7 s the model effect, the skill animation, camera
 * effects, ball panel, counter and fight music start together. The extended round loads a
 * self-removing effect that triggers the explosion, spawns fake coins from 2 s on and destroys the
 * model. The shared screen effect is loaded once into the base class's static field.
 */
using DG.Tweening;
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1539 : GameEffectBossBaseRole
    {
        GameObject modelPrefab;
        Animator modelAnimator;
        protected override void Init()
        {
            base.Init();
            if (GameEffectBossBase.screenEffect == null)
            {
                GameEffectBossBase.screenEffect = Asset.LoadPrefab(transform.parent, "effect", "effect_pingmu_1539");
            }
        }

        protected override void _DieEventRound()
        {
            // Two independent sequences run on this object. The 7 s one uses modelAnimator, which
            // the 3.5 s one loads; _ModelEffect checks it for null.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(7f),
                GAction.CallFunc(() =>
                {
                    _ModelEffect();
                    _CarrierBallPanel();
                    _CounterEffect(transform);
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                })));
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3.5f),
                GAction.CallFunc(() =>
                {
                    Audio.PlayEffect("boss_1539_move");

                    modelPrefab = Asset.LoadPrefab(transform, "effect", "1539_model_prefab");
                    modelPrefab.transform.localPosition = new Vector3(0, 600, 0);
                    modelPrefab.transform.DOLocalMoveY(0, 2f).SetEase(Ease.OutSine);
                    modelAnimator = modelPrefab.GetComponentInChildren<Animator>();
                })));
        }

        /// <summary>
        /// The base model effect runs first; then the model cross-fades to skill1 over 0.2 s, the
        /// camera plays its clip and Root3D zooms.
        /// </summary>
        protected override void _ModelEffect()
        {
            base._ModelEffect();
            if (modelAnimator != null)
                modelAnimator.CrossFade("skill1", 0.2f);
            cameraEffectAnimator.Play("1539_skill_1");
            CameraScaleEffect();
        }

        /// <summary>
        /// FakeCoin cap: each call adds 0.2, and calls stop once the timer exceeds 3, giving about
        /// 15 coins over about 3 s.
        /// </summary>
        float fakeCoinTime = 3f;
        float fakeCoinTimer = 0;
        /// <summary>
        /// Counts a round and loads the extend effect, which explodes after extendExplodeTime and
        /// removes itself at extendRoundTime total. It returns null, so the effect is not handed to
        /// the caller, and the model is destroyed at once.
        /// </summary>
        protected override GameObject _ExtendModelEffect()
        {

            roundCounter++;

            GameObject go = Asset.LoadPrefab(transform, "effect", extendEffectPrefab);
            go.RunAction(GAction.Sequence(
                GAction.DelayTime(extendExplodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(extendRoundTime - extendExplodeTime),
                GAction.RemoveSelf()
                ));

            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.CallFunc(() =>
                {
                    FakeCoin();
                })
                ));


            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
            CameraScaleEffect2();
            if (modelPrefab != null)
            {
                Destroy(modelPrefab);
            }
            return null;
        }


        /// <summary>
        /// Spawns one coin ring at a random point within half the screen size on each axis and
        /// re-invokes itself every 0.2 s until the cap is passed.
        /// </summary>
        void FakeCoin()
        {
            if (fakeCoinTimer > fakeCoinTime)
                return;
            fakeCoinTimer += 0.2f;

            float width = Screen.width * 0.5f;
            float height = Screen.height * 0.5f;
            float posX = Random.Range(-width, width);
            float posY = Random.Range(-height, height);
            Vector2 pos = new Vector2(posX, posY);
            GameEffectFakeCoin.Inst().PlayRandomPosRingSingle(seatId, pos, 0f, false, true);
            Invoke("FakeCoin", 0.2f);
        }

        protected override void PlayEndEffect()
        {
            base.PlayEndEffect();

            // After the base end effect, fades the model over 0.5 s and removes it.
            if (modelPrefab != null)
            {
                modelPrefab.RunAction(GAction.Sequence(GAction.BlendTo(0.5f, 0),
                    GAction.RemoveSelf()));
            }
        }

        /// <summary>
        /// Timed with the explosion: after explodeTime, shakes the screen, zooms Root3D to 1.5 in
        /// 0.1 s, then back to 1 over 1.2 s.
        /// </summary>
        protected void CameraScaleEffect()
        {
            GameObject root3D = GameObject.Find("Root3D");
            root3D.RunAction(
                    GAction.Sequence(
                     GAction.DelayTime(explodeTime),
                     GAction.CallFunc(() => { GameEffect.inst.ScreenShakeCustomize(2, 0.3f); }),
                    GAction.ScaleTo(0.1f, 1.5f, 1.5f),
                    GAction.ScaleTo(1.2f, 1, 1)
                        ));
        }
        /// <summary>
        /// Only a screen shake 2 s later; Root3D's scale is left unchanged.
        /// </summary>
        protected void CameraScaleEffect2()
        {
            GameObject root3D = GameObject.Find("Root3D");
            root3D.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.CallFunc(() => { GameEffect.inst.ScreenShakeCustomize(3, 0.15f); })
                ));
        }
    }
}
