/*
 * Tracks badge counts keyed by feature name, merged from server messages, and answers whether a UI
 * badge should show. One instance is created on first access and holds one dictionary. Both
 * message handlers merge incoming entries into that dictionary and then raise the "game_notify"
 * event so listeners can query again. GetNotify reads a feature's own count and a locally stored
 * PlayerPrefs flag, or, for group badges such as the lobby menu, activity, gift store, achievement
 * and anniversary buttons, checks whether any member entry has a positive count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameNotify
    {
        private static GameNotify _inst;

        /// <summary>
        /// Latest server-reported entry for each feature name; the handlers merge into it and every
        /// query reads it.
        /// </summary>
        public Dictionary<string, NotifyBase> _notifyList;

        private List<string> _noticeName;

        public static GameNotify Inst
        {
            get
            {
                if (_inst == null)
                {
                    // The constructor runs Init, so the dictionary exists before any handler or
                    // query touches it.
                    _inst = new GameNotify();
                }

                return _inst;
            }
        }

        private GameNotify()
        {
            Init();
        }

        /// <summary>
        /// Calling Init again replaces the dictionary with an empty one, dropping every count
        /// received so far.
        /// </summary>
        public void Init()
        {
            _noticeName = new List<string>
            {
                "actDailyTk",
                "checkin",
                "message",
                "charge",
                "dailyTask",
                "free_coin_lottery",
                "wx_share_3d_activity",
                "achievement_system_1",
                "achievement_system_2",
                "achievement_system_3",
                "rechargeGifts",
                "magicbox",
                "grow_up_fund",
                "new_year_checkin",
                "gan_nian_shou",
                "theme_task",
                "theme_exchange",
                "egg_collect",

            };
            _notifyList = new Dictionary<string, NotifyBase>();
        }

        public void OnMsgGameNotify(MsgGameNotify notify)
        {
            // Existing keys get the new entry and new keys are added; keys absent from the message
            // keep their previous value, so a badge clears only when an entry with a zero count
            // arrives.
            foreach (KeyValuePair<string, NotifyBase> item in notify.notifyList)
            {
                if (_notifyList.ContainsKey(item.Key))
                {
                    _notifyList[item.Key] = item.Value;
                }
                else
                {
                    _notifyList.Add(item.Key, item.Value);
                }
            }

            // Raised once, after the whole batch is merged, so listeners read a complete state.
            EventCenter.Trigger("game_notify");
        }

        public void OnMsgGameNotifyUpdate(MsgGameNotifyReport notify)
        {
            foreach (KeyValuePair<string, NotifyBase> item in notify.notifyList)
            {
                if (_notifyList.ContainsKey(item.Key))
                {
                    _notifyList[item.Key] = item.Value;
                }
                else
                {
                    _notifyList.Add(item.Key, item.Value);
                }
            }

            EventCenter.Trigger("game_notify");
        }

        public bool GetNotify(string name)
        {
            // A name with its own entry takes precedence, and the group names below are consulted
            // only when no such entry exists. The badge shows if the count is positive or the
            // PlayerPrefs value under the same name is above zero. For example, a count of 0 with
            // a stored flag of 1 still shows.
            if (_notifyList.ContainsKey(name))
            {
                return _notifyList[name]._count > 0 || PlayerPrefs.GetInt(name, 0) > 0;
            }
            if (name == "lobby_menu")
            {
                return GetNotifyLobbySetting();
            }

            if (name == "activity_fish")
            {
                return GetNotifyActivity();
            }

            if (name == "gift_store")
            {
                return GetNotifyShopGift();
            }

            if (name == "achievement_system")
            {
                return GetNotifyAchievement();
            }

            // This badge depends only on the local flag, not on server counts.
            if (name == "game_competition")
            {
                return PlayerPrefs.GetInt(name, 0) > 0;
            }
            if (name == "btnAnniversary")
            {
                // Shows when the four anniversary counts sum above zero or cake_blessing has a
                // positive count.
                return GetNotifyAnniversaryButton() > 0 || has("cake_blessing");
            }
            return false;
        }

        public int GetNotifyCount(string name)
        {
            if (_notifyList.ContainsKey(name))
            {
                // Unknown names return 0, so a missing feature and a zero count look the same to
                // callers.
                return _notifyList[name]._count;
            }
            return 0;
        }

        public bool GetNotifyLobbySetting()
        {
            return has("message") || has("checkin");
        }

        public bool GetNotifyActivity()
        {
            return has("charge") ||
                has("dailyTask") ||
                has("grow_up_fund") ||
                has("free_coin_lottery") ||
                has("wx_share_3d_activity") ||
                has("second_anniversary_lottery") ||
                has("theme_task") ||
                has("theme_exchange") ||
                has("rechargeGifts") ||
                has("magicbox");
        }

        public bool GetNotifyShopGift()
        {
            return has("gift_store_TY28GIFTSTORE12001") ||
                 has("gift_store_TY28GIFTSTORE12101") || 
                 has("gift_store_TY28GIFTSTORE12202") || 
                 has("gift_store_TY28GIFTSTORE12203") || 
                 has("gift_store_TY28GIFTSTORE12204") || 
                 has("gift_store_TY28GIFTSTORE12205") || 
                 has("gift_store_TY28GIFTSTORE12206") || 
                 has("gift_store_TY28GIFTSTORE12207") || 
                 has("gift_store_TY28GIFTSTORE12208"); 
        }

        private bool has(string name)
        {
            // Unlike GetNotify, this ignores PlayerPrefs flags, and a missing key counts as no
            // badge.
            return _notifyList.ContainsKey(name) && _notifyList[name]._count > 0;
        }

        private bool GetNotifyAchievement()
        {
            return has("achievement_system_1") ||
                has("achievement_system_2") ||
                has("achievement_system_3");
        }

        public int GetNotifyAnniversaryButton()
        {
            // Features with no entry contribute 0. For example, push_penguin at 2 and jump_roll at
            // 1 with the other two absent gives 3.
            int penguinCount = 0, jumpRollCount = 0, monopolyCount = 0, exchangeShopCount = 0;
            if (_notifyList.ContainsKey("push_penguin"))
            {
                penguinCount = _notifyList["push_penguin"]._count;
            }
            if (_notifyList.ContainsKey("jump_roll"))
            {
                jumpRollCount = _notifyList["jump_roll"]._count;
            }
            if (_notifyList.ContainsKey("monopoly2_game"))
            {
                monopolyCount = _notifyList["monopoly2_game"]._count;
            }
            if (_notifyList.ContainsKey("zhounian_exchange_shop"))
            {
                exchangeShopCount = _notifyList["zhounian_exchange_shop"]._count;
            }

            return penguinCount + jumpRollCount + monopolyCount + exchangeShopCount;
        }
    }
}
