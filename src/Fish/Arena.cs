/*
 * Holds arena state shared across the game. Static fields cover the in-arena flag, remaining
 * bullets and scores, and instance fields hold the room list, arena info and reward list from
 * server messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json.Linq;
using Random = UnityEngine.Random;

namespace Fish
{
    public class Arena
    {
        static public Arena inst = new Arena();
        public static bool inArena = false;
        public List<MsgArenaList.Rooms> matchList;
        public MsgArenaInfo arenaInfo;
        public MsgArenaRewardList matchRewardInfo;
        public bool isArenaTaskRewardEnd;
        public static int leftBullet;
        public static int arenaScore;
        public static int arenaTaskScore;
    }

}
