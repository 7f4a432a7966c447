// 激光发射特效
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectLaser : MonoBehaviour
    {
        /// <summary>
        /// Moving lead segment; Update destroys it and sets it to null after the last bounce, and
        /// null then means the laser has finished travelling.
        /// </summary>
        private Transform transHead;
        /// <summary>
        /// The most recent body segment; it stretches along its local y axis as the head moves.
        /// </summary>
        private Transform transBody;
        private Vector2 moveDir; //移动方向

        /// <summary>
        /// Scheduled Utils.Tick values for the start and end of the current leg. Each new leg
        /// starts from the previous scheduled end rather than the current tick, so a late frame
        /// does not push back later legs.
        /// </summary>
        private long prevCollideTick;
        private long nextCollideTick;
        private Vector2 prevPoint;
        private Vector2 nextPoint;
        /// <summary>
        /// Target y scale of the current body: leg length divided by 640, so a 320-unit leg gives
        /// 0.5.
        /// </summary>
        private float bodyNextScale;
        /// <summary>
        /// Bounces taken so far; with maxRebound 3 the laser runs four legs before the head is
        /// removed.
        /// </summary>
        private int rebound; //弹射计数
        private const int maxRebound = 3;
        private int evtId;
        private bool readyFire;
        /// <summary>
        /// Divides the design-space distance to give the leg duration in Utils.Tick units, so
        /// raising it shortens every leg.
        /// </summary>
        private float speed = 1.5f; //临时增加段激光头的速度
        private TouchListener listener;
        private float laserWidth = 0;
        private float timer = 0;
        private int seatId;
        private int skillId;
        private Vector3 bodyCurrScale = Vector3.one;

        private bool hasEnergy = true;
        /// <summary>
        /// Fish ids already reported; cleared every 60th frame, so fish still on the beam are
        /// reported again.
        /// </summary>
        private List<int> collideFishes = new List<int>(); // 已碰撞鱼的缓存列表
        /// <summary>
        /// Start point of each leg in view space, in order; consecutive pairs form the finished
        /// segments that _CheckCollision keeps testing.
        /// </summary>
        private List<Vector2> edgePoints = new List<Vector2>(); // 已碰撞到屏幕边缘点的缓存列表

        /// <summary>
        /// Every body segment created, so _LaserOver can shrink all of them together.
        /// </summary>
        private List<GameObject> laserBodies = new List<GameObject>();

        /// <summary>
        /// Prefab names per skill id; Init fills them for 5106 to 5109 only, and _FireLaser and
        /// _CreatLaser index them directly, so any other skillId throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> laserHead = new Dictionary<int, string>();
        private Dictionary<int, string> laserBody = new Dictionary<int, string>();
        private Dictionary<int, string> laserTail = new Dictionary<int, string>();

        void OnEnable()
        {
            // 添加事件监听
            EventCenter.Listen("laser_fire", this.OnEventLaserFire);
            EventCenter.Listen("laser_end", this.OnEventLaserEnd);
        }
        void OnDisable()
        {
            // 移除事件监听
            EventCenter.Ignore("laser_fire", this.OnEventLaserFire);
            EventCenter.Ignore("laser_end", this.OnEventLaserEnd);

            TouchEngine.Remove(listener);
        }

        /// <summary>
        /// Only the local player's seat gets a touch listener; other seats act only on the
        /// laser_fire and laser_end events. The dictionaries are filled with Add, so a second Init
        /// on the same instance throws on the duplicate keys.
        /// </summary>
        public void Init(int seatId, int skillId)
        {
            this.seatId = seatId;
            this.skillId = skillId;

            if (seatId == Game.seatId)
            {
                readyFire = true;
                InitTouchListener();
            }

            laserHead.Add(5106, "e_shandian_leve01_tou");
            laserHead.Add(5107, "e_shandian_leve02_tou");
            laserHead.Add(5108, "e_shandian_leve03_tou");
            laserHead.Add(5109, "e_shandian_leve04_tou");

            laserBody.Add(5106, "e_shandian_leve01");
            laserBody.Add(5107, "e_shandian_leve02");
            laserBody.Add(5108, "e_shandian_leve03");
            laserBody.Add(5109, "e_shandian_leve04");

            laserTail.Add(5106, "e_shandian_leve01_mask");
            laserTail.Add(5107, "e_shandian_leve02_mask");
            laserTail.Add(5108, "e_shandian_leve03_mask");
            laserTail.Add(5109, "e_shandian_leve04_mask");
        }

        public void InitTouchListener()
        {
            listener = new TouchListener();
            listener.swallow = true;
            listener.onTouchBegin += this.OnTouchBegin;
            listener.onTouchMove += this.OnTouchMove;
            listener.onTouchEnd += this.OnTouchEnd;
            TouchEngine.Add(listener);
        }

        public bool OnTouchBegin(Vector2 ptUI)
        {
            // readyFire starts true only for the local seat and is cleared on release, so after
            // one aim and release every later touch is refused.
            if (!readyFire)
                return false;
            return true;
        }

        public void OnTouchMove(Vector2 ptUI)
        {
            // 旋转炮台
            EventCenter.Trigger("rotate_battery", Me.userId, ptUI);
        }

        public void OnTouchEnd(Vector2 ptUI)
        {
            readyFire = false;
            // Fires locally through the same laser_fire event other seats receive, then sends the
            // target to the server as a screen percentage.
            EventCenter.Trigger("laser_fire", Game.seatId, ptUI, skillId);

            NetSender.LaserFire(Position.Value2PercentUI(ptUI));
        }

        /// <summary>
        /// Expects a boxed int seat in arr[0] and a Vector2 UI point in arr[1]; the 0.4-second
        /// delay before _FireLaser applies to every seat.
        /// </summary>
        void OnEventLaserFire(params object[] arr)
        {
            if ((int)arr[0] != this.seatId)
                return;
            var ptUI = (Vector2)arr[1];

            this.gameObject
                .RunAction(GAction.Sequence(
                GAction.DelayTime(0.4f),
                GAction.CallFunc(() => { _FireLaser(ptUI); })
            ));
        }

        void OnEventLaserEnd(params object[] arr)
        {
            // Expects boxed ints: the seat first, then the gain that _LaserOver hands to the
            // big-win display.
            int seatId = (int)arr[0];
            int gain = (int)arr[1];
            if (seatId != this.seatId)
                return;

            _LaserOver(gain);

            if(seatId == Game.seatId)
                Game.play.isSkillLaser = false;
        }

        private void _FireLaser(Vector2 ptUI)
        {
            int relativeSeat = Position.GetRelativeSeat(seatId);
            var seatPoint = Position.GetSeatPositionUI(relativeSeat);
            var firePoint = Position.GetFirePositionUI(relativeSeat);

            // 目标方向
            var dir = ptUI - firePoint;

            // 初始移动方向
            var wDir = firePoint - seatPoint;
            // 炮台到目标方向的角度
            var angle = Vector2.SignedAngle(wDir, dir);
            // 初始方向旋转角度变化
            Utils.Rotate(ref wDir, Vector2.zero, Mathf.PI / 180 * angle);

            // Only the sprite angle gets the extra 180 degrees for seats 3 and up; the movement
            // direction comes from wDir and is not affected.
            if (relativeSeat >= 3)
                angle += 180;

            // wDir was turned by the signed angle from the barrel to the target, so moveDir points
            // from the fire point toward the touch.
            moveDir = wDir.normalized;

            Vector2 normalDir = Vector3.Normalize(dir);

            // 创建激光头
            firePoint = firePoint + normalDir * 100f;

            // The head starts 100 UI units out from the fire point along the aim direction; the
            // mask and the first body are placed at that same point.
            transHead = Asset.LoadPrefab(transform, "effect", laserHead[skillId], true).transform;
            transHead.localPosition = firePoint;

            // laser mask for battery
            GameObject laserMask = Asset.LoadPrefab(transform, "effect", laserTail[skillId], true);
            if (laserMask != null)
                laserMask.transform.localPosition = firePoint;

            // _CreatLaser copies the head's position and rotation, so it has to run after the head
            // is placed; the angles set below then overwrite both.
            _CreatLaser();

            transHead.localEulerAngles = new Vector3(0, 0, angle);
            transBody.localEulerAngles = new Vector3(0, 0, angle);
            laserMask.transform.localEulerAngles = new Vector3(0, 0, angle);

            // Both ticks start at now, so the first leg is timed from this call.
            this.prevCollideTick = this.nextCollideTick = Utils.Tick;
            _MoveToEdgePoint();

            Audio.PlayEffect("laser_fire");

            // 激光循环声音
            this.gameObject
                .RunAction(GAction.RepeatForever(GAction.Sequence(
                    GAction.CallFunc(() => { Audio.PlayEffect("laser"); }),
                    GAction.DelayTime(0.3443f) // 激光音效周期
                )));
        }

        /// <summary>
        /// Plans the next leg from the head's current position: finds where the ray along moveDir
        /// meets the screen edge, sets the body's target scale and the leg's end tick, and records
        /// the leg start in edgePoints.
        /// </summary>
        private void _MoveToEdgePoint()
        {
            if (!transHead || !transBody) return;

            var prevPt = (Vector2)transHead.localPosition;
            this.prevPoint = prevPt;
            var nextPoint = Position.View2UI(Position.GetCollisionEdgePosView(Position.UI2View(prevPt), this.moveDir));
            this.nextPoint = nextPoint;

            // 缩放比例
            float legLength = Vector2.Distance(this.prevPoint, this.nextPoint);
            bodyNextScale = legLength / 640;

            // 移动
            var prevPtDes = Position.View2Design(Position.UI2View(prevPt));
            var nextPointDes = Position.View2Design(Position.UI2View(nextPoint));
            // Duration uses design-space distance, while Update interpolates positions in UI
            // space.
            float duration = Vector2.Distance(prevPtDes, nextPointDes) / this.speed;

            this.prevCollideTick = this.nextCollideTick;
            this.nextCollideTick = this.nextCollideTick + (long)duration;

            edgePoints.Add(Position.UI2View(this.prevPoint));
        }

        /// <summary>
        /// Snaps the head to the leg end, fixes the body at its full length plus 0.1, and reflects
        /// moveDir off any screen edge the point lies within 1 unit of; a corner flips both
        /// components.
        /// </summary>
        private void _OnReachEdgePoint()
        {
            if (!transHead || !transBody) return;

            this.transHead.localPosition = this.nextPoint;
            transBody.localScale = new Vector3(1f, bodyNextScale + 0.1f, 1f);

            if (Mathf.Abs(Mathf.Abs(nextPoint.x) - Position.halfUIWidth) < 1f)
            {
                this.moveDir.x = -this.moveDir.x;
                var angle = this.transHead.localEulerAngles.z;
                // The effect points along its local y axis, so a side wall mirrors the angle to
                // its negative: 30 degrees becomes -30.
                this.transHead.localEulerAngles = new Vector3(0, 0, -angle);
            }

            if (Mathf.Abs(Mathf.Abs(nextPoint.y) - Position.halfUIHeight) < 1f)
            {
                this.moveDir.y = -this.moveDir.y;
                var angle = this.transHead.localEulerAngles.z;
                // A top or bottom wall mirrors the angle to 180 minus itself: 30 degrees becomes
                // 150.
                this.transHead.localEulerAngles = new Vector3(0, 0, 180 - angle);
            }
        }

        // 创建激光身体
        private void _CreatLaser()
        {
            // Each new body starts at the head with zero length and the head's current, already
            // reflected rotation; Update then grows its y scale along the leg.
            GameObject laserObj = Asset.LoadPrefab(transform, "effect", laserBody[skillId], true);
            this.transBody = laserObj.transform;
            this.transBody.localPosition = this.transHead.localPosition;
            this.transBody.rotation = this.transHead.rotation;

            this.transBody.localScale = new Vector3(1f, 0, 1f);

            this.laserBodies.Add(this.transBody.gameObject);
        }

        private void _LaserOver(int gain)
        {
            foreach (var body in this.laserBodies)
            {
                // Collapses each segment's width to zero over 0.75 seconds while keeping its
                // length.
                body.RunAction(GAction.ScaleTo(0.75f, 0, body.transform.localScale.y, 1));
            }
            if (this.seatId == Game.seatId)
            {
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10, 0, (int)EventConsume.SkillLaserGain);
            }

            // After one second, stops sound effects, shows the win only for the local seat using
            // the event id registered above, then removes itself.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1),
                GAction.CallFunc(() =>
                {
                    Audio.StopEffect();
                    if (this.seatId == Game.seatId)
                    {
                        GameEffect.inst.BigWin(gain,evtId);
                    }
                }),
                GAction.RemoveSelf()));
        }

        private void _CheckCollision()
        {
            if (GameView.inst == null)
                return;

            // Gathers fish on the live leg, from the head back to the leg start, and on every
            // finished leg; an id can appear on several legs, and the loop below reports it only
            // once.
            List<int> fishes = new List<int>();

            if (transHead)
            {
                Vector2 node = Position.UI2View(transHead.localPosition);
                Vector2 prevNode = Position.UI2View(this.prevPoint);
                fishes = GameView.inst.GetFishAtLine(node, prevNode, laserWidth);
            }

            for (int i = 1; i < edgePoints.Count; ++i)
            {
                List<int> lineFishes = GameView.inst.GetFishAtLine(edgePoints[i], edgePoints[i - 1], laserWidth);
                foreach (var fishid in lineFishes)
                    fishes.Add(fishid);
            }

            foreach (var fishId in fishes)
            {
                if (!collideFishes.Contains(fishId))
                {
                    collideFishes.Add(fishId);

                    // 目前都是攻击自己打到的鱼
                    if (this.seatId == Game.seatId)
                    {
                        NetSender.LaserHitFish(fishId);
                    }

                    if(Game.players.Get(this.seatId) != null && RobotModel.isMyRobot(this.seatId))
                    {
                        EventCenter.Trigger(RobotEvent.EVT_ROBOT_LASER_HIT_FISH,this.skillId,fishId,this.seatId);
                    }
                }
            }
            // 每隔一定时间清空一次
            if (Time.frameCount % 60 == 0)
                collideFishes.Clear();
        }

        // Update is called once per frame
        void Update()
        {
            // Collision runs every frame, also after the head is gone, so the finished segments
            // keep hitting fish for as long as this component updates.
            if (hasEnergy)
                this._CheckCollision();

            // Without a head: before firing there is no body either, so nothing happens; after the
            // last bounce the final body keeps lengthening by 0.03 scale per frame.
            if (!this.transHead)
            {
                if (this.transBody)
                {
                    transBody.localScale += new Vector3(0, 0.03f, 0);
                }
                return;
            }

            var currTick = Utils.Tick;
            if (this.nextCollideTick > currTick)
            {
                //计算新的位置
                float ratio = (currTick - this.prevCollideTick) / (float)(this.nextCollideTick - this.prevCollideTick);
                // Halfway between the two ticks gives ratio 0.5, putting the head at the leg's
                // midpoint and the body at half of bodyNextScale.
                this.transHead.localPosition = Vector2.Lerp(this.prevPoint, this.nextPoint, ratio);

                bodyCurrScale.y = Mathf.Lerp(0, bodyNextScale, ratio);
                transBody.localScale = this.bodyCurrScale;
            }
            else
            {
                // Order matters: reflect first, plan the next leg from the new direction, then
                // create the body, which copies the head's reflected rotation.
                this._OnReachEdgePoint();
                if (this.rebound >= maxRebound)
                {
                    // Records the final head position so the last leg stays in the hit checks,
                    // in view space like the other points.
                    edgePoints.Add(Position.UI2View(this.transHead.localPosition));
                    Destroy(this.transHead.gameObject);
                    this.transHead = null;
                    return;
                }
                // 动作完成再继续
                this._MoveToEdgePoint();
                this._CreatLaser();
                this.rebound += 1;
            }
            timer = timer + Time.deltaTime;
        }
    }
}
