/*
 * When boss 1601 is caught, it shakes the boss, plays a large gold explosion and its shout, ends
 * the boss-coming music and opens the settle box for boxId.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;
using DG.Tweening;

namespace Fish
{
	//幸运果实
	public class GameEffectFish1601 : GameEffectBossBase
	{
		protected override void OnEventCatchBoss(params object[] arr)
		{
			BossShake();//震动
			GameEffect.inst.GoldBigExplode(fishView, 1f);//大爆炸
			Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, gameObject);
			EventCenter.Trigger("special_game_music_end", "bg_boss_coming");//隐藏boss来袭bgm

			//宝箱开始出现
			GameEffectSettleBox.GetSettleBox(boxId, 0);
			
		}
	}
}
