using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The room while the player sits in it: the live fish, each a FishView prefab of the "fish"
    /// bundle named by its resource id, placed in the view where the server says; each seat's
    /// cannon, wing and (the player's own) tips in the UI, with the arena's seat panels in an
    /// arena; and the bosses' and super weapons' effects. It takes the room's messages while it
    /// lives; Game.Release ends it.
    /// </summary>
    public class GameView : MonoBehaviour
    {
        public static GameView inst;

        private List<FishNode> fishes = new List<FishNode>();
        private Dictionary<int, PlayerWeapon> weapons = new Dictionary<int, PlayerWeapon>();
        private Transform seats;
        private Transform effectRoot;
        private Transform effectUpperRoot;
        private bool frozen;

        /// <summary>
        /// The room's scene: seats and effects in the UI (the boss effects under the one tagged
        /// EffectRoot, entrances under EffectUpperRoot), the effect camera and the 3D root.
        /// </summary>
        void Awake()
        {
            inst = this;
            seats = Root("Seats", UI.view);
            effectRoot = Root("EffectRoot", seats);
            effectRoot.tag = "EffectRoot";
            effectUpperRoot = Root("EffectUpperRoot", seats);
            effectUpperRoot.tag = "EffectUpperRoot";
            GameObject camera = Root("Camera_PerspectiveEffect", seats).gameObject;
            camera.AddComponent<Camera>();
            camera.AddComponent<Animator>();
            Root("Root3D", seats);
            gameObject.AddComponent<PlayerWingAutoLock>();
            gameObject.AddComponent<GameEffect>();
        }

        private static Transform Root(string name, Transform parent)
        {
            Transform root = new GameObject(name, typeof(RectTransform)).transform;
            root.SetParent(parent, false);
            return root;
        }

        void OnDestroy()
        {
            Destroy(seats.gameObject);
        }

        void OnEnable()
        {
            EventCenter.Listen("MsgPlayerJoin", OnMsgPlayerJoin);
            EventCenter.Listen("MsgFishAdd", OnMsgFishAdd);
            EventCenter.Listen("MsgFireResponse", OnMsgFireResponse);
            EventCenter.Listen("MsgFireBroadcast", OnMsgFireBroadcast);
            EventCenter.Listen("MsgCatchSuccess", OnMsgCatchSuccess);
            EventCenter.Listen("MsgCatchFailed", OnMsgCatchFailed);
            EventCenter.Listen("MsgCatchBoss", OnMsgCatchBoss);
            EventCenter.Listen("MsgSkillBegin", OnMsgSkillBegin);
            EventCenter.Listen("MsgArenaSync", OnMsgArenaSync);
            EventCenter.Listen("MsgArenaNearlyEnd", OnMsgArenaNearlyEnd);
            EventCenter.Listen("MsgArenaMatchResult", OnMsgArenaMatchResult);
            EventCenter.Listen("MsgFury", OnMsgFury);
            EventCenter.Listen("MsgLockFish", OnMsgLockFish);
            EventCenter.Listen("MsgFreeze", OnMsgFreeze);
            EventCenter.Listen("MsgWeaponUnlock", OnMsgWeaponUnlock);
            EventCenter.Listen("MsgDressWing", OnMsgDressWing);
            EventCenter.Listen("auto_lock_fish", OnEventAutoLockFish);
        }

        void OnDisable()
        {
            EventCenter.Ignore("MsgPlayerJoin", OnMsgPlayerJoin);
            EventCenter.Ignore("MsgFishAdd", OnMsgFishAdd);
            EventCenter.Ignore("MsgFireResponse", OnMsgFireResponse);
            EventCenter.Ignore("MsgFireBroadcast", OnMsgFireBroadcast);
            EventCenter.Ignore("MsgCatchSuccess", OnMsgCatchSuccess);
            EventCenter.Ignore("MsgCatchFailed", OnMsgCatchFailed);
            EventCenter.Ignore("MsgCatchBoss", OnMsgCatchBoss);
            EventCenter.Ignore("MsgSkillBegin", OnMsgSkillBegin);
            EventCenter.Ignore("MsgArenaSync", OnMsgArenaSync);
            EventCenter.Ignore("MsgArenaNearlyEnd", OnMsgArenaNearlyEnd);
            EventCenter.Ignore("MsgArenaMatchResult", OnMsgArenaMatchResult);
            EventCenter.Ignore("MsgFury", OnMsgFury);
            EventCenter.Ignore("MsgLockFish", OnMsgLockFish);
            EventCenter.Ignore("MsgFreeze", OnMsgFreeze);
            EventCenter.Ignore("MsgWeaponUnlock", OnMsgWeaponUnlock);
            EventCenter.Ignore("MsgDressWing", OnMsgDressWing);
            EventCenter.Ignore("auto_lock_fish", OnEventAutoLockFish);
        }

        /// <summary>
        /// A fish whose path time is up leaves the screen; frozen fish wait.
        /// </summary>
        void Update()
        {
            if (frozen)
            {
                return;
            }
            foreach (FishNode fish in fishes.ToArray())
            {
                fish.leftTime -= Time.deltaTime;
                if (fish.leftTime <= 0)
                {
                    FishDie(fish.fishId, FishDieBlendsReason.OUTSIDE, 0);
                }
            }
        }

        /// <summary>
        /// Seats the player: the cannon (ui_cannon) with its playerInfo set before it starts, the
        /// wing, and on the player's own seat the tips.
        /// </summary>
        public void AddPlayer(PlayerInfo player)
        {
            Game.players.Add(player);
            int relativeSeat = Position.GetRelativeSeat(player.seatId);
            GameObject cannon = Asset.LoadPrefab(seats, "ui_cannon", "cannon_" + Config.GetCannonResStr(player.cannonId));
            cannon.transform.localPosition = Position.GetCannonPositionUI(relativeSeat);
            if (relativeSeat >= 2)
            {
                cannon.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
            PlayerWeapon weapon = cannon.GetComponent<PlayerWeapon>();
            weapon.playerInfo = player;
            weapons[player.seatId] = weapon;
            PlayerWing wing = new GameObject("wing_" + player.seatId).AddComponent<PlayerWing>();
            wing.transform.SetParent(seats, false);
            wing.transform.localPosition = Position.GetSwingPositionUI(relativeSeat);
            wing.Init(player);
            if (player.seatId == Game.seatId)
            {
                Asset.LoadPrefab(seats, "ui_game", "player_tips");
            }
            if (Arena.inArena)
            {
                Asset.LoadPrefab<ArenaPlayerProperties>(seats, "ui_arena", "arena_player").Init(player);
            }
        }

        /// <summary>
        /// An arena match starts: its title shows, and the player's score and bullets are kept.
        /// </summary>
        public void StartArena()
        {
            Asset.LoadPrefab(seats, "ui_arena", "arena_game");
            EventCenter.Trigger("arena_show_title");
            Arena.arenaScore = Game.players.me.score;
            Arena.leftBullet = Game.players.me.leftBullet;
        }

        /// <summary>
        /// Each fish starts on its path where the server's clock puts it.
        /// </summary>
        public void AddFishes(List<FishNode> list)
        {
            foreach (FishNode fish in list)
            {
                fish.view = Asset.LoadPrefab<FishView>(transform, "fish", fish.fishResId.ToString());
                fish.view.transform.localPosition = Position.ConvertPtView(Position.Design2View(fish.pos));
                fish.view.Init(fish.fishResId, fish.fishId, fish.enterTime, fish.frozenTime, fish.pathId);
                List<float> times = Path.Get(fish.pathId).times;
                fish.leftTime = (float)(times[times.Count - 1] - (Utils.GetServerTimeElapse(fish.frozenTime) - fish.enterTime));
                fishes.Add(fish);
                if (Config.GetFish(fish.fishResId).fishType == FishType.BOSS)
                {
                    AddBossEffects(fish);
                }
            }
        }

        /// <summary>
        /// A boss comes with its entrance (effect/boss_enter_resId) and its effect
        /// (effect/boss_effect_resId), which waits for its catch.
        /// </summary>
        private void AddBossEffects(FishNode fish)
        {
            GameEffectEnter enter = Asset.LoadPrefab<GameEffectEnter>(effectUpperRoot, "effect", "boss_enter_" + fish.fishResId);
            enter.fishId = fish.fishId;
            enter.fishResId = fish.fishResId;
            GameEffectBossBase effect = Asset.LoadPrefab<GameEffectBossBase>(effectRoot, "effect", "boss_effect_" + fish.fishResId);
            effect.fishId = fish.fishId;
            effect.fishResId = fish.fishResId;
        }

        /// <summary>
        /// A live fish's view, wherever an effect has taken it, or a dying one's still here.
        /// </summary>
        public FishView GetFishByFishId(int fishId)
        {
            FishNode node = Find(fishId);
            if (node != null)
            {
                return node.view;
            }
            foreach (FishView fish in GetComponentsInChildren<FishView>())
            {
                if (fish.fishId == fishId)
                {
                    return fish;
                }
            }
            return null;
        }

        /// <summary>
        /// The live fish of the id, or null.
        /// </summary>
        private FishNode Find(int fishId)
        {
            return fishes.Find(f => f.fishId == fishId);
        }

        /// <summary>
        /// Where the fish is, in UI units; the centre for a fish not in the room.
        /// </summary>
        public Vector2 GetFishPosUI(int fishId)
        {
            FishNode fish = Find(fishId);
            return fish == null ? Vector2.zero : Position.View2UI(fish.view.transform.position);
        }

        /// <summary>
        /// The live fish in view, in the order they came.
        /// </summary>
        public List<FishNode> GetFishesInScreen()
        {
            return fishes.FindAll(f => Position.CheckInScreenView(f.view.transform.position));
        }

        /// <summary>
        /// The fish within radius (view units) of the centre, no two closer than spacing, so that
        /// a blast's hits spread over the screen.
        /// </summary>
        public List<int> GetFishesInRangeEvenly(Vector2 centre, float radius, float spacing = 0)
        {
            List<int> ids = new List<int>();
            List<Vector2> taken = new List<Vector2>();
            foreach (FishNode fish in fishes)
            {
                Vector2 pos = fish.view.transform.position;
                if (Vector2.Distance(pos, centre) <= radius && !taken.Exists(p => Vector2.Distance(p, pos) < spacing))
                {
                    ids.Add(fish.fishId);
                    taken.Add(pos);
                }
            }
            return ids;
        }

        /// <summary>
        /// The fish a line from a to b (view units) of the width passes through, each fish taken
        /// as a disc of its size.
        /// </summary>
        public List<int> GetFishAtLine(Vector2 a, Vector2 b, float width)
        {
            List<int> ids = new List<int>();
            foreach (FishNode fish in fishes)
            {
                Vector2 pos = fish.view.transform.position;
                Vector2 ab = b - a;
                float t = ab.sqrMagnitude == 0 ? 0 : Mathf.Clamp01(Vector2.Dot(pos - a, ab) / ab.sqrMagnitude);
                if (Vector2.Distance(pos, a + ab * t) <= (width + fish.view.fishSize) / 2)
                {
                    ids.Add(fish.fishId);
                }
            }
            return ids;
        }

        /// <summary>
        /// The fish dies for the reason (FishDieBlendsReason) at the seat's hand: its view plays
        /// the death, and fish_die (fishId, seatId, reason) is raised.
        /// </summary>
        public void FishDie(int fishId, int reason, int seatId, List<MsgCommonItem> items = null)
        {
            FishNode fish = Find(fishId);
            if (fish == null)
            {
                Debug.LogWarning("No fish " + fishId + " in the room to die");
                return;
            }
            fishes.Remove(fish);
            fish.view.Die(reason, seatId, items);
            StartCoroutine(RemoveView(fish.view));
            EventCenter.Trigger("fish_die", fishId, seatId, reason);
            PlayerInfo me = Game.players.me;
            if (me.lockFishId == fishId)
            {
                me.lockFishId = 0;
                EventCenter.Trigger("set_lock_mark", 0);
            }
        }

        /// <summary>
        /// A dead fish's view goes 3 s later, unless an effect took it, whose it is then.
        /// </summary>
        private IEnumerator RemoveView(FishView view)
        {
            yield return new WaitForSeconds(3);
            if (view != null && view.transform.parent == transform)
            {
                Destroy(view.gameObject);
            }
        }

        void OnMsgPlayerJoin(object[] arr)
        {
            AddPlayer(((MsgPlayerJoin)arr[0]).player);
        }

        void OnMsgFishAdd(object[] arr)
        {
            AddFishes(((MsgFishAdd)arr[0]).fishes);
        }

        /// <summary>
        /// The reply to the player's own shot: a reason other than 0 refuses it.
        /// </summary>
        void OnMsgFireResponse(object[] arr)
        {
            MsgFireResponse msg = (MsgFireResponse)arr[0];
            EventCenter.Trigger("fire_allow", Game.seatId, msg.reason == 0);
            if (msg.reason == 0)
            {
                Fire(Game.seatId, msg.weaponId, msg.totalGold);
            }
        }

        void OnMsgFireBroadcast(object[] arr)
        {
            MsgFireBroadcast msg = (MsgFireBroadcast)arr[0];
            Fire(msg.seatId, msg.weaponId, msg.gold);
        }

        /// <summary>
        /// The seat's cannon fires with the weapon, leaving the player the gold.
        /// </summary>
        void Fire(int seatId, int weaponId, long gold)
        {
            PlayerInfo player = Game.players.Get(seatId);
            if (player == null)
            {
                Debug.LogWarning("A shot from the empty seat " + seatId);
                return;
            }
            player.gold = gold;
            if (player.curWeapon.weaponId != weaponId)
            {
                player.curWeapon = new PlayerInfo.WeaponInfo(weaponId);
            }
            weapons[seatId].Fire();
            EventCenter.Trigger("player_fire", player.userId);
            if (Arena.inArena)
            {
                EventCenter.Trigger("ARENA_SUB_BULLET", seatId);
            }
        }

        void OnMsgCatchSuccess(object[] arr)
        {
            MsgCatchSuccess msg = (MsgCatchSuccess)arr[0];
            FishDie(msg.fishId, FishDieBlendsReason.BULLET, msg.seatId, msg.items);
        }

        /// <summary>
        /// A bullet hit the fish without catching it.
        /// </summary>
        void OnMsgCatchFailed(object[] arr)
        {
            FishNode fish = Find(((MsgCatchFailed)arr[0]).fishId);
            if (fish != null)
            {
                fish.view.OnBulletHit();
            }
        }

        /// <summary>
        /// A boss is caught (fFlg 3) and its event, if it has one, starts: catch_boss (operate, seatId, gameId,
        /// fishId, items, weaponId, rounds, gain, isCarrierBall, awake_round, max_rounds, boxId)
        /// reaches its effect, then the boss dies by the catch. The catcher's box waits to be
        /// claimed.
        /// </summary>
        void OnMsgCatchBoss(object[] arr)
        {
            MsgCatchBoss msg = (MsgCatchBoss)arr[0];
            if (Find(msg.fId) == null)
            {
                Debug.LogWarning("No boss " + msg.fId + " in the room to catch");
                return;
            }
            // The boss event runs until its effect ends it; a catch that does not kill (fFlg other
            // than 3), a summon ball of one round and the lucky fruit (1601) end at the catch.
            Game.isBossEvent = msg.fFlg == 3 && !(msg.isCarrierBall && msg.rounds == 0) && GetFishByFishId(msg.fId).fishResId != 1601;
            if (msg.seatId == Game.seatId)
            {
                GameEffectSettleBox.AddSettleBox(msg.boxId);
            }
            EventCenter.Trigger("catch_boss", msg.fFlg, msg.seatId, msg.gameId, msg.fId, msg.items, msg.weaponId, msg.rounds, msg.gain,
                msg.isCarrierBall, msg.awake_round, msg.max_rounds, msg.boxId);
            if (GetFishByFishId(msg.fId).fishResId == 1409)
            {
                // The Buddha palm crab strikes for its rounds; the catcher's gain waits for its end.
                int evtId = msg.seatId == Game.seatId ? HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, msg.gain, 101) : 0;
                Asset.LoadPrefab<GameEffectRuLaiShenZhang>(effectRoot, "effect", "rulaishenzhang").Init(msg.seatId, msg.fId, msg.rounds, (int)msg.gain, evtId);
            }
            FishDie(msg.fId, FishDieBlendsReason.BULLET, msg.seatId, msg.items);
        }

        /// <summary>
        /// A seat's super weapon starts: its effect takes the seat's touches (the player's own) and
        /// plays its fire and end; laser_begin or nbomb_begin tell the seat.
        /// </summary>
        void OnMsgSkillBegin(object[] arr)
        {
            MsgSkillBegin msg = (MsgSkillBegin)arr[0];
            if (MsgSkillBegin.IsLaser(msg.skillId))
            {
                Asset.LoadPrefab<GameEffectLaser>(effectRoot, "effect", "laser").Init(msg.seatId, msg.skillId);
                if (msg.seatId == Game.seatId)
                {
                    Game.play.isSkillLaser = true;
                }
                EventCenter.Trigger("laser_begin", msg.seatId);
            }
            else
            {
                Asset.LoadPrefab<GameEffectNbomb>(effectRoot, "effect", "nbomb").Init(msg.seatId, msg.skillId);
                EventCenter.Trigger("nbomb_begin", msg.seatId);
            }
        }

        /// <summary>
        /// A seat's arena score and bullets: the seat panels follow; the player's own running out
        /// shows the notice.
        /// </summary>
        void OnMsgArenaSync(object[] arr)
        {
            MsgArenaSync msg = (MsgArenaSync)arr[0];
            if (msg.seatId == Game.seatId)
            {
                if (msg.bullet == 0 && Arena.leftBullet > 0)
                {
                    Asset.LoadPrefab(seats, "ui_arena", "arena_bullet_use_up");
                }
                Arena.arenaScore = msg.score;
                Arena.leftBullet = msg.bullet;
            }
            EventCenter.Trigger("arena_sync_score", msg.seatId, msg.score);
            EventCenter.Trigger("arena_sync_bullet", msg.seatId, msg.bullet);
        }

        /// <summary>
        /// The minutes left show for 3 s.
        /// </summary>
        void OnMsgArenaNearlyEnd(object[] arr)
        {
            ArenaNearlyEnd notice = Asset.LoadPrefab<ArenaNearlyEnd>(seats, "ui_arena", "arena_nearly_end");
            notice.SetData(((MsgArenaNearlyEnd)arr[0]).minute);
            Destroy(notice.gameObject, 3f);
        }

        void OnMsgArenaMatchResult(object[] arr)
        {
            UIPopup.Load<ArenaEnd>("ui_arena", "arena_end").InitData((MsgArenaMatchResult)arr[0]);
        }

        /// <summary>
        /// Fury changes the cannon: rare guns change form while it lasts.
        /// </summary>
        void OnMsgFury(object[] arr)
        {
            MsgFury msg = (MsgFury)arr[0];
            PlayerInfo player = Game.players.Get(msg.seatId);
            if (player == null)
            {
                return;
            }
            player.isFury = msg.isFury;
            if (msg.seatId == Game.seatId)
            {
                Game.play.isSkillFury = msg.isFury;
                Me.furyLevel = msg.furyLevel;
            }
            if (msg.isFury)
            {
                weapons[msg.seatId].PlayRareGunEffect();
            }
            else
            {
                weapons[msg.seatId].StopRareGunEffect();
            }
        }

        void OnMsgLockFish(object[] arr)
        {
            MsgLockFish msg = (MsgLockFish)arr[0];
            PlayerInfo player = Game.players.Get(msg.seatId);
            if (player == null)
            {
                return;
            }
            player.lockFishId = msg.fishId;
            EventCenter.Trigger(msg.fishId != 0 ? "battery_lock_fish" : "battery_unlock_fish", msg.seatId, msg.fishId);
            if (msg.seatId == Game.seatId)
            {
                EventCenter.Trigger("set_lock_mark", msg.fishId);
            }
        }

        void OnMsgFreeze(object[] arr)
        {
            frozen = ((MsgFreeze)arr[0]).frozen;
            EventCenter.Trigger(frozen ? "evt_freeze" : "evt_unfreeze");
            foreach (FishNode fish in fishes)
            {
                if (frozen)
                {
                    fish.view.Freeze();
                }
                else
                {
                    fish.view.Unfreeze();
                }
            }
        }

        /// <summary>
        /// weapon_upgrade (seatId, weaponId, award) shows the award on the player's own seat.
        /// </summary>
        void OnMsgWeaponUnlock(object[] arr)
        {
            MsgWeaponUnlock msg = (MsgWeaponUnlock)arr[0];
            PlayerInfo player = Game.players.Get(msg.seatId);
            if (player == null)
            {
                return;
            }
            player.maxWeapon = new PlayerInfo.WeaponInfo(msg.weaponId);
            EventCenter.Trigger("weapon_upgrade", msg.seatId, msg.weaponId, msg.award);
        }

        /// <summary>
        /// The seat's wing is swapped by PlayerWing; a wing of the player's own that locks by
        /// itself looks for a fish when none is locked.
        /// </summary>
        void OnMsgDressWing(object[] arr)
        {
            MsgDressWing msg = (MsgDressWing)arr[0];
            for (int seatId = 0; seatId < 4; seatId++)
            {
                PlayerInfo player = Game.players.Get(seatId);
                if (player != null && player.userId == msg.userId)
                {
                    player.dressWing = msg.wingId + 10000;
                }
            }
            if (msg.userId == Me.userId)
            {
                EventCenter.Trigger("set_lock_mark", Game.players.me.lockFishId);
            }
        }

        /// <summary>
        /// The wing's auto lock chose a fish (0: none yet); the server locks it.
        /// </summary>
        void OnEventAutoLockFish(object[] arr)
        {
            if ((int)arr[0] != 0)
            {
                NetSender.LockFish((int)arr[0]);
            }
        }
    }
}
