/*
 * Holds the lucky-strike activity state in one shared instance: the activity date, the free-draw
 * flag and wait time, the prize items, the rank list and the local player's own rank entry. It is
 * plain data with no logic; other code fills it and reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json.Linq;
using Random = UnityEngine.Random;

namespace Fish
{
    public class ActivityLuckyStrike
    {
        public static ActivityLuckyStrike inst = new ActivityLuckyStrike();
        public string actDate;
        public bool canFreeDraw = false;
        public int waitSecond;

        public List<Item> items = new List<Item>();
        public List<RankItem> ranks = new List<RankItem>();
        /// <summary>
        /// Stays null until the player's own rank is set, so readers must check for null before
        /// use.
        /// </summary>
        public RankItem myrank = null;

        public class Item
        {
            public string name;
            public string desc;
            public string title;
            public string icon;
            public int count = 0;
        }

        public class RankItem
        {
            public int rank = 0;
            public string head;
            public string name;
            public int vip = 0;
            public int score = 0;
            public string itemIcon;
            public int itemCount = 0;
        }
    }

}
