/*
 * Runs the death sequence of boss 1537 as timed action sequences. After death, a carrier prefab is
 * loaded at the fish's position, spawns a ray effect, scales in, starts the counter, switches to
 * fight music and moves to a fixed depth. Then the model effect runs the explosion and the
 * fish-explosion report. Carrier, counter and round state are inherited and shared by these steps.
 * _DieEventRound starts _CarrierEffect 3.2 s before _ModelEffect, so modelAnimator is normally set
 * by the time it is cross-faded.
 */
using DG.Tweening;
using UnityEngine;
using static SpritesSwapMesh;
namespace Fish
{
    public class GameEffectFish1537 : GameEffectBossBaseRole
    {
        /// <summary>
        /// Found under the carrier in _CarrierEffect; _ModelEffect only cross-fads it to "play"
        /// when it is non-null.
        /// </summary>
        Animator modelAnimator;
        GameObject modelPrefab;

        protected override void Init()
        {
            base.Init();
            // The screen effect lives in a static base-class field, so it loads once under the
            // parent and is reused while it stays non-null.
            if (GameEffectBossBase.screenEffect == null)
            {
                GameEffectBossBase.screenEffect = Asset.LoadPrefab(transform.parent, "effect", "effect_pingmu_1537");
            }
        }
        protected override void _DieEventRound()
        {
            // The position comes from the GameEffectPositionNode child of the fish view. It is
            // multiplied by 100 before it is used as the carrier's local position.
            Vector2 fishPos = fishView.GetComponentInChildren<GameEffectPositionNode>().transform.position;
            // Timeline: at 1.5 s the ball panel and carrier appear; at 4.7 s (1.5 + 3.2) the model
            // effect starts.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    _CarrierBallPanel();
                    _CarrierEffect(fishPos * 100);
                }),
                GAction.DelayTime(3.2f),
                GAction.CallFunc(() =>
                {
                    _ModelEffect();
                })));
        }


        /// <summary>
        /// The carrier starts at zero scale at the restricted fish position. Its sequence places a
        /// drop_ray effect there, waits about 1.13 s and scales to 1 over 0.2 s. After about 0.67 s
        /// more it starts the counter and swaps background music for fight music, then moves over 1
        /// s with cubic ease-out. The carrier sound plays at once, not at the end of the sequence.
        /// </summary>
        protected override void _CarrierEffect(Vector2 _fishPos)
        {
            Vector3 fishPos = new Vector3(_fishPos.x, _fishPos.y, 0);
            Vector3 endPos = new Vector3(0, 0, -400f);


            carrierGo = Asset.LoadPrefab(transform, "effect", effectPrefab);
            // On a failed load the method stops early, and modelAnimator and carrierAni keep
            // whatever values they had before.
            if (carrierGo == null)
            {
                Debug.LogWarning("carrierGo == null :" + fishId);
                return;
            }
            modelAnimator = carrierGo.GetComponentInChildren<Animator>();
            // carrierAni and modelAnimator receive the same Animator instance.
            carrierAni = carrierGo.GetComponentInChildren<Animator>();
            if (carrierAni == null)
                Debug.LogWarning("carrierGo.animator == null");
            //修改3D物体y轴位置显示
            Vector3 fishPosRestrcit = _CarrierEffectPositionRestrcit(fishPos);

            carrierGo.transform.localPosition = fishPosRestrcit;
            // Zero scale hides the carrier until the ScaleTo step in the sequence below.
            carrierGo.transform.localScale = Vector3.zero;

            carrierGo.RunAction(GAction.Sequence(
                GAction.CallFunc(() =>
                {
                    GameObject go = Asset.LoadPrefab(transform, "effect", "drop_ray");
                    // Returning here only skips placing the ray; the remaining steps of the
                    // carrier sequence still run.
                    if (go == null)
                    {
                        Debug.LogWarning("drop_ray == null : " + fishId);
                        return;
                    }
                    go.transform.localPosition = fishPosRestrcit;
                }),
                GAction.DelayTime(1.1333333f),
                GAction.ScaleTo(0.2f, 1f, 1f, 1f),
                GAction.DelayTime(0.6666667f),
                GAction.CallFunc(() =>
                {
                    _CounterEffect(transform);
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                }),
                GAction.MoveTo(1f, endPos).Ease(EaseType.CubicOut))
                );
            Audio.PlayEffect("boss_" + fishView.fishResId + "_carrier");
        }

        /// <summary>
        /// Increments roundCounter, then schedules the explosion after explodeTime and the
        /// fish-explosion report explodeFishDieDelayTime after that. OnModelEffectFinish is called
        /// immediately, while both delayed steps are still pending.
        /// </summary>
        protected override void _ModelEffect()
        {
            Debug.Log("1537   _DieEventRound   2");
            roundCounter++;

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                }))
            );
            OnModelEffectFinish();
            GameEffect.inst.ScreenShakeCustomize(2.3f, 0.05f);
            if (modelAnimator != null)
                modelAnimator.CrossFade("play", 0.3f);
            CameraEffect();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        /// <summary>
        /// Each explosion plays the awake explode effect and advances the counter display by one
        /// NumberAdd call.
        /// </summary>
        protected override void _ExplodeEffect()
        {
            _AwakeExplodeEffect();
            counterGo.NumberAdd();
        }

        /// <summary>
        /// Cap for FakeCoin: each call adds 0.2 to the timer, and calls stop once the timer exceeds
        /// 5, giving about 25 coins over about 5 s.
        /// </summary>
        float fakeCoinTime = 5f;
        float fakeCoinTimer = 0;
        /// <summary>
        /// Extended final round. It counts a round, loads the extend effect as a popup and returns
        /// it, or returns null if loading failed; the counter is already incremented in that case.
        /// The carrier is destroyed. The popup loads a second model effect at 5.4 s and removes
        /// itself. At 6.2 s fake coins play at the fish position. At 7.2 s the explosion and report
        /// run, the black mask is dismissed and the second model fades out over 1 s.
        /// </summary>
        protected override GameObject _ExtendModelEffect()
        {

            roundCounter++;

            GameObject go = UIPopup.Load("effect", extendEffectPrefab);

            if (go == null)
            {
                return null;
            }

            if (carrierGo != null)
            {
                Object.Destroy(carrierGo);
            }
            // Captured by the lambdas. It stays null unless the popup's 5.4 s step ran and the
            // load succeeded, and only then is the fade at 7.2 s applied.
            GameObject modelGo2 = null;
            go.RunAction(GAction.Sequence(
                GAction.DelayTime(5.4f),
                GAction.CallFunc(() => { modelGo2 = Asset.LoadPrefab(transform, "effect", "huohu_jilifankui_02_2"); }),
                GAction.RemoveSelf()
                ));

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(6.2f),
                GAction.CallFunc(() =>
                {
                    GameEffectFakeCoin.Inst().PlayFishPos(seatId, 5, 4, false, false);
                }),
                GAction.DelayTime(1),
                GAction.CallFunc(() => { _ExplodeEffect(); _CaleExplodeFish(); }),
                GAction.CallFunc(() =>
                {
                    DisPlayBlackMask();
                    if (modelGo2 != null)
                    {
                        modelGo2.RunAction(GAction.BlendTo(1, 0));
                    }
                })
                ));


            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
            return go;
        }

        /// <summary>
        /// Spawns one coin ring at a random point within half the screen size on each axis from the
        /// centre. It re-invokes itself by name every 0.2 s until the timer passes fakeCoinTime.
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

        /// <summary>
        /// Root3D is looked up by name on each call. It is scaled to 0.9 over 2.5 s, jumps to 2 in
        /// 0.1 s, then returns to 1 over 1.5 s. The stronger shake at 2.3 s lands just before the
        /// jump.
        /// </summary>
        protected override void CameraEffect()
        {
            GameObject root3D = GameObject.Find("Root3D");

            root3D.RunAction(GAction.Sequence(

                GAction.ScaleTo(2.5f, .9f, .9f),
                GAction.ScaleTo(0.1f, 2, 2).Ease(EaseType.CubicOut),
                GAction.ScaleTo(1.5f, 1, 1)
                ));

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2.3f),
                GAction.CallFunc(() => { GameEffect.inst.ScreenShakeCustomize(2f, 0.15f); })
                ));

        }
        void CameraEffect02()
        {
        }

        /// <summary>
        /// Announces the awake event, switches fight music to the awake track after 0.5 s, and
        /// calls PlayScreenEffect by name after 0.7 s.
        /// </summary>
        protected override void PlayAwakeEffect()
        {
            EventCenter.Trigger("boss_awake", fishId);
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(.5f),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger("special_game_music_end", fightMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
                })
                ));
            Invoke("PlayScreenEffect", .7f);

        }
        protected override void PlayEndEffect()
        {
            base.PlayEndEffect();

            // After the base end effect, fades the carrier to transparent over 0.5 s and then
            // removes it.
            if (carrierGo != null)
            {

                carrierGo.RunAction(GAction.Sequence(GAction.BlendTo(0.5f, 0),
                    GAction.RemoveSelf()));
            }
        }
        /// <summary>
        /// The empty override means boss events routed here have no effect for this boss.
        /// </summary>
        protected override void OnEventBOSSEvent(params object[] arr)
        {
        }
    }
}
