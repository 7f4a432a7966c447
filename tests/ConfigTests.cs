/*
 * Checks the config tables that Boot.Start loads and the static Config lookups built on them:
 * string, item, weapon, wing, fish, record-round and cannon rows, the id and icon conversions
 * between "prefix:id" names and numeric ids, and the loader's handling of a test table.
 * RawTableReader subclasses Config only to call the raw loader. The last test combines the
 * equipped weapon, the bag and diamonds to check whether crystals are enough.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class ConfigTests
    {
        public ConfigTests()
        {
            Boot.Start();
        }

        [Fact]
        public void StartLoadsEveryTable()
        {
            Assert.NotNull(Framework4Unity.Instance);
            // The first table, one from the middle, the last, and the paths loaded after them.
            Assert.Equal("金币", Config.Str("string_jinbi"));
            Assert.Equal("string_paotai_115", Config.GetPaotai(115).name);
            Assert.Equal(1.5f, Config.GetRecordRounds(1512, 4)[0].BeginTime);
            Assert.Equal(8f, Path.Get(1).times[3]);
        }

        [Fact]
        public void StrTurnsBackslashNIntoNewlineAndReturnsMissingKeys()
        {
            Assert.Equal("锁定一条鱼\n持续30秒", Config.Str("string_suoding_miaoshu"));
            // A key with no entry comes back as itself instead of null or empty.
            Assert.Equal("no_such_key", Config.Str("no_such_key"));
        }

        [Fact]
        public void ItemLookups()
        {
            Assert.Equal("icon_gold", Config.GetItem(101).icon);
            Assert.Equal("钻石", Config.GetItem(102).itemName);
            Assert.Equal("icon_lock", Config.GetItem(3101).icon);
            Assert.Null(Config.GetItem(9999));

            // Text names accept a prefix, a full 1xxxx id or a bare number: "item:13101" and
            // "13101" both map to item 3101.
            Assert.Equal("icon_gold", Config.GetItemIcon("user:chip"));
            Assert.Equal("icon_lock", Config.GetItemIcon("item:13101"));
            Assert.Equal("icon_lock", Config.GetItemIcon("13101"));
            // An unknown id given as text yields an empty string, while the same miss as a number
            // (below) yields null.
            Assert.Equal("", Config.GetItemIcon("item:19999"));
            Assert.Equal("icon_lock", Config.GetItemIcon(3101));
            Assert.Null(Config.GetItemIcon(9999));

            // User-currency names and item names map to ids, the 1xxxx form drops its leading 1
            // (13564 to 3564), a plain name like "gangzhu" is looked up, and "chip" without its
            // "user:" prefix gives 0.
            Assert.Equal(102, Config.GetItemId("user:diamond"));
            Assert.Equal(103, Config.GetItemId("user:coupon"));
            Assert.Equal(3564, Config.GetItemId("item:13564"));
            Assert.Equal(3588, Config.GetItemId("gangzhu"));
            Assert.Equal(3101, Config.GetItemId("13101"));
            Assert.Equal(0, Config.GetItemId("chip"));
        }

        [Fact]
        public void RowLookups()
        {
            // Each lookup gives null for an id with no row.
            Assert.Equal(35, Config.GetForge(2136).weapon_lvl);
            Assert.NotNull(Config.GetWeapon(2136));
            Assert.Null(Config.GetWeapon(1));
            Assert.Equal(1, Config.GetConfigWing(3901).permanent);
            Assert.Equal(new[] { 1, 2 }, Config.GetConfigWing(3901).effects);
            Assert.Null(Config.GetConfigWing(3999));
            Assert.Equal("fury_115", Config.GetPaotai(115).fury_audio);
            Assert.NotNull(Config.GetFish(1537));
            Assert.Null(Config.GetFish(1));
        }

        [Fact]
        public void RecordRoundsAreACopyOfTheRoundOrTheDefault()
        {
            List<Config.RecordRound> rounds = Config.GetRecordRounds(1538, 4);
            Assert.Equal(2, rounds.Count);
            Assert.Equal(2f, rounds[1].BeginTime);
            Assert.Equal(1.5, rounds[1].Speed);
            // Clearing the returned list leaves the stored rounds untouched: the next call again
            // has two, so each call hands out a copy.
            rounds.Clear();
            Assert.Equal(2, Config.GetRecordRounds(1538, 4).Count);
            // A round with no times falls back to the default; an unknown fish has none.
            Assert.Equal(6f, Config.GetRecordRounds(1538, 5)[0].EndTime);
            Assert.Empty(Config.GetRecordRounds(1, 5));
        }

        [Fact]
        public void CannonsAnswerOnlyOnceRefreshed()
        {
            // Cannons give nothing until RefreshCannon supplies the ids to keep; 135 is outside
            // the refreshed list and stays null.
            Assert.Null(Config.GetCannon(115));
            Config.RefreshCannon(new List<int> { 115, 125 });
            Assert.Equal(2, Config.GetCannons().Count);
            Config.Cannon cannon = Config.GetCannon(115);
            // Found by item id too.
            Assert.Same(cannon, Config.GetCannon(3452));
            // "1;2" gives one array a group; "3111:5,3112:2" one step of two items.
            Assert.Equal(2, cannon.effect.Count);
            Assert.Equal(new[] { 2 }, cannon.effect[1]);
            Assert.Single(cannon.material);
            Assert.Equal(3112, cannon.material[0][1].itemId);
            Assert.Equal(2, cannon.material[0][1].count);
            Assert.Null(Config.GetCannon(135));
        }

        [Fact]
        public void PublicConfigReaders()
        {
            Assert.True(Config.IsUseFishMedal());
            Assert.Equal(1001, Config.CloudId());
            Assert.Equal(30, Config.vipRecharge(2));
            // A VIP level with no recharge entry gives 0.
            Assert.Equal(0, Config.vipRecharge(9));
            Assert.Equal(1000, Config.WeekMemberReward()[2]);
            Assert.Equal(1000, Config.RealNameAuthReward()[101]);
            Assert.StartsWith("http://127.0.0.1", Config.BIReportUrl());
        }

        /// <summary>
        /// Reaches the loader itself, on the tests' own table in the config bundle (data/).
        /// </summary>
        private class RawTableReader : Config
        {
            public Dictionary<string, Dictionary<string, string>> Read(string name)
            {
                // Reaching LoadRawTable is the only reason for this subclass; it returns rows
                // keyed by id, each a column-to-value map.
                return LoadRawTable(name);
            }
        }

        [Fact]
        public void LoaderKeepsOneHeaderDropsBadLinesAndKeepsTheLastDuplicate()
        {
            // Of the test table's lines, only id 1 survives, and its values come from the last
            // line with that id.
            var table = new RawTableReader().Read("ct_loader_test");
            Assert.Equal(new[] { "1" }, new List<string>(table.Keys));
            Assert.Equal("d", table["1"]["name"]);
            Assert.Equal("4", table["1"]["list"]);
            Assert.Equal("1", table["1"]["id"]);
        }

        [Fact]
        public void HeldItemsAreCountedAndMissingOnesCountAsZero()
        {
            // Weapon 2136 picks the crystal counts that crystalEnough checks.
            Me.weaponId = 2136;
            HandlerPlayerProperty.inst.diamond = 20;
            Bag.inst.SetBagInfo(new MsgItemList(JObject.Parse("{\"result\":{\"tabs\":[{\"items\":[]}]}}")));
            Assert.Null(Bag.inst.GetItemInfoById(3111));
            Assert.Equal(0, HandlerPlayerProperty.inst.GetItemCount(3111));
            // With an empty bag a missing item reads as null in the bag but 0 as a count, and the
            // crystals are not enough.
            Assert.False(Config.crystalEnough());

            // 2136 needs 15 purple (3111), 15 blue (3112), 10 yellow (3113) and 10 red (3114).
            Bag.inst.SetBagInfo(new MsgItemList(JObject.Parse("{\"result\":{\"tabs\":[{\"items\":["
                + "{\"id\":1,\"kindId\":13111,\"count\":15},{\"id\":2,\"kindId\":13112,\"count\":15},"
                + "{\"id\":3,\"kindId\":13113,\"count\":10},{\"id\":4,\"kindId\":13114,\"count\":10}]}]}}")));
            Assert.Equal(15, Bag.inst.GetItemInfoById(3111).count);
            Assert.True(Config.crystalEnough());
            // Holding every crystal is not sufficient: with one diamond fewer (19 instead of 20)
            // the check fails again, so diamonds are part of the requirement too.
            HandlerPlayerProperty.inst.diamond = 19;
            Assert.False(Config.crystalEnough());
        }
    }
}
