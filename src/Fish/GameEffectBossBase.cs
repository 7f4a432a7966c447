/*
 * Plays the client-side show for a caught boss fish and steps it through its rounds. EventCenter
 * handlers filter events by fishId. A catch event with operate 3 stores the seat, round count,
 * gain and drops, then takes one of two paths: a short carrier-ball path for a single-round ball
 * boss, or the multi-round path. On the multi-round path, _ModelEffect and OnModelEffectFinish
 * call each other through delayed Invoke calls until roundCounter reaches round, and then
 * PlayEndEffect restores music, removes panels and shows the win. Server results for each round
 * arrive as boss_catch_round and drive the rolling gain number and the deaths of small fish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	/// <summary>
	/// 现在大部分Boss类的逻辑放在这里
	/// </summary>
	public class GameEffectBossBase : MonoBehaviour
	{
		/// <summary>
		/// These timings are inspector defaults only; Init overwrites all four from the boss effect
		/// config when both the fish view and its config are found.
		/// </summary>
		public float explodeTime = 2.0f;      //回合爆炸时间
		public float extendExplodeTime = 2.0f;//开启模型扩展时，回合爆炸时间
		public float roundTime = 4.0f;        //回合时间
		public float extendRoundTime = 4.0f;  //开启模型扩展时，爆炸后到下一回合开始的时间

		/// <summary>
		/// Prefab names are loaded through Asset.LoadPrefab from the "effect" group as children of
		/// this object, and Init replaces them from config.
		/// </summary>
		public string effectPrefab = "";      //Boss回合特效
		public string explodePrefab = "";     //Boss爆炸特效
		public string carrierPrefab = "";     //载体鱼特效
		public string carrierBallPrefab = ""; //小球特效
		public string extendEffectPrefab = "";//追加特效

		public string screenEdgeEffect = "";//屏幕边缘特效

		/// <summary>
		/// These music keys are sent with special_game_music_begin/end events; the awake pair
		/// replaces the fight pair once isAwake is set.
		/// </summary>
		protected string bgMusic = "bg_boss_coming";
		protected string fightMusic = "boss_event_start";
		protected string fightEndMusic = "boss_event_end";

		protected string fightMusicAwake = "boss_event_start_awake";
		protected string fightEndMusicAwake = "boss_event_end_awake";

		/// <summary>
		/// Index 9 of the catch event can override this; rounds with roundCounter at or above
		/// awakeRound get awakeRaiseTime added to their length.
		/// </summary>
		public int awakeRound = 5;//开始觉醒的回合数

		protected float awakeRaiseTime = 2f;//觉醒回合时间变长
		protected float bigWinDelayTime = 1.0f; //LastCD飞金币时间

		/// <summary>
		/// Set from the catch event and compared with Game.seatId, so only the catching player's
		/// client registers the property event, requests sharing, shows the big win and asks for a
		/// rating.
		/// </summary>
		protected int seatId;
		/// <summary>
		/// Total win for the whole catch, used for sharing, the ball number and BigWin.
		/// </summary>
		protected long gain = 0;
		/// <summary>
		/// Gain for one round, taken from boss_catch_round and shown by the rolling number.
		/// </summary>
		protected long roundGain = 0;
		
		/// <summary>
		/// A value above zero makes the effect create a settle box on the ball path and collect it
		/// on disable.
		/// </summary>
		protected int boxId;
		
		protected int catchWeaponId;//抓到boss时的炮弹id
		public int fishId;
		public int fishResId;
		/// <summary>
		/// Returned by RegisterPropertyEvent for the local seat only, and passed on to the settle
		/// box and BigWin.
		/// </summary>
		protected int evtId;              //通知服务器的事件Id
		/// <summary>
		/// Counts the rounds already started; each _ModelEffect raises it by one before it does
		/// anything else.
		/// </summary>
		protected int roundCounter = 0;     //回合计数器
		protected int maxRound;              //最大回合数
		/// <summary>
		/// Total rounds to play; it is read from catch index 6 and then raised by one in the
		/// handler.
		/// </summary>
		protected uint round { get; private set; }
		
		public float explodeFishDieDelayTime;//Boss爆炸时，延迟技能对小鱼的伤害时间
		public float extendExplodeFishDieDelayTime;//Boss扩展爆炸时，延迟技能对小鱼的伤害时间
		protected int[] scoreMultiple;//小鱼爆炸的倍数

		/// <summary>
		/// Looked up by fishId in Init; most effect methods read fishResId and fishId from it.
		/// </summary>
		public FishView fishView;
		protected GameEffectCounter counterGo;
		protected GameEffectBossPanelRoundGain roundRollingNumberGo;
		protected GameObject carrierGo = null;
		protected GameObject carrierBallGo;
		protected GameObject carrierBallPanel;
		protected Animator carrierAni = null;

		protected GameObject screenEffectAwake;
		protected GameObject awakeMaskGo;

		protected Animator cameraEffectAnimator;//主相机的动画组件
		protected Camera cameraEffect;//主相机
		/// <summary>
		/// Static, so every boss instance shares one edge effect object; DisPlayScreenEffect plays
		/// its exit clip and destroys it.
		/// </summary>
		public static GameObject screenEffect;
		
		protected bool isAwake;               //boss是否进入了觉醒状态
		protected bool isCarrierBall;         //是否是召唤小球boss

		public bool isLastWave = false;

		/// <summary>
		/// dropItemId is replaced by the config list; dropList holds one entry for each single unit
		/// of a caught cannon or wing item.
		/// </summary>
		protected List<int> dropItemId = new List<int>();//掉落的物品id
		protected List<int> dropList = new List<int>();

		/// <summary>
		/// Subscribes before calling the Enable hook, so subclasses can add their own listeners on
		/// top; OnDisable removes them in the same order.
		/// </summary>
		private void OnEnable()
		{
			EventCenter.Listen("catch_boss", OnHandleCatchBossEvent);
			EventCenter.Listen("fish_die", OnEventFishDie);
			EventCenter.Listen("boss_catch_round", OnEventBossRound);
			EventCenter.Listen("boss_bullet_time", OnEventBulletTime);
			EventCenter.Listen("boss_event", OnEventBOSSEvent);

			Enable();
		}

		private void OnDisable()
		{
			EventCenter.Ignore("catch_boss", OnHandleCatchBossEvent);
			EventCenter.Ignore("fish_die", OnEventFishDie);
			EventCenter.Ignore("boss_catch_round", OnEventBossRound);
			EventCenter.Ignore("boss_bullet_time", OnEventBulletTime);
			EventCenter.Ignore("boss_event", OnEventBOSSEvent);

			Disable();

			// After the subclass hook runs, a pending settle box is collected with evtId, but only
			// on the client of the seat that caught the boss.
			if (boxId > 0)
			{
				if (seatId == Game.seatId)
				{
					GameEffectSettleBox.GetSettleBox(boxId, evtId);
				}
			}
			
		} 

		//捕获boss事件
		private void OnHandleCatchBossEvent(params object[] arr)
		{
			// Argument layout: 0 operate, 1 seat, 3 fish id, 4 caught items, 5 weapon id. Indexes
			// 6 to 11 (round, gain, carrier-ball flag, awake round, max round, box id) are
			// optional and are read only when Length reaches them.
			if (fishId != (int)arr[3])
			{
                return;
			}

			int operate = (int)arr[0];
			seatId = (int)arr[1];
			catchWeaponId = (int)arr[5];

			if (arr.Length > 6) {
				// The boxed value must first be unboxed as int and then converted; a direct (uint)
				// unbox of a boxed int throws InvalidCastException.
				round = (uint)(int)arr[6];
            }
			if(arr.Length > 7) {
				// Parsing the text form accepts the gain whether it was boxed as int, long or
				// string.
				gain = long.Parse(arr[7].ToString());
			}
			if(arr.Length > 8) {
				isCarrierBall = (bool)arr[8];
            }
			if (arr.Length > 9) {
				awakeRound = (int)arr[9];
			}
			if(arr.Length > 10) {
				maxRound = (int)arr[10];
            }
			if(arr.Length > 11) {
				boxId = (int)arr[11];
			}
			// Only operate 3 runs the catch path; any other value destroys the effect object at
			// once.
			if (operate == 3)
			{
                List<MsgCommonItem> caughtItems = (List<MsgCommonItem>)arr[4];
                if (caughtItems != null)
                {
                    for (int i = 0; i < caughtItems.Count; i++)
                    {
                        // Drops are collected only with Hall.is_new_cannon set, for item ids of
                        // 100 or more that have a cannon or wing config. An item with itemCount 2
                        // adds two entries, so two drop icons fly later.
                        if (Hall.is_new_cannon)
                        {
                            MsgCommonItem item = caughtItems[i];
                            if (item.itemId >= 100)
                            {
                                if (Config.GetCannon(item.itemId) != null || Config.GetConfigWing(item.itemId) != null)
                                {
                                    for (int copy = 0; copy < item.itemCount; copy++)
                                    {
                                        //不播声音，鱼死之后再播
                                        dropList.Add(item.itemId);
                                    }
                                }
                            }
                        }
                    }
                }

                // Both counts grow by one after reading, so an event round of 3 plays four model
                // rounds, and an event round of 0 becomes the single-round case.
                round += 1;
                maxRound += 1;

                // This must run after round is final, because OnEventCatchBoss branches on round
                // == 1.
                OnEventCatchBoss(arr);
                RequstShare();
            }
			else
			{
                Destroy(gameObject);
            }
		}

		private void PlayIdloAudio() {
			if (Game.isLzlAudioOpen) {
				Audio.PlayEffect("linzhiling_bossevent");
			}
		}
        private void RequstShare()
        {
            // Only the catching player asks for a share, and only for bosses configured for
            // recording. Resource 1512 and 1534 judge by their view's value; every other boss
            // judges by gain per weapon multiple, for example a gain of 50000 with multiple 100
            // gives 500.
            if (seatId == Game.seatId)
            {
                if (!Config.HasRecordingFishBoss(fishView.fishResId))
                {
                    Debug.Log($"[Replay] 不是录屏BOSS : {fishView.fishResId}");
                    return;
                }

                if (fishView.fishResId == 1512)
                {
                    // The view is cast to the concrete boss type, so the fish found under this id
                    // must be that type.
                    FishView1512 fv = (FishView1512)GameView.inst.GetFishByFishId(fishView.fishId);

                    if (ShareMgr.inst.Check1512ShareCondition(fv.value))
                    {
                        ShareMgr.inst.gainChip = gain;
                        ShareMgr.inst.entityID = fishView.fishId;
                        ShareMgr.inst.bossId = fishView.fishResId;
                        ShareMgr.inst.round = (int)round;

                        Debug.Log($"[Replay] 向服务器请求分享，实例ID={fishView.fishId} 资源ID={fishView.fishResId}");
                        NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], fishView.fishResId);
                    }
                }
                else if(fishView.fishResId == 1534)
                {
                    FishViewGoldGod fv = (FishViewGoldGod)GameView.inst.GetFishByFishId(fishView.fishId);

                    if (ShareMgr.inst.Check1534ShareCondition(fv.value))
                    {
                        ShareMgr.inst.gainChip = gain;
                        ShareMgr.inst.entityID = fishView.fishId;
                        ShareMgr.inst.bossId = fishView.fishResId;
                        ShareMgr.inst.round = (int)round;

                        Debug.Log($"[Replay] 向服务器请求分享，实例ID={fishView.fishId} 资源ID={fishView.fishResId}");
                        NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], fishView.fishResId);
                    }
                }
                else
                {
                    //获得计算
                    var multiple = Config.GetWeapon(catchWeaponId).multiple;
                    var gainPerMultiple = gain / multiple;

                    if (ShareMgr.inst.CheckBossShareCondition((int)gainPerMultiple))
                    {
                        ShareMgr.inst.gainChip = gain;
                        ShareMgr.inst.entityID = fishView.fishId;
                        ShareMgr.inst.bossId = fishView.fishResId;
                        ShareMgr.inst.round = (int)round;

                        Debug.Log($"[Replay] 向服务器请求分享，实例ID={fishView.fishId} 资源ID={fishView.fishResId}");
                        NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], fishView.fishResId);
                    }
                }
            }
        }

		//捕获Boss后的全局处理方法
		protected virtual void OnEventCatchBoss(params object[] arr)
		{
			if (seatId == Game.seatId)
			{
				// The returned id ties this catch to the later settle box and BigWin calls.
				evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, gain, 101);
			}
			BossShake();

			GameEffect.inst.GoldBigExplode(fishView);

			//如果是召唤小鱼，且只有一个回合，则显示进度条一会就收起来，并且不出现载体鱼
			if (isCarrierBall && round == 1)
			{
				_DieEventNormal();
			}
			else
			{
				//处理回合结束
				_DieEventRound();
			}

			// The sound key is built from the resource id, for example boss_1512_shout.
			Audio.PlayEffect("boss_" + fishView.fishResId + "_shout");
		}


		//监听事件
		protected virtual void Enable() { }

		//取消监听
		protected virtual void Disable() { }

		/// <summary>
		/// Start
		/// </summary>
		private void Start()
		{
			Init();
		}

		/// <summary>
		/// Runs from Start. It returns early and keeps the inspector defaults when the fish view or
		/// its config is missing, and it picks the single-mode or normal game view to look up the
		/// fish.
		/// </summary>
		protected virtual void Init()
		{
			if (Game.isSingleMode)
			{
				fishView = GameViewSingleMode.inst.GetFishByFishId(fishId);
			}
			else {
				fishView = GameView.inst.GetFishByFishId(fishId);
			}
			

			if (fishView == null)
			{
				Debug.LogWarning("fishNode == null:" + fishId);
				return;
			}
			Config.ConfigBossEffect config = Config.GetConfigBossEffect(fishView.fishResId);

			if (config == null)
			{
				Debug.LogWarning("config == null :" + fishId + "  fishResId:" + fishView.fishResId);
				return;
			}

			Debug.LogWarning("Init BOSS effect:" + fishView.fishResId);

			explodeTime = config.explodeTime;
			extendExplodeTime = config.extendExplodeTime;
			roundTime = config.roundTime;
			extendRoundTime = config.extendRoundTime;
			explodeFishDieDelayTime = config.explodeFishDieDelayTime;
			extendExplodeFishDieDelayTime = config.extendExplodeFishDieDelayTime;

			effectPrefab = config.effectPrefab;
			explodePrefab = config.explodePrefab;
			carrierPrefab = config.carrierPrefab;
			carrierBallPrefab = config.carrierBallPrefab;
			extendEffectPrefab = config.extendEffectPrefab;
			screenEdgeEffect = config.screenEdgeEffect;
			dropItemId = config.dropItemId;

			fishResId = fishView.fishResId;

			// The perspective camera is optional; when it is missing, cameraEffect and
			// cameraEffectAnimator both stay null.
			GameObject cameraEffectGo = GameObject.Find("Camera_PerspectiveEffect");//摄像机特效动画
			if (cameraEffectGo != null)
			{
				cameraEffect = cameraEffectGo.GetComponent<Camera>();
				if (cameraEffect == null)
				{
					return;
				}
				cameraEffectAnimator = cameraEffect.GetComponent<Animator>();
				return;
			}
		}

		/// <summary>
		/// 角有事件
		/// </summary>
		/// <param name="arr"></param>
		protected virtual void OnEventFishDie(params object[] arr)
		{
			// Argument 0 is the dying fish id and argument 2 is the death reason.
			int dyingFishId = (int)arr[0];
            int reason = (int)arr[2];

			if (dyingFishId != fishId) return;
            // A death by bullet is the catch path and is handled by catch_boss. Any other death
            // removes the effect immediately.
            if (reason != FishDieBlendsReason.BULLET)
			{
				// On the last wave the boss background music is ended before the effect object
				// goes away.
				if (isLastWave)
				{
					EventCenter.Trigger("special_game_music_end", bgMusic);
				}
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Argument 0 is the boss fish id, 2 is the round gain boxed as long, and 3 maps small fish
		/// ids to their caught items. The panel and rolling number are created on the first round
		/// or whenever the rolling number is missing; if either fails to load, the method returns
		/// before any small fish are killed.
		/// </summary>
		protected virtual void OnEventBossRound(params object[] arrs)
		{
			if (fishId != (int)arrs[0])
			{
				return;
			}

			roundGain = (long)arrs[2];

			if (roundCounter == 0|| roundRollingNumberGo == null)
			{
				if (carrierBallPanel == null)
				{
					carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId, true);
				}
				if (carrierBallPanel == null)
				{
					return;
				}
				roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number", true);
				if (roundRollingNumberGo == null)
				{
					return;
				}
				roundRollingNumberGo.bossId = fishId;
			}
			// With awakeRound 5, the rolling number runs for 4 s once roundCounter is 5 or more,
			// and for 2 s before that.
			float rollingTime = (roundCounter >= awakeRound) ? 4.0f : 2.0f;//如果开启觉醒则滚动时间加长
			roundRollingNumberGo.StartRolling(roundGain, rollingTime);

			Dictionary<int, List<MsgCommonItem>> catchFishesInfo = (Dictionary<int, List<MsgCommonItem>>)arrs[3];
			DealSmallFishDie(catchFishesInfo);
		}
		/// <summary>
		/// For each small fish, only the first item's count is passed in the explode event, and
		/// then the fish is killed with the KILL reason on the catcher's seat.
		/// </summary>
		protected virtual void DealSmallFishDie(Dictionary<int, List<MsgCommonItem>> catchFishes)
		{
			foreach (KeyValuePair<int, List<MsgCommonItem>> p in catchFishes)
			{
				int smallFishId = p.Key;
				MsgCommonItem item = p.Value[0];
				EventCenter.Trigger("inner_skill_explode_fish", 5, seatId, 0, smallFishId, item.itemCount, 1f, 0, false, fishId);
                GameView.inst.FishDie(smallFishId, FishDieBlendsReason.KILL, seatId, null);
            }
		}
		/// <summary>
		/// Single-round ball path: after 1.5 s it drops the ball and ends the background music,
		/// then it removes the object after a further 15 s. The settle box is created right away
		/// when boxId is set.
		/// </summary>
		private void _DieEventNormal()
		{
			// The position is taken now, before the delay, so the ball appears where the boss was
			// at catch time.
			Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
			gameObject.RunAction(GAction.Sequence(
				GAction.DelayTime(1.5f),
				GAction.CallFunc(() =>
				{
					_CarrierBallEffect(fishPos);
					EventCenter.Trigger("special_game_music_end", bgMusic);
				}),
				GAction.DelayTime(15f),
				GAction.RemoveSelf()
			   ));
			if (boxId > 0)
			{
				//生成结算箱子
				GameEffectSettleBox.Create(gameObject, boxId, evtId);
			}
		}

		protected void _CarrierBallEffect(Vector2 _fishPos)
		{
			Vector3 fishPos = new Vector3(_fishPos.x, _fishPos.y, 0);

			// The target sits 200 units above the seat's UI position, or 200 below for relative
			// seats above 2.
			int seat = Position.GetRelativeSeat(seatId);
			Vector3 targetPos = Position.GetSeatPositionUI(seat);
			targetPos.y += seat > 2 ? -200 : 200;

			// Travel time grows with the log of the distance: 99 units take 2 s and 999 units take
			// 3 s.
			float timeToMove = Mathf.Log10(Vector2.Distance(targetPos, _fishPos) + 1);
			carrierBallGo = Asset.LoadPrefab(transform, "effect", carrierBallPrefab, true);

			if (carrierBallGo == null)
			{
				Debug.LogWarning("carrierBallGo == null :" + fishId + "    " + carrierBallPrefab);
				return;
			}
			Vector3 fishPosRestrcit = _CarrierEffectPositionRestrcit(fishPos);

			carrierBallGo.transform.localPosition = fishPosRestrcit;
			carrierBallGo.transform.localScale = Vector3.zero;
			// Timeline: spawn the ray, wait about 1.13 s, scale up over 0.2 s, wait about 0.67 s,
			// attach the number and panel, then ease toward the seat.
			carrierBallGo.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					GameObject rayGo = Asset.LoadPrefab(transform, "effect", "drop_ray", true);//穿插时间0.5
					if (rayGo == null)
					{
						Debug.LogWarning("drop_ray == null : " + fishId);
						return;
					}
					rayGo.transform.localPosition = fishPosRestrcit;
				}),
				GAction.DelayTime(0.5f + 0.6333333f),
				GAction.ScaleTo(0.2f, 1f, 1f, 1f),
				GAction.DelayTime(0.5666667f + 0.1f),
				GAction.CallFunc(() =>
				{

					_CarrierBallRollingNum();
					_CarrierBallPanel();
				}),
				GAction.MoveTo(timeToMove, targetPos).Ease(EaseType.CubicOut)
			));
			Audio.PlayEffect("boss_carrier_drop");
		}

		//以小球为参照物的翻页数字
		protected void _CarrierBallRollingNum()
		{
			// Parented to the ball so the number travels with it, and shifted 40 units below it.
			GameEffectCarrierBallFloatNumber effectCarrierBallFloatNumber = Asset.LoadPrefab<GameEffectCarrierBallFloatNumber>(carrierBallGo.transform, "effect", "rollingNumber", true);
			if (effectCarrierBallFloatNumber == null)
			{
				return;
			}
            effectCarrierBallFloatNumber.gain = gain;
            effectCarrierBallFloatNumber.seatId = seatId;
            effectCarrierBallFloatNumber.transform.localPosition += new Vector3(0f, -40f, 0f);

			// Destroys the whole effect 5 s later, which ends the ball path before the 15 s
			// RemoveSelf queued in _DieEventNormal.
			Destroy(gameObject, 5f);
		}
		//在载体上显示翻页数以及已翻页的数
		protected virtual void _CarrierBallPanel()
		{
			// Reuses a panel that OnEventBossRound may already have made. On the single-round ball
			// path it goes near the player's seat; otherwise it goes to the boss score panel
			// position with every child on the UI layer. It is hidden, then shown while its alpha
			// fades in.
			if (carrierBallPanel == null)
			{
				carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId, true);
			}
			if (carrierBallPanel == null)
			{
				return;
			}
			int seat = Position.GetRelativeSeat(seatId);//自己位置
			Vector3 targetPos = Position.GetSeatPositionUI(seat);
			targetPos.y += seat > 2 ? -180 : 180;
			targetPos.z += -300;

			//如果不是小鱼界面则改变载体面板开始出现的位置
			if (!isCarrierBall || round != 1)
			{
				targetPos = Position.GetBossScorePanelPositionUI();
				Transform[] children = carrierBallPanel.GetComponentsInChildren<Transform>();
				for (int i = 0; i < children.Length; i++)
				{
					children[i].gameObject.layer = LayerMask.NameToLayer("UI");
				}
			}
			carrierBallPanel.transform.localPosition = targetPos;
			carrierBallPanel.SetActive(false);
			carrierBallPanel.RunAction(GAction.Sequence(GAction.BlendTo(0, 0), GAction.Show(), GAction.BlendTo(1, 1)));//透明度改变接口
			carrierBallPanel.transform.SetAsFirstSibling();
		}
		/// <summary>
		/// 载体球面板回收
		/// </summary>
		protected void _PanelRecovery()
		{
			// Waits 1.5 s, slides the panel over 2 s to the same seat position that
			// _CarrierBallPanel uses, and removes it 2 s after that.
			if (carrierBallPanel == null)
			{
				return;
			}
			int seat = Position.GetRelativeSeat(seatId);//自己位置
			Vector3 targetPos = Position.GetSeatPositionUI(seat);
			targetPos.y += seat > 2 ? -180 : 180;
			targetPos.z += -300;

			carrierBallPanel.RunAction(GAction.Sequence(
				GAction.DelayTime(0.5f + 1),
				GAction.MoveTo(2f, targetPos).Ease(EaseType.CubicOut),
				GAction.DelayTime(2f),
				GAction.RemoveSelf()));
		}

		/// <summary>
		/// 处理回合结束
		/// </summary>
		protected virtual void _DieEventRound()
		{
			// Multi-round path: after 1.5 s the carrier and panel appear, and 3 s later the first
			// round starts; OnModelEffectFinish chains every later round.
			Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);

			gameObject.RunAction(GAction.Sequence(
				GAction.DelayTime(0.5f + 1),
				GAction.CallFunc(() =>
				{
					_CarrierEffect(fishPos);
					_CarrierBallPanel();
				}),
				GAction.DelayTime(3f),
				GAction.CallFunc(() =>
				{
					_ModelEffect();
				})
			));
		}

		//开启回合特效
		protected virtual void _ModelEffect()
		{
			// The counter is raised first, so every timing check below sees this round's number.
			roundCounter += 1;

			GameObject effectGo = Asset.LoadPrefab(transform, "effect", effectPrefab, true);
			if (effectGo == null)
			{
				return;
			}
			//如果是觉醒Boss，则回合数加长
			float _roundTime = ((awakeRound - 1) < roundCounter) ? roundTime + awakeRaiseTime : roundTime;
			// The explosion comes at explodeTime, the server request explodeFishDieDelayTime
			// later, and the last delay makes the total equal _roundTime. With 4 s rounds,
			// explodeTime 2 and delay 0.5, the effect is removed 1.5 s after the request. Rounds
			// at or beyond awakeRound last awakeRaiseTime longer.
			effectGo.RunAction(GAction.Sequence(
				GAction.DelayTime(explodeTime),
				GAction.CallFunc(() =>
				{
					_ExplodeEffect();
				}),
				GAction.DelayTime(explodeFishDieDelayTime),
				GAction.CallFunc(() =>
				{
					_CaleExplodeFish();
				}
				),
				GAction.DelayTime(_roundTime - explodeTime - explodeFishDieDelayTime),
				GAction.RemoveSelf()
			));

			// This is called as soon as the timeline is queued, not when it ends; the next step is
			// then scheduled by Invoke with a method-name string.
			OnModelEffectFinish();
		    Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

		protected virtual void OnModelEffectFinish()
		{
			// With round 3, counters 1 and 2 queue the next _ModelEffect, and counter 3 queues
			// PlayEndEffect, each after that round's length.
			float _roundTime = ((awakeRound - 1) < roundCounter) ? roundTime + awakeRaiseTime : roundTime;
			if (roundCounter < round)
			{
				Invoke("_ModelEffect", _roundTime);
			}
			else
			{
				Invoke("PlayEndEffect", _roundTime);
			}
			//觉醒Boss逻辑
			if (roundCounter == awakeRound - 1 && awakeRound <= round)//当击杀回合数等于度模式Boss觉醒回合数-1时，表示播放到最后一回合时触发后面的特效
			{
				// With awakeRound 5 and at least 5 rounds, this fires during round 4, so the awake
				// effect starts roundTime later, as round 5 begins. Setting isAwake now makes
				// BGMusicEnd later pick the awake tracks.
				isAwake = true;
				Invoke("PlayAwakeEffect", roundTime);
			}
		}

		protected virtual void PlayEndEffect()
		{
			// End sequence: the carrier fades and the counter disappears, music and panel are put
			// away, then come boss_end and the item drops at 1.5 s, the end of the rolling number
			// 1 s later, the big win after bigWinDelayTime, and the share and rating 6 s after
			// that.
			if (roundCounter >= round)
			{
				if (carrierGo != null)
				{
					carrierGo.RunAction(GAction.Sequence(
						GAction.DelayTime(1.0f), GAction.BlendTo(1, 0), GAction.RemoveSelf()
					));
				}
				if (counterGo != null)
				{
					counterGo.DisappareEffect(1f);
				}
			}
			BGMusicEnd();
			_PanelRecovery();
			gameObject.RunAction(GAction.Sequence(
				GAction.DelayTime(0.5f + 1),
				GAction.CallFunc(()=> {
					EventCenter.Trigger("boss_end", fishId, fishResId);
					// Clears the global boss flag at the same moment boss_end is sent.
					Game.isBossEvent =false;
					ItemDrop();
				}),                            //通知BOSS结束
				GAction.DelayTime(1f),
				GAction.CallFunc(()=> {
					if (roundRollingNumberGo != null)
					{
						roundRollingNumberGo._NumberTextRollingEnd();
					}
				}),                                //通知结算界面数字翻页结束
				GAction.DelayTime(bigWinDelayTime),
				GAction.CallFunc(()=> {
					if (seatId == Game.seatId)
					{
						GameEffect.inst.BigWin(gain, evtId, boxId);
					}
					DisPlayScreenEffect();
    				DisPlayAwakeEffect();
				}),                             //飞金币，开启大赢家，关闭屏幕特效和觉醒遮罩
				GAction.DelayTime(6f),
				GAction.CallFunc(() =>
				{
					if (seatId == Game.seatId)
					{
						Debug.Log($"[Replay] 发送分享弹窗事件，实例ID={fishView.fishId} 资源ID={fishView.fishResId}");
						EventCenter.Trigger("evt_try_share", fishView.fishId);
						// The crocodile and the turtle ask the player for a rating.
						if (fishResId == 1538)
						{
							Rating.source = Rating.Source.CatchCrocodile;
						}
						else if (fishResId == 1506)
						{
							Rating.source = Rating.Source.CatchTurtle;
						}
						GetRating();
					}
				}),
				GAction.RemoveSelf()
			));
		}
		protected virtual void _CarrierEffect(Vector2 _fishPos)
		{

			// The carrier starts at the boss position scaled to zero and follows the same drop
			// timeline as the ball. It then starts the counter, swaps to fight music, and eases
			// over 1 s to the fixed deep point.
			Vector3 fishPos = new Vector3(_fishPos.x, _fishPos.y, 0);
			//将Boss载体和小碎片约定为出现在屏幕最深处的位置
			Vector3 bossCarrierTargetPos = new Vector3(0, 0, -400f);

			carrierGo = Asset.LoadPrefab(transform, "effect", carrierPrefab, true);
			if (carrierGo == null)
			{
				Debug.LogWarning("carrierGo == null :" + fishId);
				return;
			}
			carrierAni = carrierGo.GetComponentInChildren<Animator>();
			if (carrierAni == null)
			{
				Debug.LogWarning("carrierGo.animator == null");
			}
			Vector3 fishPosRestrcit = _CarrierEffectPositionRestrcit(fishPos);

			carrierGo.transform.localPosition = fishPosRestrcit;
			carrierGo.transform.localScale = Vector3.zero;
			carrierGo.RunAction(GAction.Sequence(
				GAction.CallFunc(() =>
				{
					GameObject rayGo = Asset.LoadPrefab(transform, "effect", "drop_ray", true);//穿插时间0.5
					if (rayGo == null)
					{
						Debug.LogWarning("drop_ray == null : " + fishId);
						return;
					}
					rayGo.transform.localPosition = fishPosRestrcit;
				}),
				GAction.DelayTime(0.5f + 0.6333333f),
				GAction.ScaleTo(0.2f, 1f, 1f, 1f),
				GAction.DelayTime(0.5666667f + 0.1f),
				GAction.CallFunc(() =>
				{
					_CounterEffect(transform);
					EventCenter.Trigger("special_game_music_end", bgMusic, "");
					EventCenter.Trigger("special_game_music_begin", fightMusic);
				}),                                 //此时播放思考和计数器的特效
				GAction.MoveTo(1f, bossCarrierTargetPos).Ease(EaseType.CubicOut)
			));
			Audio.PlayEffect("boss_" + fishView.fishResId + "_carrier");
		}
		protected virtual void _CounterEffect(Transform tran)
		{

			// The counter is created under the given transform; its scale-up and its move to (0,
			// 70, -400) run at the same time.
			counterGo = Asset.LoadPrefab<GameEffectCounter>(tran, "effect", "effect_counter", true);
			if (counterGo == null)
			{
				Debug.LogWarning("counterGo == null : " + fishId);
				return;
			}

			counterGo.gameObject.RunAction(GAction.Spawn(
				GAction.ScaleTo(0, 0, 0, 1), GAction.ScaleTo(0.5f, 1, 1, 1).Ease(EaseType.CubicOut),
				GAction.MoveTo(0.5f, new Vector3(0, 70, -400f)).Ease(EaseType.CubicOut)
			));
		}
		protected virtual void _ExplodeEffect()
		{
			// The camera shakes only when the explosion prefab loads. The carrier pulses to 1.5
			// times its size and returns to 1 over 1 s, and the counter shows one more round.
			GameObject explodeGo = Asset.LoadPrefab(transform, "effect", explodePrefab, true);
			if (explodeGo != null)
			{
				CameraEffect();
			}

			if (carrierGo != null)
			{
				carrierGo.RunAction(GAction.Sequence(GAction.ScaleBy(0, 1.5f, 1.5f, 1), GAction.ScaleTo(1, 1, 1, 1)));
			}
			if (carrierAni != null)
			{
				carrierAni.Play("explodeClip");
			}
			_AwakeExplodeEffect();
			counterGo.NumberAdd();//计数器加一
		}
		protected void _AwakeExplodeEffect()
		{
			//觉醒Boss逻辑
			if (roundCounter >= awakeRound)			//当判断到回合数 >= 激活觉醒的回合数，则进入觉醒状态
			{
				// The fake coin burst plays only for rounds at or past awakeRound.
				GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 3, 2, 100, isAwake: false, isFace: true);
			}
		}

		protected virtual void PlayAwakeEffect()
		{
			// Sends boss_awake and places the mask far back at z 10000. It switches to the awake
			// fight music after 0.5 s and loads the edge effect through Invoke after 0.7 s.
			EventCenter.Trigger("boss_awake", fishId);
			awakeMaskGo = Asset.LoadPrefab(transform, "effect", "boss_mask_alpha", true);
			awakeMaskGo.transform.localPosition = new Vector3(0, 0, 10000f);
			gameObject.RunAction(GAction.Sequence(
				GAction.DelayTime(0.5f), GAction.CallFunc(() =>
				{
					EventCenter.Trigger("special_game_music_end", fightMusic, "");
					EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
				})
			));

			Invoke("PlayScreenEffect", 0.7f);
		}

		protected void DisPlayAwakeEffect()
		{
			// The mask plays its disappear clip and is destroyed 1 s later, so the clip can
			// finish.
			if (awakeMaskGo != null)
			{
				awakeMaskGo.GetComponent<Animator>().Play("boss_awake_mask_disappare");
				Destroy(awakeMaskGo, 1f);
			}
			DisPlayScreenEffect();
		}

		//播放屏幕边缘特效包括流萤的屏幕边缘特效和觉醒的屏幕边缘特效，都是在这个方法中加载的
		public void PlayScreenEffect()
		{
			// An object in the scene with the effect's name is reused instead of loading a second
			// copy.
			screenEffectAwake = GameObject.Find(screenEdgeEffect);
			if (screenEffectAwake != null)
			{
				return;
			}
			screenEffectAwake = Asset.LoadPrefab(transform, "effect", screenEdgeEffect, true);
		}

		//消失屏幕边缘特效
		public void DisPlayScreenEffect()
		{
			// Unity's boolean test treats an object that was already destroyed as false, so it is
			// skipped.
			if (screenEffectAwake)
			{
				Destroy(screenEffectAwake);
			}

			if(screenEffect != null)
			{
				Animator anim = screenEffect.GetComponent<Animator>();
				if(anim != null)
				{
					anim.Play("exit");
					Destroy(screenEffect, 1.0f);
				}
			}
		}

		//计算爆炸技能炸到的小鱼id
		protected virtual void _CaleExplodeFish()
		{
			// Only the catcher's client, or the client running that seat's robot, picks the fish
			// in range and reports them, so the server gets one request per round.
			if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
			{
				return;
			}

			List<int> catchFishes = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10, 2);
			NetSender.BossExplode(fishId, catchFishes, roundTime, seatId);

            if (Game.isLzlAudioOpen && roundCounter == 5)
            {
                Audio.PlayEffect("linzhiling_bosslast");
            }
        }

		//位置限制
		protected Vector2 _CarrierEffectPositionRestrcit(Vector2 fishPos)
		{
			// Callers pass a Vector3 with z 0, which converts to Vector2 and back unchanged.
			return fishPos;
		}


		protected virtual void BossShake()
		{
			// The boss pulses 20 times at about 0.067 s per pulse, about 1.33 s in all, while the
			// screen shakes; RemoveSelf then takes the boss view away.
			GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
			fishView.gameObject.RunAction(GAction.Sequence(
				GAction.Repeat(GAction.Sequence(GAction.ScaleTo(0.5f / 15, 1.1f, 1.1f, 1.1f), GAction.ScaleTo(0.5f / 15, 1f, 1f, 1f)), 20),
				GAction.RemoveSelf()
			   ));
			Audio.PlayEffect("explode");
		}

		protected bool GetRating()
		{
			if (Rating.source > 0)
			{
				UIPopup.Load("ui_rating", "rating", false);
				return true;
			}
			return false;
		}

		protected virtual void CameraEffect()
		{
			GameEffect.inst.ScreenShake_2();
		}

		protected virtual void BGMusicEnd()
        {
			// Starts the end track that matches the awake state and stops it 2.3 s later.
			if (isAwake)
			{
				EventCenter.Trigger("special_game_music_end", fightMusicAwake, "");
				EventCenter.Trigger("special_game_music_begin", fightEndMusicAwake);
			}
			else
			{
				EventCenter.Trigger("special_game_music_end", fightMusic, "");
				EventCenter.Trigger("special_game_music_begin", fightEndMusic);
			}
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2.3f), GAction.CallFunc(() => 
			{
				if (isAwake)
				{
					EventCenter.Trigger("special_game_music_end", fightEndMusicAwake);
				}
				else
				{
					EventCenter.Trigger("special_game_music_end", fightEndMusic);
				}
			})));
		} 

		/// <summary>
		/// 子弹时间
		/// </summary>
		/// <param name="arr"></param>
		protected virtual void OnEventBulletTime(params object[] arr)
		{
		}

		protected virtual void OnEventBOSSEvent(params object[] arr)
		{
		}

		/// <summary>
		/// Each dropList entry flies one icon, so an item counted twice shows two icons.
		/// </summary>
		protected virtual void ItemDrop()
		{
			Debug.Log("fishResId:" + fishResId + "   ItemDrop");

			if (dropList.Count == 0)
			{
				return;
			}
			for (int i = 0; i < dropList.Count; i++)
			{
				ItemDropSingle(dropList[i], dropList.Count, i);
			}
		}

		protected virtual void ItemDropSingle(int _id, int itemKindNum, int index)
		{
			Debug.Log("fishResId:" + fishResId + "   ItemDropSingle   1");
			// A cannon drop is skipped unless its cannonId is in Weapon.allGunList; wings pass
			// through.
			if (Config.GetCannon(_id) != null)
			{
				if (!Weapon.allGunList.Contains(Config.GetCannon(_id).cannonId))
				{
					return;
				}
			}
			Debug.Log("fishResId:" + fishResId + "   ItemDropSingle   2");
			Vector2 targetPos = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
			// Flight time is distance divided by 300, so a battery 600 units away takes 2 s.
			float moveTime = Vector2.Distance(Vector2.zero, targetPos) / 300f;
			GameObject itemGo = Asset.LoadPrefab(transform, "effect", "drop_cannon", true);
			// The icon starts at a random offset; integer Random.Range gives -100 to 99 on each
			// axis.
			itemGo.transform.localPosition = new Vector2(Random.Range(-100, 100), Random.Range(-100, 100));
			itemGo.transform.localScale = Vector3.zero;

			itemGo.RunAction(GAction.Sequence(
				GAction.ScaleTo(0.5f, 1.2f, 1.2f, 1f), GAction.ScaleTo(0.1f, 1f, 1f, 1f), GAction.DelayTime(1.25f + 0.5f), GAction.Spawn(GAction.MoveTo(moveTime, targetPos).Ease(EaseType.CubicOut), GAction.ScaleTo(moveTime, 0.3f, 0.3f, 1f).Ease(EaseType.CubicOut)), GAction.RemoveSelf()
			));

			itemGo.GetComponentInChildren<Image>().sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(_id));
			PlayIdloCannonWingAudio(_id);
		}


		/// <summary>
		/// The cannon voice plays at most once because of the break; the wing voice plays for each
		/// matching wing config.
		/// </summary>
		private void PlayIdloCannonWingAudio(int itemId) {
			if (Game.isLzlAudioOpen) {
				List<Config.Cannon> configCannon = Config.GetCannons();
				for (int i = 0; i < configCannon.Count; ++i) {
					if (configCannon[i].item_id == itemId) {
						Audio.PlayEffect("linzhiling_paotai");
						break;
					}
				}
				List<Config.ConfigWing> configWing = Config.GetConfigWings();
				for (int i = 0; i < configWing.Count; ++i) {
					if (configWing[i].wingId == itemId) {
						Audio.PlayEffect("linzhiling_chibang");
					}
				}
			}
		}
	}
}
