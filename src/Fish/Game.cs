using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The current room session.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// 0 outside a room; the first five digits of a room's id name its kind.
        /// </summary>
        public static int roomId;
        /// <summary>
        /// The local player's seat in the room.
        /// </summary>
        public static int seatId;
        /// <summary>
        /// The local player is in a room, playing.
        /// </summary>
        public static bool playing;
        /// <summary>
        /// A boss was caught and its event runs: no other boss makes its entrance meanwhile.
        /// </summary>
        public static bool isBossEvent;
        /// <summary>
        /// The player plays alone, in the single-player room (GameViewSingleMode).
        /// </summary>
        public static bool isSingleMode;
        public static GamePlayers players = new GamePlayers();
        public static GamePlay play = new GamePlay();
        /// <summary>
        /// Whether the hostess voice plays on rewards.
        /// </summary>
        public static bool isLzlAudioOpen = true;

        /// <summary>
        /// The server seated the player: the room's clock and open cannons are set, and its view
        /// is made with its seats and fish.
        /// </summary>
        public static void Enter(MsgEnterRoom msg)
        {
            Release();
            roomId = msg.roomId;
            seatId = msg.seatId;
            playing = true;
            Arena.inArena = msg.arena;
            Utils.SetServerTime(msg.time);
            Config.RefreshCannon(msg.cannons);
            Weapon.allGunList = msg.cannons;
            new GameObject("GameView").AddComponent<GameView>();
            foreach (PlayerInfo player in msg.players)
            {
                GameView.inst.AddPlayer(player);
            }
            GameView.inst.AddFishes(msg.fishes);
            if (Arena.inArena)
            {
                GameView.inst.StartArena();
            }
            EventCenter.Trigger("set_lock_mark", players.me.lockFishId);
        }

        /// <summary>
        /// Leaves the room: the boxes still waiting are claimed, its view goes, and the session
        /// starts empty.
        /// </summary>
        public static void Release()
        {
            GameEffectSettleBox.GetAllSettleBox();
            if (GameView.inst != null)
            {
                Object.Destroy(GameView.inst.gameObject);
                GameView.inst = null;
            }
            roomId = 0;
            playing = false;
            isBossEvent = false;
            Arena.inArena = false;
            players = new GamePlayers();
            play = new GamePlay();
        }
    }
}
