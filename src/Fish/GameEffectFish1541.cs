/*
 * Runs the bonus rounds for boss 1541 with one dragon model that alternates sides each round. The
 * die event shows the panel, counter, music and screen effect at 3.5 s, then loads the model and
 * starts the first round at 5.5 s. Each round schedules the next by name through
 * OnModelEffectFinish, ending in either the _ExtendModelEffect finale or PlayEndEffect.
 * CameraEffect and CameraScaleEffect2 add screen shakes and fake coin bursts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;
using DG.Tweening;

namespace Fish
{
	public class GameEffectFish1541 : GameEffectBossBaseRole
	{
		private GameObject modelPrefab;
		private GameObject modelGo;
		private Animator modelAnimator;

		
		
		protected override void _DieEventRound()
		{
			//播放提示特效
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(3.5f),
					GAction.CallFunc(()=>
					{
						_CarrierBallPanel();
						_CounterEffect(transform);
						EventCenter.Trigger("special_game_music_end", bgMusic, "");
						EventCenter.Trigger("special_game_music_begin", fightMusic);
						PlayScreenEffect();
					})
				)
			);

			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(5.5f),
					GAction.CallFunc(() =>
					{
						modelPrefab = Asset.LoadPrefab(transform, "effect", "binglong_jilifankui1");
						modelGo = modelPrefab.transform.GetChild(0).gameObject;
						// The model is the first child of the prefab, and its animator is the
						// second Animator in hierarchy order.
						modelAnimator = modelPrefab.GetComponentsInChildren<Animator>()[1];
						_ModelEffect();
					})
				)
			);
		}

		protected override void _ModelEffect()
		{
			roundCounter++;
			modelAnimator.Play("enter");
			// Odd rounds place the model on the left at x = -350, and even rounds mirror it to x =
			// 350 with a different rotation.
			if (roundCounter%2 == 1)
			{
				modelGo.transform.localPosition = new Vector3( -350,59,1022);
				modelGo.transform.localRotation = Quaternion.Euler(new Vector3(-26,72,-27));
				modelGo.transform.localScale = new Vector3( 135,135,135);
			}
			else
			{
				modelGo.transform.localPosition = new Vector3( 350,59,1022);
				modelGo.transform.localRotation = Quaternion.Euler(new Vector3(32,135,-13));
				modelGo.transform.localScale = new Vector3( 135,135,135);
			}

			// The skill plays at 1.9 s with a 10 s effect, and the explode effect at 8.4 s. After
			// explodeFishDieDelayTime the request is sent, and 0.5 s later the model flies off.
			modelPrefab.RunAction(
				GAction.Sequence(
					GAction.DelayTime(1.9f),
					GAction.CallFunc(() =>
					{
						modelAnimator.CrossFade("jineng1", 0.3f);
						GameObject skillEffect = Asset.LoadPrefab(transform, "effect", "effect_binglong_jineng1_bao");
						GameObject.Destroy(skillEffect, 10f);
					}),
					GAction.DelayTime(6.5f),
					GAction.CallFunc(() =>
					{
						_ExplodeEffect();
					}),
					GAction.DelayTime(explodeFishDieDelayTime),
					GAction.CallFunc(() =>
					{
						_CaleExplodeFish();
					}),
					GAction.DelayTime(0.5f),
					GAction.CallFunc(() =>
					{
						modelAnimator.CrossFade("fly", 0.3f);
					})
				)
			);

			OnModelEffectFinish();
			
			Audio.PlayEffect("boss_" +fishView.fishResId + "_bonus");
			CameraEffect();
		}

		protected override void OnModelEffectFinish()
		{
			float time;

			// Example with maxRound 5: if round is 5, counter 4 schedules the finale after
			// extendRoundTime + 4. If round is 3, counters 1 and 2 schedule _ModelEffect after
			// roundTime, and counter 3 schedules PlayEndEffect after roundTime + 2.
			if(roundCounter >= (maxRound-1) && round == maxRound)
			{
				time = extendRoundTime;
			}else {
				time = roundTime;
			}
			if(roundCounter == (maxRound-1) && round == maxRound)
			{
				base.Invoke("_ExtendModelEffect",time+4f);
			}else if(roundCounter >= round)
			{
				base.Invoke("PlayEndEffect",time + 2f);
			}else
			{
				base.Invoke("_ModelEffect",time);
			}
		}

		protected override GameObject _ExtendModelEffect()
		{
			// After this increment the counter reaches maxRound, so the OnModelEffectFinish call
			// below schedules PlayEndEffect after extendRoundTime + 2.
			roundCounter++;
			
			// The first finale effect lasts 4.5 s before being swapped for the second. The explode
			// follows 1 s later, while the round model is destroyed immediately.
			GameObject effect = Asset.LoadPrefab(transform, "effect", "binglong_jilifankui2_1");
			
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(4.5f),
					GAction.CallFunc(() =>
					{
						GameObject.Destroy(effect);
						Asset.LoadPrefab(transform, "effect", "binglong_jilifankui2_2");
					}),
					GAction.DelayTime(1f),
					GAction.CallFunc(() =>
					{
						_ExplodeEffect();
					})
				)
			);
			
			OnModelEffectFinish();

			Audio.PlayEffect("boss_" +fishView.fishResId + "_bonus_last");
			Debug.Log("Audio.PlayEffect:" +fishView.fishResId);

			CameraScaleEffect2();
			
			if (modelPrefab != null)
			{
				GameObject.Destroy(modelPrefab);
			}

			return null;
		}
		
		protected override void PlayEndEffect(){
			base.PlayEndEffect();
			if(modelPrefab != null){
				// The model fades over 0.5 s and then removes itself.
				modelPrefab.RunAction(
					GAction.Sequence(
						GAction.BlendTo(0.5f,0f),
						GAction.RemoveSelf()
					)
				);
			}
		}

		protected override void CameraEffect(){
			// Shakes land at 0.3 s, 2.8 s, 5.04 s and 6.84 s, growing in strength, with coin
			// bursts at 2.8 s and 5.04 s.
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(0.3f),
					GAction.CallFunc(()=>{
						GameEffect.inst.ScreenShakeCustomize(1f, 0.1f);  
					}),
					GAction.DelayTime(2.5f),
					GAction.CallFunc(()=>{

						Debug.Log("1541  CameraScaleEffect");
						GameEffect.inst.ScreenShakeCustomize(1.5f, 0.1f);  
						
						GameEffectFakeCoin.Inst().PlayFishPos(seatId, 5f, 4f, false, false);

					}),
					GAction.DelayTime(2.24f),
					GAction.CallFunc(()=>{
						GameEffect.inst.ScreenShakeCustomize(1.5f, 0.15f); 

						GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 3f, false, false);

					}),
					GAction.DelayTime(1.8f),
					GAction.CallFunc(()=>{
						GameEffect.inst.ScreenShakeCustomize(2f, 0.3f); 
					})
				)
			);
		}

		protected void CameraScaleEffect2(){
			// The sequence runs on the Root3D object rather than this one, with a coin burst at
			// 4.2 s and a strong shake at 4.8 s.
			GameObject.Find("Root3D").RunAction(
				GAction.Sequence(
					GAction.DelayTime(4.2f),
					GAction.CallFunc(()=>{
						
					GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 3f, false, false);

					}),
					GAction.DelayTime(0.6f),
					GAction.CallFunc(()=>{
						GameEffect.inst.ScreenShakeCustomize(3f, 0.5f);  //1541 闪屏大约0.5s
					})
				)
			);
		}

	}
}
