/*
 * Stages and runs the bomb bonus for boss 1540. The die event schedules the score panels, a black
 * mask, a VS banner and a prefab holding two animated models. Each round of shaking and attacking
 * schedules the next through OnModelEffectFinish, which compares roundCounter with round and
 * awakeRound and picks another normal round, the extended finale or the miss ending. Only the
 * owning seat or its robot sends the explode request. The round results come back in
 * OnEventBossRound, which starts the inherited rolling panel and this class's own score text, and
 * Update animates that text every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

namespace Fish
{
	public class GameEffectFish1540 : GameEffectBossBase
	{
		//模型动画
		private Animator effectAnimator_moyuan;
		/// <summary>
		/// InitEffect fills both animators from the first and second Animator under the loaded
		/// prefab. Every round method plays on both, so InitEffect has to run before the first
		/// round.
		/// </summary>
		private Animator effectAnimator_eyu;

		private GameObject modelPrefab;
		private GameObject effectGoPrefab;
		private GameObject blackMaskGo;
		private GameObject carrierBallPanel2;
		/// <summary>
		/// This is the TextMesh inside carrierBallPanel2 that DealScoreText rewrites on every frame
		/// of a roll.
		/// </summary>
		private TextMesh gainText;

		/// <summary>
		/// isRolling gates DealScoreText. scoreTimer counts up to floatNumberTime, and preGain is
		/// the start of the next roll, so each roll carries on from the last shown total.
		/// </summary>
		private bool isRolling;
		private float scoreTimer;
		private long preGain;

		/// <summary>
		/// This sets the duration of each roll for both the local text and the inherited panel.
		/// _ModelEffectExtend raises it to 7 s so the final roll lasts longer.
		/// </summary>
		private float floatNumberTime = 2f;
		/// <summary>
		/// Displayed gains are divided by this value. _DieEventRound replaces the default with the
		/// multiple of the weapon that made the catch.
		/// </summary>
		private int catchWeaponMultiple = 100;

		/// <summary>
		/// This counts finished rolls and is compared with awakeRound to choose the large final
		/// pulse.
		/// </summary>
		private int scoreTextCounter;

        protected override void Init()
		{
            base.Init();

            bigWinDelayTime = 2f;
            screenEdgeEffect = "effect_1540_pingmu";
			// If the found object has no Camera, the method returns before cameraEffectAnimator is
			// assigned.
			GameObject cameraEffectUI = GameObject.Find("Camera_PerspectiveEffect");
			if (cameraEffectUI != null)
			{
				cameraEffect = cameraEffectUI.GetComponent<Camera>();
				if (cameraEffect == null)
				{
					return;
				}
				cameraEffectAnimator = cameraEffect.GetComponent<Animator>();
			}
		}

		protected override void _DieEventRound()
		{
			catchWeaponMultiple = Config.GetWeapon(catchWeaponId).multiple;

			Vector3 modelPos_fish1540 = GameView.inst.GetFishPosUI(fishId);
			
			//播放提示特效
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(1.5f),//炸弹果冻鱼生成略慢
					GAction.CallFunc(()=>
					{
						// The timeline runs as follows: at 1.5 s the panels and mask appear; at
						// 3.5 s the models load and the VS banner plays, destroyed 5 s later; at 6
						// s the first round starts and the music switches to the fight track.
						_CarrierBallPanel();
						_CarrierBallPanel2();
						PlayBlackMask();
					}),
					GAction.DelayTime(2f),
					GAction.CallFunc(()=>
					{
						// This must come before _ModelEffect, because it assigns the animators the
						// rounds play on.
						InitEffect();
					}),
					GAction.CallFunc(()=>
					{
						GameObject effect = Asset.LoadPrefab(transform, "effect", "ui_my_vs_ey");
						GameObject.Destroy(effect, 5f);
						Audio.PlayEffect("boss_1540_bonus_ui_vs");
					}),
					GAction.DelayTime(2.5f),
					GAction.CallFunc(()=>
					{
						_ModelEffect();
						PlayScreenEffect();
						EventCenter.Trigger("special_game_music_end", bgMusic, "");
						EventCenter.Trigger("special_game_music_begin", fightMusic);
					})
				)
			);
			//模型震动效果和界面震动
			FishViewFlash();
			//每一回合切换已觉醒回合数
			awakeRound++;
			// When the increment leaves awakeRound at 1, it is reset to round + 2. For example,
			// round 4 gives 6, the value that OnModelEffectFinish and DealScoreText compare
			// against.
			if (awakeRound == 1)
			{
				awakeRound = (int)round + 2; //尚未觉醒回合数
			}
		}

		private void InitEffect(){
			Debug.Log("1540  InitEffect");
			modelPrefab = Asset.LoadPrefab(transform, "effect", "1540_prefab");
			// The indices follow the hierarchy order of GetComponentsInChildren, so the prefab
			// needs at least two Animators in this order.
			effectAnimator_moyuan = modelPrefab.GetComponentsInChildren<Animator>()[0];
			effectAnimator_eyu = modelPrefab.GetComponentsInChildren<Animator>()[1];
			cameraEffectAnimator.Play("1540_enter");
		}

		private void FishViewFlash(){
			if (fishView != null)
			{
				// The cast only gives a usable reference when fishView is a FishView1538.
				FishView1538 fishView1538 = fishView as FishView1538;
				// The fish's bone animation is frozen at 0.1 s. At 1.3 s it resumes at 1.5× speed,
				// and the view is reparented under this effect with its model scale set to 100 and
				// its local position multiplied by 100.
				gameObject.RunAction(
					GAction.Sequence(
						GAction.DelayTime(0.1f),
						GAction.CallFunc(()=>
						{
							fishView1538.animatorBone.speed = 0f;
						}),
						GAction.DelayTime(1.2f),
						GAction.CallFunc(()=>
						{
							fishView1538.animatorBone.speed = 1.5f;
							fishView1538.transform.SetParent(transform);
							fishView1538.model.transform.localScale = Vector3.one*100;
							fishView1538.model.transform.localPosition*=100;
						})
					)
				);
			}
		}

		protected override void OnModelEffectFinish()
		{
			// Example with round 3 and awakeRound 3: at counter 1 another _ModelEffect is
			// scheduled, and at counter 2 the extended finale. With awakeRound 5, counter 2 leads
			// to _ModelEffectEnd. Invoke resolves these methods by name string, so renaming one
			// silently breaks the chain.
			if(roundCounter == round-1 && roundCounter ==(awakeRound - 1))
			{
				base.Invoke("_ModelEffectExtend",6f);
			}else if(roundCounter < round-1)
			{
				base.Invoke("_ModelEffect",6f);
			}else
			{
				base.Invoke("_ModelEffectEnd", 6f);
			}
		}

		protected override void _ModelEffect()
		{
			// The counter rises before OnModelEffectFinish reads it at the end. That call
			// schedules the next round 6 s after this one starts, while this round's actions are
			// still playing.
			roundCounter++;
			float shakeTime = UnityEngine.Random.Range(2f, 3f);
			effectAnimator_moyuan.Play("shake_1");
			effectAnimator_eyu.Play("shake_1");
			cameraEffectAnimator.Play("1540_shake");
			// This sequence shakes for a random 2–3 s, then plays shake_3, and 0.6 s later plays
			// the attack and swaps in the attack effect.
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(shakeTime),
					GAction.CallFunc(()=>
					{
						effectAnimator_moyuan.Play("shake_3");
						effectAnimator_eyu.Play("shake_3");
						cameraEffectAnimator.CrossFade("1540_shake_over",0.2f);
					}),
					GAction.DelayTime(0.6f),
					GAction.CallFunc(()=>
					{
						effectAnimator_moyuan.Play("attack");
						effectAnimator_eyu.Play("attack");
						cameraEffectAnimator.Play("1540_attack");
						
						Audio.PlayEffect("boss_1540_bonus_hit");

						// Destroying the previous effect keeps only one attack effect alive across
						// rounds.
						if(effectGoPrefab)Destroy(effectGoPrefab);
						effectGoPrefab = Asset.LoadPrefab(transform, "effect", "effect_1540_01");
					})
				)
			);

			// This uses the same shakeTime as the sequence above, so the explode request and
			// screen shake always land 0.7 s after the attack starts.
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(shakeTime+1.3f),
					GAction.CallFunc(()=>
					{
						GameEffect.inst.ScreenShakeCustomize(2f, 0.1f);
						_CaleExplodeFish();
					})
				)
			);
			
			OnModelEffectFinish();
			Audio.PlayEffect("boss_1540_bonus_start");
		}

		/// <summary>
		/// This finale does not call OnModelEffectFinish, so the round chain ends here. Its banner
		/// plays at shakeTime + 0.8 s and the skill at shakeTime + 2.1 s. The cleanup runs 14 s
		/// later, followed by a 1 s fade.
		/// </summary>
		private void _ModelEffectExtend()//炸弹炸完
		{
			roundCounter++;
			effectAnimator_moyuan.Play("shake_1");
			effectAnimator_eyu.Play("shake_1");
			cameraEffectAnimator.Play("1540_shake");
			
			Audio.PlayEffect("boss_1540_bonus_start");
			float shakeTime = UnityEngine.Random.Range(2f, 3f);
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(shakeTime),
					GAction.CallFunc(()=>
					{
						effectAnimator_moyuan.Play("shake_3");
						effectAnimator_eyu.Play("shake_3");
						cameraEffectAnimator.Play("1540_shake_over");
					}),
					GAction.DelayTime(0.8f),
					GAction.CallFunc(()=>
					{
						Audio.PlayEffect("boss_1540_bonus_ui_cruel");
						GameObject effect = Asset.LoadPrefab(transform, "effect", "ui_my_vs_ey_violent");
						GameObject.Destroy(effect, 3f);
					}),
					GAction.DelayTime(1.3f),
					GAction.CallFunc(()=>
					{
						effectAnimator_moyuan.Play("skill");
						effectAnimator_eyu.Play("skill");
						cameraEffectAnimator.Play("1540_skill");
						
						if(effectGoPrefab)Destroy(effectGoPrefab);
						effectGoPrefab = Asset.LoadPrefab(transform, "effect", "effect_1540_02");
						Audio.PlayEffect("boss_1540_bonus_cruel");
					}),
					GAction.DelayTime(14f),
					GAction.CallFunc(() =>
					{
						PlayEndEffect();
						DisPlayBlackMask();
						DisPlayScreenEffect();
					}),
					GAction.BlendTo(1f,0f)
				)
			);

			// The explode request comes 2 s after the skill starts. The following roll then uses
			// the longer 7 s duration.
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(shakeTime+4.1f),
					GAction.CallFunc(()=>
					{
						_CaleExplodeFish();
						floatNumberTime = 7f;
					})
				)
			);
		}
		
		/// <summary>
		/// No explode request is sent here. The sequence runs on modelPrefab and ends with
		/// RemoveSelf, so the model prefab is removed once the fade finishes.
		/// </summary>
		private void _ModelEffectEnd() //炸弹未炸出鱼
		{
			roundCounter++;
			effectAnimator_moyuan.Play("shake_1");
			effectAnimator_eyu.Play("shake_1");
			float shakeTime = UnityEngine.Random.Range(2f, 3f);
			modelPrefab.RunAction(
				GAction.Sequence(
					GAction.DelayTime(shakeTime),
					GAction.CallFunc(()=>
					{
						effectAnimator_moyuan.Play("shake_3");
						effectAnimator_eyu.Play("shake_3");
					}),
					GAction.DelayTime(1f),
					GAction.CallFunc(()=>
					{
						effectAnimator_moyuan.Play("attack_miss");
						effectAnimator_eyu.Play("attack_miss");
						cameraEffectAnimator.Play("1540_attack_miss");
						
						if(effectGoPrefab)Destroy(effectGoPrefab);
						effectGoPrefab = Asset.LoadPrefab(transform, "effect", "effect_1540_01_1");
					}),
					GAction.DelayTime(2f),
					GAction.CallFunc(()=>
					{
						DisPlayBlackMask();
						DisPlayScreenEffect();
					}),
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() =>
					{
						PlayEndEffect();
					}),
					GAction.BlendTo(1f,0f),
					GAction.RemoveSelf()
				)
			);
		}
		protected override void OnEventBossRound(params object[] arrs)
		{
			// The arguments are read as: index 0 the boss id, index 2 the round gain, and index 3
			// the small fish that died, keyed by int.
			int bossId = (int)arrs [0];
			if (bossId != fishId)
				return;
			roundGain = (long)arrs[2];
			
			// The inherited panel is built when it is missing or on the first round, reusing the
			// panel_1540_2 object that _CarrierBallPanel2 may already have loaded.
			if (roundCounter == 0 || roundRollingNumberGo == null)
			{
				if (carrierBallPanel == null)
				{
					carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_1540_2");
				}
				if (carrierBallPanel != null)
				{
					roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect",
						"panel_round_rolling_number");
					roundRollingNumberGo.bossId = fishId;
					roundRollingNumberGo.isAscend = false;
				}
			}
			roundRollingNumberGo.StartRolling(roundGain,floatNumberTime);
			StartRolling(roundGain);
			var fishDie = (Dictionary<int, List<MsgCommonItem>>)arrs[3];	
			DealSmallFishDie(fishDie);
			if (Game.isLzlAudioOpen)
			{//中奖5次时，导演需要
				// The client that reported the round played it when it sent the report.
				if (roundCounter == 5 && Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
					Audio.PlayEffect("linzhiling_bosslast");
			}
		}

		/// <summary>
		/// This sets the inherited gain field and fades the panel in over 1 s. If it is called
		/// mid-roll, scoreTimer is not reset, so the new target is reached in whatever time
		/// remains.
		/// </summary>
		public void StartRolling(long gain){
			this.gain = gain;
			isRolling = true;
			carrierBallPanel2.RunAction(GAction.BlendTo(1f, 1f));
			carrierBallPanel2.SetActive(true);
		}

		/// <summary>
		/// For example, with preGain 0, gain 5000, multiple 100 and a 2 s duration, 1 s in gives a
		/// percent of 0.5, so the text shows 25. Once 2 s have passed it shows 50 and stops.
		/// </summary>
		private void DealScoreText(){
			if (isRolling == false)
				return;
			if (scoreTimer >= floatNumberTime)
			{
				// The last frame writes the exact gain rather than an interpolated value, and that
				// gain becomes the start of the next roll.
				gainText.text = (gain/catchWeaponMultiple).ToString();
				isRolling = false;
				preGain = gain;
				scoreTimer = 0;
				scoreTextCounter++;
				// Only the roll that reaches awakeRound gets the large pulse. The panel is then
				// destroyed when its pulse, hold and fade-out end (6.1 s).
				if(scoreTextCounter == awakeRound)
				{
					// The large pulse scales the panel to 3× in 0.1 s, then back to 1 over 1.5 s.
					// It holds for 4 s and fades over 0.5 s.
					carrierBallPanel2.RunAction(
						GAction.Sequence(
							GAction.ScaleTo(0.1f, 3f, 3f, 3f),
							GAction.ScaleTo(1.5f, 1f, 1f, 1f),
							GAction.DelayTime(4f),
							GAction.BlendTo(0.5f, 0f))
					);
					GameObject.Destroy(carrierBallPanel2, 6.1f);
				}else{
					// The normal pulse fades the panel out afterwards, and StartRolling fades it
					// back in on the next result.
					carrierBallPanel2.RunAction(
						GAction.Sequence(
							GAction.ScaleTo(0.1f, 2f, 2f, 2f),
							GAction.ScaleTo(0.3f, 1f, 1f, 1f),
							GAction.BlendTo(0.5f, 0f))
					);
				}
			}else{
				scoreTimer += Time.deltaTime;
				float percent = scoreTimer/floatNumberTime;
				long number = (long)Mathf.Lerp(preGain, gain, percent);
				gainText.text = (number/catchWeaponMultiple).ToString();
			}
		}

		private void Update(){
			DealScoreText();
		}

		protected override void _CarrierBallPanel()
		{
			if (carrierBallPanel2 == null)
			{
				// The panel is loaded only once, but it is re-hidden and re-faded to zero on every
				// call.
				carrierBallPanel2 = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
			}
			if (carrierBallPanel2 == null)
				return;
			Vector3 panelPos = Vector3.zero;

			Transform[] childTrans = carrierBallPanel2.GetComponentsInChildren<Transform>();
			foreach(Transform trans in childTrans){
				trans.gameObject.layer = LayerMask.NameToLayer("UI");
			}
			carrierBallPanel2.transform.localPosition = panelPos;
			// Hiding the panel and setting its alpha to 0 makes StartRolling's 1 s fade begin from
			// transparent.
			carrierBallPanel2.SetActive(false);
			carrierBallPanel2.RunAction(
				GAction.Sequence(
					GAction.BlendTo(0f, 0f)
				)
			);
			carrierBallPanel2.transform.SetAsFirstSibling();

			// The search includes inactive children, because the panel was just deactivated.
			gainText = carrierBallPanel2.GetComponentInChildren<TextMesh>(true);
		}
		
		private void _CarrierBallPanel2()
		{
			if (carrierBallPanel == null)
			{
				carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_1540_2");
			}
			if (carrierBallPanel == null)
				return;
			int relativeIndex = Position.GetRelativeSeat(seatId);
			Vector3 panelPos = Position.GetSeatPositionUI(relativeIndex);
			panelPos.y += relativeIndex > 2? -180:180;
			panelPos.z += -300;
			// The panel ends at the boss score panel position.
			panelPos = Position.GetBossScorePanelPositionUI();
			Transform[] childTrans = carrierBallPanel.GetComponentsInChildren<Transform>();
			foreach(Transform trans in childTrans){
				trans.gameObject.layer = LayerMask.NameToLayer("UI");
			}
			carrierBallPanel.transform.localPosition = panelPos;
			carrierBallPanel.SetActive(false);
			// The panel starts hidden at zero alpha, then is shown and faded in over 1 s.
			carrierBallPanel.RunAction(
				GAction.Sequence(
					GAction.BlendTo(0f, 0f),
					GAction.Show(),
					GAction.BlendTo(1f, 1f)
				)
			);
			carrierBallPanel.transform.SetAsFirstSibling();
		}

		protected override void _ExplodeEffect(){
			GameObject explodeGo = Asset.LoadPrefab(transform, "effect", explodePrefab);
			// The camera effect runs only when the explode prefab actually loaded.
			if(explodeGo != null){
				CameraEffect();
			}
			if(carrierGo != null){
				// The carrier jumps to 1.5× on x and y at once, then eases back to 1 over 1 s.
				carrierGo.RunAction(
					GAction.Sequence(
						GAction.ScaleBy(0f, 1.5f, 1.5f, 1f),
						GAction.ScaleTo(1f, 1f, 1f, 1f)
					)
				);
			}

			if(carrierAni != null){
				carrierAni.Play("explodeClip");
			}
		}

		protected override void _CaleExplodeFish()
		{
			// Only the client for this seat, or the one controlling its robot, sends the request,
			// so each explode is reported once.
			if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
				return;
			List<int> fishIds = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 3f);
			NetSender.BossExplode(fishId, fishIds, roundTime, seatId);
			if (Game.isLzlAudioOpen)
			{//中奖5次时，导演需要
				if(roundCounter == 5)
					Audio.PlayEffect("linzhiling_bosslast");
			}
		}
		
		protected void PlayBlackMask()
		{
			blackMaskGo = Asset.LoadPrefab(transform, "effect", "boss_mask_alpha");
			// The mask is placed at z = -100 relative to this effect.
			blackMaskGo.transform.localPosition = new Vector3(0,0,-100);
		}
		protected void DisPlayBlackMask()
		{
			if(blackMaskGo == null)
				return;
			// The mask plays its disappear animation and is destroyed 1 s later.
			blackMaskGo.GetComponent<Animator>().Play("boss_awake_mask_alpha_disappare");
			GameObject.Destroy(blackMaskGo,1f);
		}
		
		private void DisPlayScreenEffect(){
			if(screenEffectAwake == null)
				return;
			// The screen effect plays its exit animation and is destroyed 2 s later.
			screenEffectAwake.GetComponent<Animator>().Play("exit");
			GameObject.Destroy(screenEffectAwake,2f);
		}
	}
}
