/*
 * Config loads the game's tab-separated tables and one JSON file from the "config" asset group
 * into typed dictionaries, then answers static lookups. Missing keys get null, 0 or "" in return.
 * Init builds a new instance, stores it in the static inst before any loader runs, and then calls
 * each loader in a fixed sequence. LoadRawTable is the parser they share; the loaders turn its
 * string cells into typed rows with int.Parse and float.Parse and store them with Dictionary.Add,
 * so a malformed cell, a missing column or a clashing key throws and stops Init. Cannons load in
 * two stages: every row goes into cfgCannons, and RefreshCannon copies the player's set into the
 * cannons dictionary that the other cannon queries read. Item texts, cannon levels and boss
 * recordings can change at runtime, and the next Init discards those changes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using System;
using System.Xml.Serialization;

namespace Fish
{
    public partial class Config
    {
        /// <summary>
        /// Every static accessor reads through this one instance. Init assigns a fresh object here
        /// before loading, so loaders that write through inst (LoadCannon does) fill the instance
        /// being built. A loader that throws leaves inst pointing at a partly filled instance whose
        /// later tables are empty.
        /// </summary>
        private static Config inst = new Config();

        /// <summary>
        /// Root object of the cj_public JSON file. The scalar accessors (IsUseFishMedal, CloudId,
        /// vipRecharge and others) read keys from it directly, while publicConfigers holds the same
        /// top-level values indexed by property name.
        /// </summary>
        private JObject jObjPublicConfig;

        /// <summary>
        /// The three achievement tables keep their first-column ids as unparsed strings, so ids are
        /// matched as text: "7" and "07" are different keys here, though an int-keyed table would
        /// reject them as a duplicate.
        /// </summary>
        private Dictionary<string, ConfigAchievement> achievementCareer = new Dictionary<string, ConfigAchievement>();
        private Dictionary<string, ConfigAchievement> achievementFish = new Dictionary<string, ConfigAchievement>();
        private Dictionary<string, ConfigAchievement> achievementActivity = new Dictionary<string, ConfigAchievement>();
        /// <summary>
        /// Keyed by the first column of ct_big_monster_ranking, which the loader also stores as the
        /// row's rank.
        /// </summary>
        private Dictionary<int, BigMonsterReward> bigMonsterRewards = new Dictionary<int, BigMonsterReward>();
        private Dictionary<int, ConfigBossEffect> configBossEffectDic = new Dictionary<int, ConfigBossEffect>();
        /// <summary>
        /// Holds every row of ct_cannon. Lookups never read it directly; RefreshCannon copies
        /// selected entries from it into cannons.
        /// </summary>
        private Dictionary<int, Cannon> cfgCannons = new Dictionary<int, Cannon>();
        /// <summary>
        /// The cannons chosen by the last RefreshCannon call. GetCannons, GetCannon,
        /// GetCannonResStr, the speciality descriptions and BiCanUP read only this dictionary, so
        /// it is empty after each Init until RefreshCannon runs. It holds the same Cannon objects
        /// as cfgCannons, so a change to curLevel shows in both.
        /// </summary>
        private Dictionary<int, Cannon> cannons = new Dictionary<int, Cannon>();
        private Dictionary<int, CannonEffect> cannonEffects = new Dictionary<int, CannonEffect>();
        private Dictionary<int, CannonMethod> cannonMethods = new Dictionary<int, CannonMethod>();
        /// <summary>
        /// Entries whose unlock column was "0" keep levels as null; the description methods test
        /// for that null.
        /// </summary>
        private Dictionary<int, CannonSpeciality> cannonSpeciality = new Dictionary<int, CannonSpeciality>();
        private Dictionary<int, ConfigCardSysInfo> configCardSysInfo = new Dictionary<int, ConfigCardSysInfo>();
        private Dictionary<int, ConfigCardSys> configCardSys = new Dictionary<int, ConfigCardSys>();
        private Dictionary<int, ConfigCompetition> competition = new Dictionary<int, ConfigCompetition>();
        /// <summary>
        /// Keyed by the row's rank; see LoadCompetitionReward.
        /// </summary>
        private Dictionary<int, ConfigCompetitionReward> arenaReward = new Dictionary<int, ConfigCompetitionReward>();
        private Dictionary<int, DailyQuest> DailyQuests = new Dictionary<int, DailyQuest>();
        private Dictionary<int, DailyQuestLucky> DailyQuestLuckys = new Dictionary<int, DailyQuestLucky>();
        private Dictionary<int, DailyQuestReward> DailyQuestRewards = new Dictionary<int, DailyQuestReward>();
        private Dictionary<int, DuanWuTask> DuanWuTasks = new Dictionary<int, DuanWuTask>();
        private Dictionary<int, ConfigEggTips> configEggTips = new Dictionary<int, ConfigEggTips>();
        private Dictionary<int, ConfigExperssion> experssion = new Dictionary<int, ConfigExperssion>();
        private Dictionary<int, Fish> fishes = new Dictionary<int, Fish>();
        private Dictionary<int, FishFrame> fishFrames = new Dictionary<int, FishFrame>();
        private Dictionary<int, Forge> forges = new Dictionary<int, Forge>();
        private Dictionary<int, ConfigGuideInfo> guideInfoDic = new Dictionary<int, ConfigGuideInfo>();
        private Dictionary<int, Item> items = new Dictionary<int, Item>();
        /// <summary>
        /// Maps a language key to its string_zhcn text as stored in the table. The two-character
        /// sequence backslash-n stays literal here and becomes a newline only when Str returns it.
        /// </summary>
        private Dictionary<string, string> strs = new Dictionary<string, string>();
        private Dictionary<int, Lottery> lotterys = new Dictionary<int, Lottery>();
        private Dictionary<int, LotteryUnion> lotteryUnions = new Dictionary<int, LotteryUnion>();
        private Dictionary<int, ConfigMatchTask> matchTask = new Dictionary<int, ConfigMatchTask>();
        private Dictionary<int, MerryChristmas> DictMerryChristmas = new Dictionary<int, MerryChristmas>();
        private Dictionary<int, MerryChristmasRanking> DictMerryChristmasRanking = new Dictionary<int, MerryChristmasRanking>();
        private Dictionary<int, MerryChristmasTask> DictMerryChristmasTask = new Dictionary<int, MerryChristmasTask>();

        private Dictionary<int, MerryChristmasTips> DictMerryChristmasTips = new Dictionary<int, MerryChristmasTips>();

        private Dictionary<int, ConfigMiniGame1> miniGames1 = new Dictionary<int, ConfigMiniGame1>();
        private Dictionary<int, ConfigMiniGame2> miniGames2 = new Dictionary<int, ConfigMiniGame2>();
        private Dictionary<int, MoneyTree> moneyTree = new Dictionary<int, MoneyTree>();
        private Dictionary<int, ConfigMonopoly> configMonopolyDic = new Dictionary<int, ConfigMonopoly>();
        private Dictionary<int, NewbieTaskConfig> newbieTaskConfig = new Dictionary<int, NewbieTaskConfig>();
        private Dictionary<int, NewShare> NewShares = new Dictionary<int, NewShare>();
        private Dictionary<int, Paotai> paotais = new Dictionary<int, Paotai>();
        /// <summary>
        /// Top-level properties of cj_public, keyed by property name, for the accessors that need a
        /// whole nested JSON object rather than one scalar.
        /// </summary>
        private Dictionary<string, JToken> publicConfigers = new Dictionary<string, JToken>();
        /// <summary>
        /// Used only for its typed readers (Bool, String, Int) over jObjPublicConfig.
        /// </summary>
        private MsgBase jsonMsgHelper = new MsgBase();
        private Dictionary<int, RebateTask> rebateTasks = new Dictionary<int, RebateTask>();
        // key是大阶的ID
        private Dictionary<int, Recording> Recordings = new Dictionary<int, Recording>();
        /// <summary>
        /// Keyed by the scene table's first column as a string, so lookups must pass the exact farm
        /// name text.
        /// </summary>
        private Dictionary<string, ConfigScene> scene = new Dictionary<string, ConfigScene>();
        private Dictionary<int, ConfigSeries> configSeriesDic = new Dictionary<int, ConfigSeries>();

        private Dictionary<int, ConfigShop> storeConfigs = new Dictionary<int, ConfigShop>();
        private Dictionary<int, Skill> skills = new Dictionary<int, Skill>();
        /// <summary>
        /// Keyed by the product id string from ct_store's first column.
        /// </summary>
        private Dictionary<string, ProductConf> products = new Dictionary<string, ProductConf>();
        private Dictionary<int, ConfigTurnTable> turnTable = new Dictionary<int, ConfigTurnTable>();
        private Dictionary<int, UserLvel> userLvels = new Dictionary<int, UserLvel>();
        private Dictionary<int, UserName> userNames = new Dictionary<int, UserName>();
        private Dictionary<int, Weapon> weapons = new Dictionary<int, Weapon>();
        private Dictionary<int, WeaponForge> weaponForges = new Dictionary<int, WeaponForge>();
        private Dictionary<int, WeaponUnlock> weaponUnlocks = new Dictionary<int, WeaponUnlock>();
        private Dictionary<int, ConfigWing> configWingsDic = new Dictionary<int, ConfigWing>();

        /// <summary>
        /// Rebuilds the whole configuration through Init and then re-initialises FishType, Path and
        /// Track. Reload rebuilds only Config.
        /// </summary>
        public static void Reset()
        {
            Init();
            FishType.Init();
            Path.Init();
            Track.Init();
        }

        /// <summary>
        /// No loader reads another table while loading, and Str is only called later by lookups.
        /// The call order therefore matters mainly for which loader's exception stops the sequence
        /// first, leaving the loaders after it unrun.
        /// </summary>
        public static void Init()
        {
            // The previous instance, with its refreshed cannon list, replaced item texts and
            // runtime recording edits, is dropped here. Callers holding row objects from it keep
            // the old objects.
            inst = new Config();
            inst.LoadLanguage();
            inst.LoadFish();
            inst.LoadFishFrame();
            inst.LoadItem();
            inst.LoadWeapon();
            inst.LoadWeaponUnlock();
            inst.LoadWeaponForge();
            inst.LoadLottery();
            inst.LoadLotteryUnion();
            inst.LoadUserLvel();
            inst.LoadSkill();
            inst.LoadUserName();
            inst.LoadCompetitionReward();
            inst.LoadScene();
            inst.LoadCompetition();
            inst.LoadMiniGame1();
            inst.LoadMiniGame2();
            inst.LoadMatchTask();
            inst.LoadTurnTable();
            inst.LoadExperssion();
            inst.LoadDuanWuTask();
            inst.LoadDailyQuest();
            inst.LoadDailyQuestLucky();
            inst.LoadDailyQuestReward();
            inst.LoadNewShare();
            inst.LoadRebateTask();
            inst.LoadMerryChristmas();
            inst.LoadMerryChristmasRanking();
            inst.LoadMerryChristmasTask();
            inst.LoadMerryChristmasTips();
            inst.LoadBigMonsterReward();
            inst.LoadStoreConfig();
            inst.LoadProducts();
            inst.LoadPublicConfigs();
            inst.LoadNewbieTask();
            inst.LoadMoneyTree();
            inst.LoadCardSys();
            inst.LoadCardSysInfo();
            inst.LoadConfigBossEffect();
            inst.LoadConfigWing();
            inst.LoadPaotai();
            inst.LoadForge();
            inst.LoadConfigMonopoly();
            inst.LoadConfigGuideInfo();
            inst.LoadConfigEggTips();
            inst.LoadCannon();
            inst.LoadCannonEffect();
            inst.LoadCannonSpeciality();
            inst.LoadCannonMethod();
            inst.LoadConfigSeries();

            inst.LoadAchievement();
            inst.LoadRecording();
        }

        /// <summary>
        /// Same as Init. Unlike Reset, it leaves FishType, Path and Track as they are.
        /// </summary>
        public static void Reload()
        {
            Init();
        }

        /// <summary>
        /// Returns rows keyed by their first cell, each row mapping header name to cell text.
        /// Example: header "id\tname" and line "5\tfoo" give table["5"] = { id: "5", name: "foo" }.
        /// The key column stays in the row under its header name.
        /// </summary>
        protected Dictionary<string, Dictionary<string, string>> LoadRawTable(string tableName)
        {
            // Stripping carriage returns lets CRLF files parse like LF files. Without it the last
            // cell of each row would end in '\r', and an unlock cell "0\r" would no longer equal
            // "0" in LoadLevels.
            var content = Asset.LoadText(tableName, "config").Replace("\r", "");
            var lines = content.Split('\n');

            var heads = lines[0].Split('\t');
            var table = new Dictionary<string, Dictionary<string, string>>();

            for (int i = 1; i < lines.Length; ++i)
            {
                var values = lines[i].Split('\t');
                // A line whose cell count differs from the header is skipped without an error.
                // This drops the empty trailing line a file usually ends with, and also drops a
                // data row with a missing tab.
                if (values.Length == heads.Length)
                {
                    var row = new Dictionary<string, string>();
                    for (int j = 0; j < heads.Length; ++j)
                    {
                        // If two header names repeat, the later column's value overwrites the
                        // earlier one in the row.
                        row[heads[j]] = values[j];
                    }

                    // A later line with the same first cell replaces the earlier one, so textual
                    // duplicates never reach the loaders' Dictionary.Add. Two keys that parse to
                    // the same int, such as "5" and "05", still make an int-keyed loader throw.
                    table[values[0]] = row;
                }
            }

            return table;
        }

        /// <summary>
        /// The whole file text goes to JObject.Parse, which throws on malformed JSON or on a root
        /// that is not an object, and that stops Init.
        /// </summary>
        protected JObject LoadJsonFile(string tableName)
        {
            var content = Asset.LoadText(tableName, "config");
            return JObject.Parse(content);
        }

        private void LoadAchievement()
        {
            // The three tables go into separate dictionaries, so the same id may appear in more
            // than one of them without an error.
            LoadAchievementCareer();
            LoadAchievementFish();
            LoadAchievementActivity();
        }

        /// <summary>
        /// All five columns are kept as text, including target; converting them is left to the code
        /// that uses the achievement.
        /// </summary>
        private void LoadAchievementCareer()
        {
            foreach (var kv in LoadRawTable("ct_achievement_career"))
            {
                var id = kv.Key;
                var row = kv.Value;

                var cf = new ConfigAchievement();
                cf.id = id;
                cf.sub_title = row["sub_title"];
                cf.title = row["title"];
                cf.desc = row["desc"];
                cf.target = row["target"];

                achievementCareer.Add(id, cf);
            }
        }

        /// <summary>
        /// Same row layout and string handling as the career table.
        /// </summary>
        private void LoadAchievementFish()
        {
            foreach (var kv in LoadRawTable("ct_achievement_fish"))
            {
                var id = kv.Key;
                var row = kv.Value;

                var cf = new ConfigAchievement();
                cf.id = id;
                cf.sub_title = row["sub_title"];
                cf.title = row["title"];
                cf.desc = row["desc"];
                cf.target = row["target"];

                achievementFish.Add(id, cf);
            }
        }

        /// <summary>
        /// Same row layout and string handling as the career table.
        /// </summary>
        private void LoadAchievementActivity()
        {
            foreach (var kv in LoadRawTable("ct_achievement_activity"))
            {
                var id = kv.Key;
                var row = kv.Value;

                var cf = new ConfigAchievement();
                cf.id = id;
                cf.sub_title = row["sub_title"];
                cf.title = row["title"];
                cf.desc = row["desc"];
                cf.target = row["target"];

                achievementActivity.Add(id, cf);
            }
        }

        /// <summary>
        /// Searches career, then fish, then activity, and returns the first hit. An id present in
        /// two tables resolves to the earlier one in that order. Returns null when no table has it.
        /// </summary>
        public static ConfigAchievement GetAchievement(string id)
        {
            if (inst.achievementCareer.ContainsKey(id))
            {
                return inst.achievementCareer[id];
            }
            else if (inst.achievementFish.ContainsKey(id))
            {
                return inst.achievementFish[id];
            }
            else if (inst.achievementActivity.ContainsKey(id))
            {
                return inst.achievementActivity[id];
            }
            return null;
        }

        /// <summary>
        /// Each row carries three reward slots. Every slot's type and number cell must hold an
        /// integer even when the slot is unused, because an empty cell makes int.Parse throw.
        /// </summary>
        private void LoadBigMonsterReward()
        {
            foreach (var kv in LoadRawTable("ct_big_monster_ranking"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                BigMonsterReward cf = new BigMonsterReward
                {
                    rank = id,
                    reward_icon_1 = row["reward_icon_1"],
                    reward_type_1 = int.Parse(row["reward_type_1"]),
                    reward_number_1 = int.Parse(row["reward_number_1"]),
                    reward_type_2 = int.Parse(row["reward_type_2"]),
                    reward_icon_2 = row["reward_icon_2"],
                    reward_number_2 = int.Parse(row["reward_number_2"]),
                    reward_type_3 = int.Parse(row["reward_type_3"]),
                    reward_icon_3 = row["reward_icon_3"],
                    reward_number_3 = int.Parse(row["reward_number_3"]),
                };
                bigMonsterRewards.Add(id, cf);
            }
        }

        public static BigMonsterReward GetBigMonsterReward(int rank)
        {
            if (inst.bigMonsterRewards.ContainsKey(rank))
            {
                return inst.bigMonsterRewards[rank];
            }
            return null;
        }

        /// <summary>
        /// float.Parse follows the current culture's number format, so the decimal separator in the
        /// timing cells must match the culture the client runs under.
        /// </summary>
        private void LoadConfigBossEffect()
        {
            foreach (var kv in LoadRawTable("ct_boss_base_effect"))
            {
                int fishId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new ConfigBossEffect();

                cf.fishId = fishId;
                cf.roundTime = float.Parse(row["roundTime"]);
                cf.extendRoundTime = float.Parse(row["extendRoundTime"]);
                cf.explodeTime = float.Parse(row["explodeTime"]);
                cf.extendExplodeTime = float.Parse(row["extendExplodeTime"]);
                cf.explodeFishDieDelayTime = float.Parse(row["explodeFishDieDelayTime"]);
                cf.extendExplodeFishDieDelayTime = float.Parse(row["extendExplodeFishDieDelayTime"]);
                cf.effectPrefab = row["effectPrefab"];
                cf.explodePrefab = row["explodePrefab"];
                cf.carrierPrefab = row["carrierPrefab"];
                cf.carrierBallPrefab = row["carrierBallPrefab"];
                cf.extendEffectPrefab = row["extendEffectPrefab"];
                cf.screenEdgeEffect = row["screenEdgeEffect"];
                // The dropItemId cell is a comma list and must hold at least one integer:
                // "3001,3002" gives [3001, 3002], while an empty cell splits into one empty string
                // that int.Parse rejects.
                GetDropItemId(row["dropItemId"].Split(','), cf.dropItemId);
                configBossEffectDic.Add(fishId, cf);
            }
        }

        /// <summary>
        /// The lookup is by the fish id the table is keyed on.
        /// </summary>
        public static ConfigBossEffect GetConfigBossEffect(int fishId)
        {
            if (inst.configBossEffectDic.ContainsKey(fishId))
            {
                return inst.configBossEffectDic[fishId];
            }
            return null;
        }

        /// <summary>
        /// Appends to the list passed in rather than replacing it. Each ConfigBossEffect starts
        /// with an empty list from its field initializer, so a row's drops are exactly its own.
        /// </summary>
        private void GetDropItemId(string[] strList, List<int> list)
        {
            for (int i = 0; i < strList.Length; i++)
            {
                list.Add(int.Parse(strList[i]));
            }
        }

        /// <summary>
        /// Each cannon row is parsed into a Cannon, with its level data in three list columns.
        /// effect and speciality are ';'-separated groups of comma lists. material is ';'-separated
        /// upgrade steps, each made of "itemId:count" pairs separated by commas.
        /// </summary>
        private void LoadCannon()
        {
            foreach (var kv in LoadRawTable("ct_cannon"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;
                var cf = new Cannon();
                cf.cannonId = id;
                // Every cannon starts locked at level 0; the table's level column becomes
                // maxLevel, the ceiling that CheckMaterial and BiCanUP compare curLevel against.
                cf.unlocked = false;
                cf.maxLevel = int.Parse(row["level"]);
                cf.curLevel = 0;
                cf.series = int.Parse(row["series"]);
                cf.series_icon = int.Parse(row["series_icon"]);
                cf.name = row["name"];
                cf.quality = int.Parse(row["quality"]);
                cf.tag = int.Parse(row["tag"]);
                cf.width = float.Parse(row["width"]);
                // style holds one resource tile per level; GetCannonResStr indexes it by curLevel
                // - 1 to build the resource name.
                cf.style = Utils.StrArr2IntArr(row["style"].Split(','));
                cf.fire = Utils.StrArr2IntArr(row["fire"].Split(','));
                cf.fury = Utils.StrArr2IntArr(row["fury"].Split(','));
                cf.fireAudio = row["audio"].Split(',');
                cf.furyAudio = row["audio"].Split(',');
                cf.frag_id = int.Parse(row["frag_id"]);
                cf.series_id = int.Parse(row["series_id"]);
                cf.item_id = int.Parse(row["item_id"]);
                cf.now_open = int.Parse(row["now_open"]);
                cf.isLaserFury = int.Parse(row["fury_type"]);

                // Example: "101,102;103" gives effect = [[101, 102], [103]], one array per group.
                string[] sEffect = row["effect"].Split(';');
                cf.effect = new List<int[]>();
                foreach (var str in sEffect)
                {
                    cf.effect.Add(Utils.StrArr2IntArr(str.Split(',')));
                }

                string[] sSpeciality = row["speciality"].Split(';');
                cf.speciality = new List<int[]>();
                foreach (var str in sSpeciality)
                {
                    cf.speciality.Add(Utils.StrArr2IntArr(str.Split(',')));
                }

                // Example: "3001:2,3002:1;3001:5" gives material[0] = [(3001, 2), (3002, 1)] and
                // material[1] = [(3001, 5)]. CheckMaterial reads material[curLevel] as the cost of
                // going from curLevel to the next level.
                string[] sMaterial = row["material"].Split(';');
                cf.material = new List<Cannon.Item[]>();
                foreach (var str in sMaterial)
                {
                    var stepItems = new List<Cannon.Item>();

                    var pairs = str.Split(',');
                    foreach (var pair in pairs)
                    {
                        var iv = pair.Split(':');
                        // A pair without exactly one ':' is ignored rather than failing the load,
                        // so stray text in a step is dropped.
                        if (iv.Length == 2)
                        {
                            Cannon.Item item = new Cannon.Item();
                            item.itemId = int.Parse(iv[0]);
                            item.count = int.Parse(iv[1]);
                            stepItems.Add(item);
                        }
                    }

                    // A step in which no pair survived is not stored, so the material index counts
                    // only non-empty steps.
                    if (stepItems.Count > 0)
                    {
                        cf.material.Add(stepItems.ToArray());
                    }
                }

                cf.method = Utils.StrArr2IntArr(row["method"].Split(','));

                // Written through inst rather than this; Init assigns inst before calling the
                // loaders, so both name the same object during loading.
                inst.cfgCannons.Add(id, cf);
            }
        }

        /// <summary>
        /// Rebuilds the active cannon set from the given ids in list order. Ids with no ct_cannon
        /// row are skipped. The same id listed twice makes Dictionary.Add throw an
        /// ArgumentException partway through, after the dictionary has already been cleared.
        /// </summary>
        public static void RefreshCannon(List<int> cannonIds)
        {
            inst.cannons.Clear();
            for (int i = 0; i < cannonIds.Count; i++)
            {
                int id = cannonIds[i];
                if (inst.cfgCannons.ContainsKey(id))
                {
                    inst.cannons.Add(id, inst.cfgCannons[id]);
                }
            }
        }

        /// <summary>
        /// Returns a new list on each call, but its Cannon objects are the shared config entries.
        /// </summary>
        public static List<Cannon> GetCannons()
        {
            return inst.cannons.Values.ToList();
        }

        /// <summary>
        /// First tries the id as a cannon id, then scans the active cannons for one whose item_id
        /// equals it, so an item id also resolves to its cannon. If several cannons share that
        /// item_id, the first found while scanning the dictionary is returned.
        /// </summary>
        public static Cannon GetCannon(int id)
        {
            if (inst.cannons.ContainsKey(id))
            {
                return inst.cannons[id];
            }
            foreach (var kv in inst.cannons)
            {
                if (id == kv.Value.item_id)
                {
                    return kv.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a resource name. Example: cannon 5 with maxLevel 3, style [10, 11, 12] and
        /// curLevel 3 gives "5_12". A cannon with one level or one style entry gives just "5". An
        /// id not in the active set gives "1".
        /// </summary>
        public static string GetCannonResStr(int id)
        {
            string resStr = "1";
            if (inst.cannons.ContainsKey(id))
            {
                var c = inst.cannons[id];
                if (c.maxLevel <= 1 || c.style.Length <= 1)
                {
                    resStr = id.ToString();
                }
                else
                {
                    // curLevel 0, a cannon not yet upgraded, is clamped to index 0. curLevel must
                    // stay within style.Length, or the indexing throws.
                    int cLevel = UnityEngine.Mathf.Max(0, c.curLevel - 1);
                    int tileId = c.style[cLevel];
                    resStr = id + "_" + tileId;
                }
            }
            return resStr;
        }

        /// <summary>
        /// Walks every speciality id in every group and keeps the text of whichever has the highest
        /// unlocked threshold. Ties keep the first one found. Returns "" when the cannon is not
        /// active or nothing is unlocked.
        /// </summary>
        public static string GetCannonUnlockedSpecialityDesc(int cannonId, int curLevel)
        {
            if (!inst.cannons.ContainsKey(cannonId))
            {
                return "";
            }
            var maxLevel = 0;
            var str = "";
            var realStr = "";
            var c = inst.cannons[cannonId];
            for (var i = 0; i < c.speciality.Count; i++)
            {
                var speciality = c.speciality[i];
                foreach (var id in speciality)
                {
                    // str is only written when the call returns a level above 0, and realStr
                    // copies it only when that level beats the best so far. A stale str left from
                    // an earlier id therefore never reaches the result.
                    var level = GetCannonSpecialityUnlockedDesc(id, curLevel, ref str);
                    if (level > maxLevel)
                    {
                        maxLevel = level;
                        realStr = str;
                    }
                }
            }
            return realStr;
        }


        /// <summary>
        /// All columns except id are stored as raw text.
        /// </summary>
        private void LoadCannonEffect()
        {
            foreach (var kv in LoadRawTable("ct_cannon_effect"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new CannonEffect();
                cf.id = id;
                cf.name = row["name"];
                cf.icon = row["icon"];
                cf.detail = row["detail"];
                cf.desc = row["desc"];

                cannonEffects.Add(id, cf);
            }
        }

        public static CannonEffect GetCannonEffect(int id)
        {
            if (inst.cannonEffects.ContainsKey(id))
            {
                return inst.cannonEffects[id];
            }
            return null;
        }

        /// <summary>
        /// action is parsed as an integer; icon and desc stay text.
        /// </summary>
        private void LoadCannonMethod()
        {
            foreach (var kv in LoadRawTable("ct_cannon_method"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new CannonMethod();
                cf.id = id;
                cf.icon = row["icon"];
                cf.desc = row["desc"];
                cf.action = int.Parse(row["action"]);

                cannonMethods.Add(id, cf);
            }
        }

        public static CannonMethod GetCannonMethod(int id)
        {
            if (inst.cannonMethods.ContainsKey(id))
            {
                return inst.cannonMethods[id];
            }
            return null;
        }

        /// <summary>
        /// The unlock column is turned into per-level thresholds by LoadLevels before the entry is
        /// stored.
        /// </summary>
        private void LoadCannonSpeciality()
        {
            foreach (var kv in LoadRawTable("ct_cannon_speciality"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new CannonSpeciality();
                cf.id = id;
                cf.name = row["name"];
                cf.icon = row["icon"];
                cf.desc = row["desc"];

                LoadLevels(cf, row["unlock"]);

                cannonSpeciality.Add(id, cf);
            }
        }

        /// <summary>
        /// Example: "3:10;6:20" gives levels [(level 3, 10%), (level 6, 20%)]. Each entry needs a
        /// ':' and two integers, or the indexing or int.Parse throws.
        /// </summary>
        private void LoadLevels(CannonSpeciality cf, string unlock)
        {
            // "0" means the speciality has no level steps; levels stays null, and both description
            // methods handle that null.
            if (unlock == "0")
            {
                return;
            }
            cf.levels = new List<CannonSpecialityLevel>();
            var levels = unlock.Split(';');
            for (int i = 0, iLen = levels.Length; i < iLen; i++)
            {
                var level = levels[i].Split(':');
                var lv = new CannonSpecialityLevel();
                lv.level = int.Parse(level[0]);
                lv.percent = int.Parse(level[1]);
                cf.levels.Add(lv);
            }
        }

        public static CannonSpeciality GetCannonSpeciality(int id)
        {
            if (inst.cannonSpeciality.ContainsKey(id))
            {
                return inst.cannonSpeciality[id];
            }
            return null;
        }

        /// <summary>
        /// Returns the plain desc when the speciality has no levels. Otherwise it returns one
        /// colour-tagged line per level. Example: levels [(3, 10), (6, 20)] with curLevel 4 gives a
        /// yellow first line marked unlocked for level 3 and a grey second line for level 6.
        /// </summary>
        public static string GetCannonSpecialityDesc(int id, int curLevel)
        {
            if (!inst.cannonSpeciality.ContainsKey(id))
            {
                return "";
            }

            var cf = inst.cannonSpeciality[id];
            var levels = cf.levels;
            if (levels == null)
            {
                return cf.desc;
            }

            var strBuilder = new System.Text.StringBuilder();
            var lastColor = false;
            // The loop runs from the last level to the first and inserts each line at the front,
            // so the text still reads first level to last. Walking backwards lets the highest
            // unlocked level be met first.
            for (var i = levels.Count - 1; i >= 0; i--)
            {
                var level = levels[i];
                var color = "#849D9E";
                var unlockDesc = "";
                if (curLevel >= level.level)
                {
                    // Only the first unlocked level met, which is the highest one when levels run
                    // in ascending order, gets the highlight colour. Lower unlocked levels keep
                    // grey but still carry the unlocked text.
                    if (!lastColor)
                    {
                        lastColor = true;
                        color = "#fAE53B";
                    }
                    unlockDesc = Str("string_yijiesuo");
                }
                if (strBuilder.Length > 0)
                {
                    // The newline goes in front of the text already built, before the new line is
                    // inserted ahead of it, so lines are separated without a leading or trailing
                    // newline.
                    strBuilder.Insert(0, '\n');
                }
                // Line layout: step number (i + 1), the string_ji: text, the percent with '%',
                // then in brackets the required level followed by the string_xingkejiesuo text,
                // and the unlock marker. Missing language keys print as the key itself.
                strBuilder.Insert(0, string.Format("<color={0}>{1}{2}{3}% [{4}{5}] {6}</color>",
                    color, (i + 1), Str("string_ji:"), level.percent, level.level, Str("string_xingkejiesuo"), unlockDesc));
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Scanning from the last level backwards, returns the first threshold that curLevel
        /// reaches and writes its highlighted text to str. Example: levels [(3, 10), (6, 20)] with
        /// curLevel 7 returns 6 and labels it step 2. Returns 0 and leaves str untouched when
        /// nothing is unlocked or the id is unknown.
        /// </summary>
        public static int GetCannonSpecialityUnlockedDesc(int id, int curLevel, ref string str)
        {
            if (!inst.cannonSpeciality.ContainsKey(id))
            {
                return 0;
            }

            var cf = inst.cannonSpeciality[id];
            var levels = cf.levels;
            if (levels == null)
            {
                return 0;
            }

            for (var i = levels.Count - 1; i >= 0; i--)
            {
                var level = levels[i];
                if (curLevel >= level.level)
                {
                    // The text starts with the speciality's desc and a newline, then the unlocked
                    // step's line, all in the highlight colour.
                    str = string.Format("<color={0}>{1}\n{2}{3}{4}% [{5}{6}] {7}</color>",
                        "#fAE53B", cf.desc, (i + 1), Str("string_ji:"), level.percent, level.level, Str("string_xingkejiesuo"), Str("string_yijiesuo"));
                    return level.level;
                }
            }

            return 0;
        }

        /// <summary>
        /// Keyed by season version, the table's first column.
        /// </summary>
        private void LoadCardSysInfo()
        {
            foreach (var kv in LoadRawTable("ct_cardsys_info"))
            {
                int seasonVer = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new ConfigCardSysInfo();

                cf.season_ver = seasonVer;
                cf.groups_num = int.Parse(row["groups_num"]);
                cf.season_reward = int.Parse(row["season_reward"]);
                cf.type = int.Parse(row["type"]);

                configCardSysInfo.Add(seasonVer, cf);
            }
        }

        public static ConfigCardSysInfo GetCardSysInfo(int seasonVer)
        {
            if (inst.configCardSysInfo.ContainsKey(seasonVer))
            {
                return inst.configCardSysInfo[seasonVer];
            }
            return null;
        }

        /// <summary>
        /// Keyed by card id; star and type are integers, the rest text.
        /// </summary>
        private void LoadCardSys()
        {
            foreach (var kv in LoadRawTable("ct_cardsys"))
            {
                int cardId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new ConfigCardSys();

                cf.card_id = cardId;
                cf.card_star = int.Parse(row["card_star"]);
                cf.card_type = int.Parse(row["card_type"]);
                cf.card_icon = row["card_icon"];
                cf.card_name = row["card_name"];
                cf.card_description = row["card_description"];

                configCardSys.Add(cardId, cf);
            }
        }

        public static ConfigCardSys GetCardSys(int cardId)
        {
            if (inst.configCardSys.ContainsKey(cardId))
            {
                return inst.configCardSys[cardId];
            }
            return null;
        }

        /// <summary>
        /// The start, end and sign-up times are kept as raw strings and not parsed here; the
        /// integer columns must all hold integers.
        /// </summary>
        private void LoadCompetition()
        {
            foreach (var kv in LoadRawTable("ct_competition"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigCompetition cf = new ConfigCompetition
                {
                    competition_id = id,
                    competition_type = int.Parse(row["competition_type"]),
                    competition_starttime = row["competition_starttime"],
                    competition_endtime = row["competition_endtime"],
                    competition_signuptime = row["competition_signuptime"],
                    competition_ticket = int.Parse(row["competition_ticket"]),
                    competition_length = int.Parse(row["competition_length"]),
                    competition_bullet_number = int.Parse(row["competition_bullet_number"]),
                    dailygoal_1 = int.Parse(row["dailygoal_1"]),
                    reward_1_type = int.Parse(row["reward_1_type"]),
                    reward_1_number = int.Parse(row["reward_1_number"]),
                    dailygoal_2 = int.Parse(row["dailygoal_2"]),
                    reward_2_type = int.Parse(row["reward_2_type"]),
                    reward_2_number = int.Parse(row["reward_2_number"]),
                };
                competition.Add(id, cf);
            }
        }

        public static ConfigCompetition GetCompetition(int competitionId)
        {
            if (inst.competition.ContainsKey(competitionId))
            {
                return inst.competition[competitionId];
            }
            return null;
        }

        private void LoadCompetitionReward()
        {
            var rankTable = LoadRawTable("ct_competition_reward");
            // Keyed by the row's rank, the band id the arena's end asks for. Repeated ranks
            // already collapse in LoadRawTable, so the count is the number of distinct ranks.
            foreach (var kv in rankTable)
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigCompetitionReward cf = new ConfigCompetitionReward();
                cf.rank = id;
                cf.reward_type = int.Parse(row["reward_type"]);
                cf.reward_number = int.Parse(row["reward_number"]);
                arenaReward.Add(id, cf);
            }
        }

        /// <summary>
        /// The reward of the rank band (ct_competition_reward's rank), or null.
        /// </summary>
        public static ConfigCompetitionReward GetArenaReward(int rank)
        {
            if (inst.arenaReward.ContainsKey(rank))
            {
                return inst.arenaReward[rank];
            }
            return null;
        }
        /// <summary>
        /// Counts stored ranks. A caller looping from 1 to this count reaches every rank only when
        /// ranks run without gaps from 1.
        /// </summary>
        public static int GetArenaRewardCount()
        {
            return inst.arenaReward.Count;
        }

        /// <summary>
        /// DailyQuest.active_value is not filled here and starts at 0 on every loaded row.
        /// </summary>
        private void LoadDailyQuest()
        {
            foreach (var kv in LoadRawTable("ct_daily_quest"))
            {
                int quest_id = int.Parse(kv.Key);
                var row = kv.Value;

                DailyQuest cf = new DailyQuest
                {
                    quest_id = quest_id,
                    quest_description = row["quest_description"],
                    quest_activevalue = int.Parse(row["quest_activevalue"]),
                    quest_goal = int.Parse(row["quest_goal"]),
                    quest_available = int.Parse(row["quest_available"]),
                    quest_icon = row["quest_icon"]
                };

                DailyQuests.Add(quest_id, cf);
            }
        }

        public static DailyQuest GetDailyQuest(int quest_id)
        {
            if (inst.DailyQuests.ContainsKey(quest_id))
            {
                return inst.DailyQuests[quest_id];
            }
            return null;
        }

        /// <summary>
        /// Keyed by position id. probability is read as an integer, icon_scale as a float.
        /// </summary>
        private void LoadDailyQuestLucky()
        {
            foreach (var kv in LoadRawTable("ct_dailyquest_lucky"))
            {
                int position_id = int.Parse(kv.Key);
                var row = kv.Value;

                DailyQuestLucky cf = new DailyQuestLucky
                {
                    position_id = position_id,
                    item_id = int.Parse(row["item_id"]),
                    number = int.Parse(row["number"]),
                    probability = int.Parse(row["probability"]),
                    icon_scale = float.Parse(row["icon_scale"]),
                    icon = row["icon"]
                };

                DailyQuestLuckys.Add(position_id, cf);
            }
        }

        public static DailyQuestLucky GetDailyQuestLucky(int position_id)
        {
            if (inst.DailyQuestLuckys.ContainsKey(position_id))
            {
                return inst.DailyQuestLuckys[position_id];
            }
            return null;
        }

        /// <summary>
        /// Keyed by reward level, the first column of ct_dailyquest_reward.
        /// </summary>
        private void LoadDailyQuestReward()
        {
            foreach (var kv in LoadRawTable("ct_dailyquest_reward"))
            {
                int reward_lvl = int.Parse(kv.Key);
                var row = kv.Value;

                DailyQuestReward cf = new DailyQuestReward
                {
                    reward_lvl = reward_lvl,
                    active_value = int.Parse(row["active_value"]),
                    reward1_type = int.Parse(row["reward1_type"]),
                    reward1_number = int.Parse(row["reward1_number"]),
                    reward1_icon = row["reward1_icon"],
                    reward2_type = int.Parse(row["reward2_type"]),
                    reward2_number = int.Parse(row["reward2_number"]),
                    reward2_icon = row["reward2_icon"]
                };

                DailyQuestRewards.Add(reward_lvl, cf);
            }
        }

        public static DailyQuestReward GetDailyQuestReward(int reward_lvl)
        {
            if (inst.DailyQuestRewards.ContainsKey(reward_lvl))
            {
                return inst.DailyQuestRewards[reward_lvl];
            }
            return null;
        }

        /// <summary>
        /// Keyed by task id. The numeric columns (vip limit, goal, weapon level, reward, reward
        /// number) must be integers.
        /// </summary>
        private void LoadDuanWuTask()
        {
            foreach (var kv in LoadRawTable("ct_duanwu_task"))
            {
                int task_id = int.Parse(kv.Key);
                var row = kv.Value;

                DuanWuTask cf = new DuanWuTask
                {
                    task_id = task_id,
                    task_description = row["task_description"],
                    task_viplimit = int.Parse(row["task_viplimit"]),
                    task_goal = int.Parse(row["task_goal"]),
                    task_weaponlvl = int.Parse(row["task_weaponlvl"]),
                    reward = int.Parse(row["reward"]),
                    reward_number = int.Parse(row["reward_number"]),
                    reward_icon = row["reward_icon"]
                };
                DuanWuTasks.Add(task_id, cf);
            }
        }

        public static DuanWuTask GetDuanWuTask(int taskId)
        {
            if (inst.DuanWuTasks.ContainsKey(taskId))
            {
                return inst.DuanWuTasks[taskId];
            }
            return null;
        }

        /// <summary>
        /// The dictionary key comes from the first column and is separate from the index column;
        /// GetConfigEggId looks up by the key, GetEggInnerId by item.
        /// </summary>
        private void LoadConfigEggTips()
        {
            foreach (var kv in LoadRawTable("ct_egg_tips"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new ConfigEggTips();
                cf.index = int.Parse(row["index"]);
                cf.item = int.Parse(row["item"]);
                configEggTips.Add(id, cf);
            }
        }

        /// <summary>
        /// Returns the item of the row stored under this key, or 0 when the key is absent.
        /// </summary>
        public static int GetConfigEggId(int id)
        {
            if (inst.configEggTips.ContainsKey(id))
            {
                return inst.configEggTips[id].item;
            }
            return 0;
        }

        /// <summary>
        /// Reverse lookup: scans for a row whose item equals itemId and returns its index. 0 is
        /// returned when nothing matches, which cannot be told apart from a row whose index is 0.
        /// </summary>
        public static int GetEggInnerId(int itemId)
        {
            foreach (var kv in inst.configEggTips)
            {
                if (kv.Value.item == itemId)
                {
                    return kv.Value.index;
                }
            }
            return 0;
        }

        /// <summary>
        /// Keyed by expression id; both charm columns and the cost are integers.
        /// </summary>
        private void LoadExperssion()
        {
            foreach (var kv in LoadRawTable("ct_experssion"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigExperssion cf = new ConfigExperssion();

                cf.expression_id = id;
                cf.expression_type = int.Parse(row["expression_type"]);
                cf.increase_othercharm = int.Parse(row["increase_othercharm"]);
                cf.expression_cost = int.Parse(row["expression_cost"]);
                cf.expression_icon = row["expression_icon"];
                cf.increase_owncharm = int.Parse(row["increase_owncharm"]);
                cf.expression_text = row["expression_text"];

                experssion.Add(id, cf);
            }
        }

        public static ConfigExperssion GetExperssionById(int expressionId)
        {
            if (inst.experssion.ContainsKey(expressionId))
            {
                return inst.experssion[expressionId];
            }
            return null;
        }

        /// <summary>
        /// Hands out the live dictionary, not a copy, so a caller that adds or removes entries
        /// changes what GetExperssionById sees until the next Init.
        /// </summary>
        public static Dictionary<int, ConfigExperssion> GetExperssion()
        {
            return inst.experssion;
        }

        /// <summary>
        /// Beyond the scalar columns, three comma lists (coin_effect, death_effect, float_score)
        /// are each parsed into an int array.
        /// </summary>
        private void LoadFish()
        {
            foreach (var kv in LoadRawTable("ct_fish"))
            {
                int fishResId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new Fish();

                cf.fishResId = fishResId;
                cf.fishType = int.Parse(row["fish_type"]);
                cf.score = int.Parse(row["score"]);
                cf.fishValue = float.Parse(row["value"]);
                cf.fishName = row["fish_name"];
                cf.priority = float.Parse(row["priority"]);

                // Example: "1,2,3" gives [1, 2, 3]. An empty cell or a non-integer element makes
                // int.Parse throw and stops Init.
                var sMoney = row["coin_effect"].Split(',');
                var iMoney = new int[sMoney.Length];
                for (var i = 0; i < iMoney.Length; i++)
                {
                    iMoney[i] = int.Parse(sMoney[i]);
                }
                cf.moneyEffect = iMoney;

                var sDied = row["death_effect"].Split(',');
                var iDied = new int[sDied.Length];
                for (var i = 0; i < iDied.Length; i++)
                {
                    iDied[i] = int.Parse(sDied[i]);
                }
                cf.dieEffect = iDied;

                var sMultiples = row["float_score"].Split(',');
                var iMultiples = new int[sMultiples.Length];
                for (var i = 0; i < iMultiples.Length; i++)
                {
                    iMultiples[i] = int.Parse(sMultiples[i]);
                }
                cf.scoreMultiples = iMultiples;

                fishes.Add(fishResId, cf);
            }
        }

        public static Fish GetFish(int fishResId)
        {
            if (inst.fishes.ContainsKey(fishResId))
            {
                return inst.fishes[fishResId];
            }
            return null;
        }

        /// <summary>
        /// Returns 0 for an unknown fish, the same value a row can hold explicitly.
        /// </summary>
        public static float GetFishPriority(int fishResId)
        {
            if (inst.fishes.ContainsKey(fishResId))
            {
                return inst.fishes[fishResId].priority;
            }
            return 0;
        }

        /// <summary>
        /// normal_frames and catch_frames are comma lists of integers, each required to hold at
        /// least one number.
        /// </summary>
        private void LoadFishFrame()
        {
            foreach (var kv in LoadRawTable("ct_fish_frame"))
            {
                int fishResId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new FishFrame();

                cf.fishResId = fishResId;

                var sNormalFrames = row["normal_frames"].Split(',');
                var iNormalFrames = new int[sNormalFrames.Length];
                for (var i = 0; i < iNormalFrames.Length; i++)
                {
                    iNormalFrames[i] = int.Parse(sNormalFrames[i]);
                }
                cf.normalFrames = iNormalFrames;
                cf.normalDelay = float.Parse(row["normal_delay"]);
                cf.fastDelay = float.Parse(row["fast_delay"]);

                var sCatchFrames = row["catch_frames"].Split(',');
                var iCatchFrames = new int[sCatchFrames.Length];
                for (var i = 0; i < iCatchFrames.Length; i++)
                {
                    iCatchFrames[i] = int.Parse(sCatchFrames[i]);
                }
                cf.catchFrames = iCatchFrames;
                cf.catchDelay = float.Parse(row["catch_delay"]);

                fishFrames.Add(fishResId, cf);
            }
        }

        public static FishFrame GetFishFrame(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId];
            }
            return null;
        }

        /// <summary>
        /// Returns the stored array itself, so writes into it change the config for every later
        /// caller.
        /// </summary>
        public static int[] NormalFrames(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId].normalFrames;
            }
            return null;
        }

        /// <summary>
        /// Same sharing as NormalFrames: the stored array is returned, not a copy.
        /// </summary>
        public static int[] CatchFrames(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId].catchFrames;
            }
            return null;
        }

        /// <summary>
        /// Reads ct_weapon_upgrade and keys each row by its current_weapon column; GetForge and
        /// crystalEnough look rows up by weapon id.
        /// </summary>
        private void LoadForge()
        {
            foreach (var kv in LoadRawTable("ct_weapon_upgrade"))
            {
                int current_weapon = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new Forge();

                cf.current_weapon = current_weapon;
                cf.weapon_unlock = int.Parse(row["weapon_unlock"]);
                cf.weapon_lvl = int.Parse(row["weapon_lvl"]);
                cf.diamond = int.Parse(row["diamond"]);
                cf.purplecrystal = int.Parse(row["purplecrystal"]);
                cf.bluecrystal = int.Parse(row["bluecrystal"]);
                cf.yellowcrystal = int.Parse(row["yellowcrystal"]);
                cf.redcrystal = int.Parse(row["redcrystal"]);
                cf.eldstone = int.Parse(row["eldstone"]);
                cf.score_multiple = int.Parse(row["score_multiple"]);

                forges.Add(current_weapon, cf);
            }
        }

        /// <summary>
        /// null when the weapon has no upgrade row, which crystalEnough treats as not enough.
        /// </summary>
        public static Forge GetForge(int weaponId)
        {
            if (inst.forges.ContainsKey(weaponId))
            {
                return inst.forges[weaponId];
            }
            return null;
        }

        /// <summary>
        /// Checks the current weapon's upgrade row against the bag: item 3114 against redcrystal,
        /// 3112 against bluecrystal, 3113 against yellowcrystal and 3111 against purplecrystal,
        /// with a missing bag entry counting as 0. Returns false when the weapon has no upgrade row.
        /// </summary>
        public static bool crystalEnough()
        {
            // Me.weaponId is the player's current weapon, so the check is always against the next
            // upgrade from that weapon.
            Forge forge = GetForge(Me.weaponId);
            if (forge == null)
            {
                return false;
            }

            var item3114 = Bag.inst.GetItemInfoById(3114);
            var item3112 = Bag.inst.GetItemInfoById(3112);
            var item3113 = Bag.inst.GetItemInfoById(3113);
            var item3111 = Bag.inst.GetItemInfoById(3111);
            int item3114Count = item3114 == null ? 0 : item3114.count;
            int item3112Count = item3112 == null ? 0 : item3112.count;
            int item3113Count = item3113 == null ? 0 : item3113.count;
            int item3111Count = item3111 == null ? 0 : item3111.count;
            int forge3114Count = forge.redcrystal;
            int forge3112Count = forge.bluecrystal;
            int forge3113Count = forge.yellowcrystal;
            int forge3111Count = forge.purplecrystal;
            // Besides the four crystal counts, all of these must also hold: the player has at
            // least 20 diamonds, a fixed bar, and the current weapon id is 2136 or higher.
            if ((item3114Count >= forge3114Count) && (item3112Count >= forge3112Count) && (item3113Count >= forge3113Count) && (item3111Count >= forge3111Count) && (HandlerPlayerProperty.inst.diamond >= 20) && Me.weaponId >= 2136)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends exactly one BI report per call: proj_state 1 at the first active cannon that can
        /// be upgraded now, or 0 after checking them all. Only cannons placed by RefreshCannon are
        /// considered.
        /// </summary>
        public static void BiCanUP(int bievent, string key1, int value1)
        {
            bool isCanUp = false;
            var cannons = GetCannons();
            for (int k = 1; k <= cannons.Count; k++)
            {
                Cannon cf = cannons[k - 1];
                // A cannon counts when it has more than one level, its now_open flag is 1, the
                // player holds the materials for its next step, and it is below its maximum level.
                if (cf.maxLevel > 1 && cf.now_open == 1 && CheckMaterial(cf) && cf.curLevel < cf.maxLevel)
                {
                    BI.Inst.ReportBi(bievent, key1, value1, "proj_state", 1);
                    isCanUp = true;
                    break;
                }
            }

            if (!isCanUp)
            {
                BI.Inst.ReportBi(bievent, key1, value1, "proj_state", 0);
            }
        }

        /// <summary>
        /// True when the player holds every item of the material step for curLevel in the required
        /// count. False when there is no material data or the cannon is at max level.
        /// </summary>
        private static bool CheckMaterial(Cannon cannon)
        {
            if (cannon.material == null || cannon.material.Count == 0 || cannon.curLevel >= cannon.maxLevel)
            {
                return false;
            }
            // curLevel indexes the material list directly, so curLevel 0 reads the first step. The
            // list must have more than curLevel entries, or the indexing throws.
            foreach (var item in cannon.material[cannon.curLevel])
            {
                if (HandlerPlayerProperty.inst.GetItemCount(item.itemId) < item.count)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Several fields take their data from differently named columns: startEvent from event,
        /// clickEvent from clickAction, isShowBG from isShowBg, dialogDir from DialogPos. delayTime
        /// and maskType are not read from the table.
        /// </summary>
        private void LoadConfigGuideInfo()
        {
            foreach (var kv in LoadRawTable("ct_guide"))
            {
                int guideId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new ConfigGuideInfo();

                cf.guideId = guideId;
                cf.guideText = row["guideText"];
                cf.startEvent = row["event"];
                cf.clickEvent = row["clickAction"];
                cf.showFinger = int.Parse(row["showFinger"]);
                cf.showType = int.Parse(row["showType"]);
                cf.clickType = int.Parse(row["clickType"]);
                cf.isShowText = int.Parse(row["isShowText"]);
                cf.isShowBG = int.Parse(row["isShowBg"]);
                cf.nextId = int.Parse(row["nextId"]);
                cf.dialogDir = int.Parse(row["DialogPos"]);

                guideInfoDic.Add(guideId, cf);
            }
        }

        public static ConfigGuideInfo GetConfigGuideInfo(int id)
        {
            if (inst.guideInfoDic.ContainsKey(id))
            {
                return inst.guideInfoDic[id];
            }
            return null;
        }

        /// <summary>
        /// Most columns are integers; icon, names and the two description texts stay strings, and
        /// actions/actions2 are comma lists of strings.
        /// </summary>
        private void LoadItem()
        {
            foreach (var kv in LoadRawTable("ct_item"))
            {
                int itemId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new Item();

                cf.itemId = itemId;
                cf.skillId = int.Parse(row["skill_id"]);
                cf.value = int.Parse(row["value"]);
                cf.maxNumber = int.Parse(row["max_number"]);
                cf.price = int.Parse(row["price"]);
                cf.icon = row["icon"];
                cf.bigIcon = row["big_icon"];
                cf.itemName = row["item_name"];
                cf.itemDesc = row["item_description"];
                cf.itemDesc2 = row["item_description2"];
                // An empty cell becomes an empty array instead of the one-element [""] that Split
                // would give.
                cf.actions = row["actions"] == "" ? new string[] { } : row["actions"].Split(',');
                cf.actions2 = row["actions2"] == "" ? new string[] { } : row["actions2"].Split(',');
                cf.trade_limit = int.Parse(row["trade_limit"]);
                cf.serve_id = int.Parse(row["serve_id"]);
                cf.light_effect = int.Parse(row["light_effect"]);
                cf.light_effect2 = int.Parse(row["light_effect2"]);

                items.Add(itemId, cf);
            }
        }

        /// <summary>
        /// Overwrites each item's description and actions with the second set in place. The first
        /// set is lost until the next Init, and repeating the call changes nothing further.
        /// </summary>
        public static void ReplaceItemDescAction()
        {
            foreach (var kv in inst.items)
            {
                kv.Value.itemDesc = kv.Value.itemDesc2;
                kv.Value.actions = kv.Value.actions2;
            }
        }

        /// <summary>
        /// Ids 101 and 102 are answered before the table and never come from it. Each call builds a
        /// new Item with only icon, name and description set and itemId left 0.
        /// </summary>
        public static Item GetItem(int itemId)
        {
            if (itemId == 101)
            {
                return new Item() { icon = "icon_gold", itemName = Str("string_jinbi"), itemDesc = Str("string_jinbi") };
            }
            else if (itemId == 102)
            {
                return new Item() { icon = "icon_diamond", itemName = Str("string_zuanshi"), itemDesc = Str("string_zuanshi") };
            }

            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId];
            }
            return null;
        }

        /// <summary>
        /// Returns null for an unknown id, unlike the string overload, which returns "".
        /// </summary>
        public static string GetItemIcon(int itemId)
        {
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId].icon;
            }
            return null;
        }

        /// <summary>
        /// Resolves a reward name to an icon. Fixed names map to fixed icons, "item:1…" names and
        /// plain numbers map to item ids, and anything unresolved gives "".
        /// </summary>
        public static string GetItemIcon(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }
            if (name == "user:chip")
            {
                return "icon_gold";
            }
            else if (name == "user:diamond")
            {
                return "icon_diamond";
            }
            else if (name == "user:medal" || name == "user:coupon")
            {
                return "icon_medal";
            }
            else if (name.StartsWith("item:1"))
            {
                // Substring(6) skips "item:" and the '1' after it. Example: "item:13114" gives
                // item 3114. The rest must be an integer, or int.Parse throws, as for "item:1"
                // alone.
                int itemId = int.Parse(name.Substring(6, name.Length - 6));
                if (inst.items.ContainsKey(itemId))
                {
                    return inst.items[itemId].icon;
                }
            }
            else
            {
                int itemId = 0;
                if (int.TryParse(name, out itemId))
                {
                    // Plain numeric names carry the item id plus 10000. Example: "13114" becomes
                    // 3114. Non-numeric names fall through to "".
                    itemId -= 10000;
                    if (inst.items.ContainsKey(itemId))
                    {
                        return inst.items[itemId].icon;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Same name rules as GetItemIcon(string), but returns the item's big icon; the fixed names
        /// still map to their small icon strings.
        /// </summary>
        public static string GetItemBigIcon(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }
            if (name == "user:chip")
            {
                return "icon_gold";
            }
            else if (name == "user:diamond")
            {
                return "icon_diamond";
            }
            else if (name == "user:medal" || name == "user:coupon")
            {
                return "icon_medal";
            }
            else if (name.StartsWith("item:1"))
            {
                int itemId = int.Parse(name.Substring(6, name.Length - 6));
                if (inst.items.ContainsKey(itemId))
                {
                    return inst.items[itemId].bigIcon;
                }
            }
            else
            {
                int itemId = 0;
                if (int.TryParse(name, out itemId))
                {
                    itemId -= 10000;
                    if (inst.items.ContainsKey(itemId))
                    {
                        return inst.items[itemId].bigIcon;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Unlike the icon methods there is no null check, so a null name throws at StartsWith. An
        /// empty or unrecognised name returns 0.
        /// </summary>
        public static int GetItemId(string name)
        {
            if (name == "user:chip")
            {
                return 101;
            }
            else if (name == "user:diamond")
            {
                return 102;
            }
            else if (name == "user:medal" || name == "user:coupon")
            {
                return 103;
            }
            else if (name.StartsWith("item:1"))
            {
                // Same Substring(6) rule as GetItemIcon: "item:13114" gives 3114.
                return int.Parse(name.Substring(6, name.Length - 6));
            }
            else if (name == "gangzhu")
            {
                return 3588;
            }
            else
            {
                int itemId = 0;
                if (int.TryParse(name, out itemId))
                {
                    itemId -= 10000;
                    return itemId;
                }
            }
            return 0;
        }

        /// <summary>
        /// 0 for an unknown item, the same value a row may hold.
        /// </summary>
        public static int GetServeId(int itemId)
        {
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId].serve_id;
            }
            return 0;
        }

        /// <summary>
        /// Linear scan; returns the key of the first item found whose icon equals the argument, or
        /// 0 when none does.
        /// </summary>
        public static int GetItemIdByIcon(string icon)
        {
            foreach (var kv in inst.items)
            {
                if (kv.Value.icon.Equals(icon))
                {
                    return kv.Key;
                }
            }
            return 0;
        }

        /// <summary>
        /// Only the string_zhcn column is used. A key listed twice in the file keeps its last row,
        /// because LoadRawTable collapses duplicates.
        /// </summary>
        private void LoadLanguage()
        {
            foreach (var kv in LoadRawTable("ct_language_key"))
            {
                var id = kv.Key;
                var row = kv.Value;

                strs.Add(id, row["string_zhcn"]);
            }
        }

        /// <summary>
        /// An unknown key comes back unchanged, so missing texts appear on screen as their key. The
        /// backslash-n replacement runs on every call, not once at load time.
        /// </summary>
        public static string Str(string key)
        {
            if (inst.strs.ContainsKey(key))
            {
                return inst.strs[key].Replace("\\n", "\n");
            }
            return key;
        }

        /// <summary>
        /// string.Format throws a FormatException when the text has a placeholder index beyond the
        /// arguments given. A missing key is formatted as the key text itself.
        /// </summary>
        public static string StrFormat(string key, params object[] args)
        {
            return string.Format(Str(key), args);
        }

        /// <summary>
        /// threshold is filled from threshold_value. All six prize ids, icons and numbers must be
        /// present; an empty numeric cell throws.
        /// </summary>
        private void LoadLottery()
        {
            foreach (var kv in LoadRawTable("ct_lottery"))
            {
                int lotteryId = int.Parse(kv.Key);
                var row = kv.Value;

                Lottery cf = new Lottery
                {
                    lotteryId = lotteryId,
                    prize1 = int.Parse(row["prize1"]),
                    prize2 = int.Parse(row["prize2"]),
                    prize3 = int.Parse(row["prize3"]),
                    prize4 = int.Parse(row["prize4"]),
                    prize5 = int.Parse(row["prize5"]),
                    prize6 = int.Parse(row["prize6"]),
                    prize1_icon = row["prize1_icon"],
                    prize2_icon = row["prize2_icon"],
                    prize3_icon = row["prize3_icon"],
                    prize4_icon = row["prize4_icon"],
                    prize5_icon = row["prize5_icon"],
                    prize6_icon = row["prize6_icon"],
                    prize1_number = int.Parse(row["prize1_number"]),
                    prize2_number = int.Parse(row["prize2_number"]),
                    prize3_number = int.Parse(row["prize3_number"]),
                    prize4_number = int.Parse(row["prize4_number"]),
                    prize5_number = int.Parse(row["prize5_number"]),
                    prize6_number = int.Parse(row["prize6_number"]),
                    threshold = int.Parse(row["threshold_value"]),
                };

                lotterys.Add(lotteryId, cf);
            }
        }

        public static Lottery GetLottery(int lotteryId)
        {
            if (inst.lotterys.ContainsKey(lotteryId))
            {
                return inst.lotterys[lotteryId];
            }
            return null;
        }

        public static int GetLotteryThreshold(int lotteryId)
        {
            var lottery = GetLottery(lotteryId);
            if (lottery != null)
            {
                return lottery.threshold;
            }
            return 0;
        }

        /// <summary>
        /// index names the prize slot ("prize1" to "prize6"). Any other string, or an unknown
        /// lottery, returns 0.
        /// </summary>
        public static int GetLotteryPrize(int lotteryId, string index)
        {
            var lottery = GetLottery(lotteryId);
            if (lottery != null)
            {
                switch (index)
                {
                    case "prize1":
                        return lottery.prize1;
                    case "prize2":
                        return lottery.prize2;
                    case "prize3":
                        return lottery.prize3;
                    case "prize4":
                        return lottery.prize4;
                    case "prize5":
                        return lottery.prize5;
                    case "prize6":
                        return lottery.prize6;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same slot names as GetLotteryPrize, returning the slot's number; 0 for anything else.
        /// </summary>
        public static int GetLotteryPrizeNum(int lotteryId, string index)
        {
            var lottery = GetLottery(lotteryId);
            if (lottery != null)
            {
                switch (index)
                {
                    case "prize1":
                        return lottery.prize1_number;
                    case "prize2":
                        return lottery.prize2_number;
                    case "prize3":
                        return lottery.prize3_number;
                    case "prize4":
                        return lottery.prize4_number;
                    case "prize5":
                        return lottery.prize5_number;
                    case "prize6":
                        return lottery.prize6_number;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same slot names, returning the slot's icon; "" for anything else.
        /// </summary>
        public static string GetLotteryPrizeIcon(int lotteryId, string index)
        {
            var lottery = GetLottery(lotteryId);
            if (lottery != null)
            {
                switch (index)
                {
                    case "prize1":
                        return lottery.prize1_icon;
                    case "prize2":
                        return lottery.prize2_icon;
                    case "prize3":
                        return lottery.prize3_icon;
                    case "prize4":
                        return lottery.prize4_icon;
                    case "prize5":
                        return lottery.prize5_icon;
                    case "prize6":
                        return lottery.prize6_icon;
                }
            }
            return "";
        }

        /// <summary>
        /// Same row layout as ct_lottery, but stored separately, so lottery ids may overlap between
        /// the two tables.
        /// </summary>
        private void LoadLotteryUnion()
        {
            foreach (var kv in LoadRawTable("ct_lottery_union"))
            {
                int lotteryId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new LotteryUnion
                {
                    lotteryId = lotteryId,
                    prize1 = int.Parse(row["prize1"]),
                    prize2 = int.Parse(row["prize2"]),
                    prize3 = int.Parse(row["prize3"]),
                    prize4 = int.Parse(row["prize4"]),
                    prize5 = int.Parse(row["prize5"]),
                    prize6 = int.Parse(row["prize6"]),
                    prize1_icon = row["prize1_icon"],
                    prize2_icon = row["prize2_icon"],
                    prize3_icon = row["prize3_icon"],
                    prize4_icon = row["prize4_icon"],
                    prize5_icon = row["prize5_icon"],
                    prize6_icon = row["prize6_icon"],
                    prize1_number = int.Parse(row["prize1_number"]),
                    prize2_number = int.Parse(row["prize2_number"]),
                    prize3_number = int.Parse(row["prize3_number"]),
                    prize4_number = int.Parse(row["prize4_number"]),
                    prize5_number = int.Parse(row["prize5_number"]),
                    prize6_number = int.Parse(row["prize6_number"]),
                    threshold = int.Parse(row["threshold_value"]),
                };

                lotteryUnions.Add(lotteryId, cf);
            }
        }

        public static LotteryUnion GetLotteryUnion(int lotteryId)
        {
            if (inst.lotteryUnions.ContainsKey(lotteryId))
            {
                return inst.lotteryUnions[lotteryId];
            }
            return null;
        }

        public static int GetLotteryUnionThreshold(int lotteryId)
        {
            var lottery = GetLotteryUnion(lotteryId);
            if (lottery != null)
            {
                return lottery.threshold;
            }
            return 0;
        }

        /// <summary>
        /// Same slot rules as GetLotteryPrize, applied to the union table.
        /// </summary>
        public static int GetLotteryUnionPrize(int lotteryId, string index)
        {
            var lottery = GetLotteryUnion(lotteryId);
            if (lottery != null)
            {
                switch (index)
                {
                    case "prize1":
                        return lottery.prize1;
                    case "prize2":
                        return lottery.prize2;
                    case "prize3":
                        return lottery.prize3;
                    case "prize4":
                        return lottery.prize4;
                    case "prize5":
                        return lottery.prize5;
                    case "prize6":
                        return lottery.prize6;
                }
            }
            return 0;
        }

        public static int GetLotteryUnionPrizeNum(int lotteryId, string index)
        {
            var lottery = GetLotteryUnion(lotteryId);
            if (lottery != null)
            {
                switch (index)
                {
                    case "prize1":
                        return lottery.prize1_number;
                    case "prize2":
                        return lottery.prize2_number;
                    case "prize3":
                        return lottery.prize3_number;
                    case "prize4":
                        return lottery.prize4_number;
                    case "prize5":
                        return lottery.prize5_number;
                    case "prize6":
                        return lottery.prize6_number;
                }
            }
            return 0;
        }

        public static string GetLotteryUnionPrizeIcon(int lotteryId, string index)
        {
            var lottery = GetLotteryUnion(lotteryId);
            if (lottery != null)
            {
                switch (index)
                {
                    case "prize1":
                        return lottery.prize1_icon;
                    case "prize2":
                        return lottery.prize2_icon;
                    case "prize3":
                        return lottery.prize3_icon;
                    case "prize4":
                        return lottery.prize4_icon;
                    case "prize5":
                        return lottery.prize5_icon;
                    case "prize6":
                        return lottery.prize6_icon;
                }
            }
            return "";
        }

        /// <summary>
        /// Up to three targets per task, each with a count and an icon; every target and number
        /// cell must be an integer even when unused.
        /// </summary>
        private void LoadMatchTask()
        {
            foreach (var kv in LoadRawTable("ct_match_task"))
            {
                int quest_id = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new ConfigMatchTask
                {
                    quest_id = quest_id,
                    quest_lvl = int.Parse(row["quest_lvl"]),
                    quest_scene = int.Parse(row["quest_scene"]),
                    quest_time = int.Parse(row["quest_time"]),
                    target1 = int.Parse(row["target1"]),
                    number1 = int.Parse(row["number1"]),
                    target1_icon = row["target1_icon"],
                    target2 = int.Parse(row["target2"]),
                    number2 = int.Parse(row["number2"]),
                    target2_icon = row["target2_icon"],
                    target3 = int.Parse(row["target3"]),
                    number3 = int.Parse(row["number3"]),
                    target3_icon = row["target3_icon"],
                    reward = int.Parse(row["reward"]),
                };

                matchTask.Add(quest_id, cf);
            }
        }

        public static ConfigMatchTask GetMatchTask(int questId)
        {
            if (inst.matchTask.ContainsKey(questId))
            {
                return inst.matchTask[questId];
            }
            return null;
        }

        /// <summary>
        /// Reads ct_egg and keys rows by position id; icon_scale is parsed as a float.
        /// </summary>
        private void LoadMerryChristmas()
        {
            foreach (var kv in LoadRawTable("ct_egg"))
            {
                int position_id = int.Parse(kv.Key);
                var row = kv.Value;

                MerryChristmas cf = new MerryChristmas
                {
                    position_id = position_id,
                    item_id_1 = int.Parse(row["item_id_1"]),
                    number_1 = int.Parse(row["number_1"]),
                    egg_lv_1 = int.Parse(row["egg_lv_1"]),
                    icon_1 = row["icon_1"],
                    gold = int.Parse(row["gold"]),
                    icon_scale = float.Parse(row["icon_scale"])
                };

                DictMerryChristmas.Add(position_id, cf);
            }
        }

        public static MerryChristmas GetMerryChristmas(int position_id)
        {
            if (inst.DictMerryChristmas.ContainsKey(position_id))
            {
                return inst.DictMerryChristmas[position_id];
            }
            return null;
        }

        /// <summary>
        /// Keyed by rank from ct_egg_ranking, one reward slot per rank.
        /// </summary>
        private void LoadMerryChristmasRanking()
        {
            foreach (var kv in LoadRawTable("ct_egg_ranking"))
            {
                int rank = int.Parse(kv.Key);
                var row = kv.Value;

                MerryChristmasRanking cf = new MerryChristmasRanking
                {
                    rank = rank,
                    reward_type_1 = int.Parse(row["reward_type_1"]),
                    reward_icon_1 = row["reward_icon_1"],
                    reward_number_1 = int.Parse(row["reward_number_1"]),
                };

                DictMerryChristmasRanking.Add(rank, cf);
            }
        }

        public static MerryChristmasRanking GetMerryChristmasRanking(int rank)
        {
            if (inst.DictMerryChristmasRanking.ContainsKey(rank))
            {
                return inst.DictMerryChristmasRanking[rank];
            }
            return null;
        }

        /// <summary>
        /// Keyed by task id from ct_egg_task; viplimit, goal and weapon level are integer columns.
        /// </summary>
        private void LoadMerryChristmasTask()
        {
            foreach (var kv in LoadRawTable("ct_egg_task"))
            {
                int task_id = int.Parse(kv.Key);
                var row = kv.Value;

                MerryChristmasTask cf = new MerryChristmasTask
                {
                    task_id = task_id,
                    task_description = row["task_description"],
                    reward_icon = row["reward_icon"],
                    task_viplimit = int.Parse(row["task_viplimit"]),
                    task_goal = int.Parse(row["task_goal"]),
                    task_weaponlvl = int.Parse(row["task_weaponlvl"]),
                    reward = int.Parse(row["reward"]),
                    reward_number = int.Parse(row["reward_number"]),
                };

                DictMerryChristmasTask.Add(task_id, cf);
            }
        }

        public static MerryChristmasTask GetMerryChristmasTask(int task_id)
        {
            if (inst.DictMerryChristmasTask.ContainsKey(task_id))
            {
                return inst.DictMerryChristmasTask[task_id];
            }
            return null;
        }

        /// <summary>
        /// Reads ct_chrismas_tips; title and description stay text.
        /// </summary>
        private void LoadMerryChristmasTips()
        {
            foreach (var kv in LoadRawTable("ct_chrismas_tips"))
            {
                int position_id = int.Parse(kv.Key);
                var row = kv.Value;

                MerryChristmasTips cf = new MerryChristmasTips
                {
                    position_id = position_id,
                    title = row["title"],
                    description = row["description"],
                };

                DictMerryChristmasTips.Add(position_id, cf);
            }
        }

        public static MerryChristmasTips GetMerryChristmasTips(int position_id)
        {
            if (inst.DictMerryChristmasTips.ContainsKey(position_id))
            {
                return inst.DictMerryChristmasTips[position_id];
            }
            return null;
        }

        /// <summary>
        /// This table's columns are read as Min_Gold and Unlock_weapon, while ct_mini_game2 uses
        /// lowercase names. Header keys are case-sensitive, so each file must keep its own
        /// spelling.
        /// </summary>
        private void LoadMiniGame1()
        {
            foreach (var kv in LoadRawTable("ct_mini_game1"))
            {
                int game_lvl = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigMiniGame1 cf = new ConfigMiniGame1
                {
                    game_lvl = game_lvl,
                    min_gold = int.Parse(row["Min_Gold"]),
                    unlock_weapon = int.Parse(row["Unlock_weapon"])
                };

                miniGames1.Add(game_lvl, cf);
            }
        }

        private void LoadMiniGame2()
        {
            foreach (var kv in LoadRawTable("ct_mini_game2"))
            {
                int game_lvl = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigMiniGame2 cf = new ConfigMiniGame2
                {
                    game_lvl = game_lvl,
                    min_gold = int.Parse(row["min_gold"]),
                    unlock_weapon = int.Parse(row["unlock_weapon"])
                };

                miniGames2.Add(game_lvl, cf);
            }
        }

        public static ConfigMiniGame1 GetMiniGame1(int level)
        {
            if (inst.miniGames1.ContainsKey(level))
            {
                return inst.miniGames1[level];
            }
            return null;
        }

        public static ConfigMiniGame2 GetMiniGame2(int level)
        {
            if (inst.miniGames2.ContainsKey(level))
            {
                return inst.miniGames2[level];
            }
            return null;
        }

        /// <summary>
        /// The level picks both the table and the key: level 1 reads ct_mini_game1 row 1, level 2
        /// reads ct_mini_game2 row 2, and any other level returns 0.
        /// </summary>
        public static int GetUnlockWeapon(int level)
        {
            if (level == 1)
            {
                ConfigMiniGame1 cf = GetMiniGame1(level);
                if (cf != null)
                {
                    return cf.unlock_weapon;
                }
            }
            else if (level == 2)
            {
                ConfigMiniGame2 cf = GetMiniGame2(level);
                if (cf != null)
                {
                    return cf.unlock_weapon;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same table and key rule as GetUnlockWeapon, returning min_gold.
        /// </summary>
        public static int GetMinGold(int level)
        {
            if (level == 1)
            {
                ConfigMiniGame1 cf = GetMiniGame1(level);
                if (cf != null)
                {
                    return cf.min_gold;
                }
            }
            else if (level == 2)
            {
                ConfigMiniGame2 cf = GetMiniGame2(level);
                if (cf != null)
                {
                    return cf.min_gold;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads ct_pocket_shop and keys rows by position id.
        /// </summary>
        private void LoadMoneyTree()
        {
            foreach (var kv in LoadRawTable("ct_pocket_shop"))
            {
                int position_id = int.Parse(kv.Key);
                var row = kv.Value;

                MoneyTree cf = new MoneyTree
                {
                    position_id = position_id,
                    item_id = int.Parse(row["item_id"]),
                    number = int.Parse(row["number"]),
                    work_integral = int.Parse(row["work_integral"]),
                };

                moneyTree.Add(position_id, cf);
            }
        }

        public static MoneyTree GetMoneyTree(int id)
        {
            if (inst.moneyTree.ContainsKey(id))
            {
                return inst.moneyTree[id];
            }
            return null;
        }

        /// <summary>
        /// All columns except the mission id stay as image or text names.
        /// </summary>
        private void LoadConfigMonopoly()
        {
            foreach (var kv in LoadRawTable("ct_monopoly"))
            {
                int missionId = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigMonopoly cf = new ConfigMonopoly();

                cf.missionId = missionId;
                cf.map = row["map"];
                cf.bg = row["bg"];
                cf.level_image = row["level_image"];
                cf.level_title = row["level_title"];
                cf.transfer_left_image = row["transfer_left_image"];
                cf.transfer_right_image = row["transfer_right_image"];
                cf.gift_image = row["gift_image"];
                cf.level_item_title_image = row["level_item_title_image"];

                configMonopolyDic.Add(missionId, cf);
            }

        }

        public static ConfigMonopoly GetConfigMonopoly(int missionId)
        {
            if (inst.configMonopolyDic.ContainsKey(missionId))
            {
                return inst.configMonopolyDic[missionId];
            }
            return null;
        }

        /// <summary>
        /// target stays text, while number, reward and reward_number are integers.
        /// </summary>
        private void LoadNewbieTask()
        {
            foreach (var kv in LoadRawTable("ct_newbie_task"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                NewbieTaskConfig cf = new NewbieTaskConfig
                {
                    quest_id = id,
                    target = row["target"],
                    number = int.Parse(row["number"]),
                    reward = int.Parse(row["reward"]),
                    reward_number = int.Parse(row["reward_number"]),
                    reward_icon = row["reward_icon"],
                };

                newbieTaskConfig.Add(id, cf);
            }
        }

        public static NewbieTaskConfig GetNewbieTask(int id)
        {
            if (inst.newbieTaskConfig.ContainsKey(id))
            {
                return inst.newbieTaskConfig[id];
            }
            return null;
        }

        /// <summary>
        /// Keyed by day_id, so one row per day; a second row for the same day replaces the first in
        /// LoadRawTable.
        /// </summary>
        private void LoadNewShare()
        {
            foreach (var kv in LoadRawTable("ct_newshare"))
            {
                int day_id = int.Parse(kv.Key);
                var row = kv.Value;

                NewShare cf = new NewShare
                {
                    day_id = day_id,
                    gift_id = int.Parse(row["gift_id"]),
                    number = int.Parse(row["number"]),
                    item_id = int.Parse(row["item_id"]),
                    item_describe = row["item_describe"],
                    icon = row["icon"],
                };

                NewShares.Add(day_id, cf);
            }
        }

        public static NewShare GetNewShare(int day_id)
        {
            if (inst.NewShares.ContainsKey(day_id))
            {
                return inst.NewShares[day_id];
            }
            return null;
        }

        /// <summary>
        /// Keyed by the crg_id column, which GetPaotai looks up as a cannon id; item_id and
        /// time_limit are integers.
        /// </summary>
        private void LoadPaotai()
        {
            foreach (var kv in LoadRawTable("ct_paotai"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                Paotai cf = new Paotai();

                cf.crg_id = id;
                cf.weapon_icon = row["weapon_icon"];
                cf.weapon_key = row["weapon_key"];
                cf.weapon2_key = row["weapon2_key"];
                cf.item_id = int.Parse(row["item_id"]);
                cf.time_limit = int.Parse(row["time_limit"]);
                cf.name = row["name"];
                cf.obtain = row["obtain"];
                cf.fire_audio = row["fire_audio"];
                cf.fury_audio = row["fury_audio"];
                cf.fire_bullet = row["fire_bullet"];
                cf.fury_bullet = row["fury_bullet"];
                cf.fire_bullet_node = row["fire_bullet_node"];
                cf.fury_bullet_node = row["fury_bullet_node"];

                paotais.Add(id, cf);
            }
        }

        public static Paotai GetPaotai(int cannonId)
        {
            if (inst.paotais.ContainsKey(cannonId))
            {
                return inst.paotais[cannonId];
            }
            return null;
        }

        /// <summary>
        /// Copies every top-level property of cj_public into publicConfigers. If the parsed value
        /// were null, an empty object would be used and the copy would add nothing.
        /// </summary>
        private void LoadPublicConfigs()
        {
            jObjPublicConfig = LoadJsonFile("cj_public");
            if (jObjPublicConfig == null)
            {
                jObjPublicConfig = new JObject();
            }
            foreach (var kv in jObjPublicConfig)
            {
                publicConfigers.Add(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Reads the isUseFishMedal key from the JSON root, passing true as the default argument to
        /// MsgBase.Bool.
        /// </summary>
        public static bool IsUseFishMedal()
        {
            return inst.jsonMsgHelper.Bool(inst.jObjPublicConfig, "isUseFishMedal", true);
        }

        /// <summary>
        /// Builds a new dictionary on every call. Example: {"1": 100, "2": 200} gives {1: 100, 2:
        /// 200}. An absent key gives an empty dictionary.
        /// </summary>
        public static Dictionary<int, int> WeekMemberReward()
        {
            Dictionary<int, int> dicRet = new Dictionary<int, int>();
            JToken info;
            if (inst.publicConfigers.TryGetValue("weekMemberReward", out info))
            {
                // The value must be a JSON object whose property names are integers and whose
                // values convert to int. Otherwise the as-cast gives null or the conversions
                // throw.
                foreach (var kv in info as JObject)
                {
                    dicRet.Add(int.Parse(kv.Key), (int)kv.Value);
                }
            }
            return dicRet;
        }

        public static Dictionary<int, int> RealNameAuthReward()
        {
            Dictionary<int, int> dicRet = new Dictionary<int, int>();
            JToken info;
            if (inst.publicConfigers.TryGetValue("realNameAuthReward", out info))
            {
                foreach (var kv in info as JObject)
                {
                    dicRet.Add(int.Parse(kv.Key), (int)kv.Value);
                }
            }
            return dicRet;
        }

        /// <summary>
        /// Reads a string key from the JSON root with "" passed as the default.
        /// </summary>
        public static string RealNameAuthUrl()
        {
            return inst.jsonMsgHelper.String(inst.jObjPublicConfig, "realNameAuthUrl", "");
        }

        public static int CloudId()
        {
            return inst.jsonMsgHelper.Int(inst.jObjPublicConfig, "cloudId", 0);
        }

        // 获取BI上报的url
        public static string BIReportUrl()
        {
            return inst.jsonMsgHelper.String(inst.jObjPublicConfig, "BIReportUrl", "");
        }

        /// <summary>
        /// The key is built by appending the level: vipLevel 3 reads "vipRecharge3".
        /// </summary>
        public static int vipRecharge(int vipLevel)
        {
            return inst.jsonMsgHelper.Int(inst.jObjPublicConfig, "vipRecharge" + vipLevel, 0);
        }

        /// <summary>
        /// Keyed by id. The reward types stay strings, the reward numbers are integers, and three
        /// tip texts are kept per row.
        /// </summary>
        private void LoadRebateTask()
        {
            foreach (var kv in LoadRawTable("ct_rebate_task"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                RebateTask cf = new RebateTask
                {
                    id = id,
                    accumulative_amount = int.Parse(row["accumulative_amount"]),
                    reward1_icon = row["reward1_icon"],
                    reward2_icon = row["reward2_icon"],
                    reward3_icon = row["reward3_icon"],
                    reward1_type = row["reward1_type"],
                    reward2_type = row["reward2_type"],
                    reward3_type = row["reward3_type"],
                    tips1 = row["tips1"],
                    tips2 = row["tips2"],
                    tips3 = row["tips3"],
                    reward1_number = int.Parse(row["reward1_number"]),
                    reward2_number = int.Parse(row["reward2_number"]),
                    reward3_number = int.Parse(row["reward3_number"]),
                };

                rebateTasks.Add(id, cf);
            }
        }

        public static RebateTask GetRebateTask(int taskId)
        {
            if (inst.rebateTasks.ContainsKey(taskId))
            {
                return inst.rebateTasks[taskId];
            }
            return null;
        }

        /// <summary>
        /// Returns the amount as text, or "" for an unknown task.
        /// </summary>
        public static string GetAccumulativeAmount(int taskId)
        {
            var task = GetRebateTask(taskId);
            if (task != null)
            {
                return inst.rebateTasks[taskId].accumulative_amount.ToString();
            }
            return "";
        }

        /// <summary>
        /// Loaded rows always hold a string here, possibly empty, so null comes back only for an
        /// unknown task id.
        /// </summary>
        public static string GetRebateTaskTips1(int taskId)
        {
            var task = GetRebateTask(taskId);
            if (task != null)
            {
                if (inst.rebateTasks[taskId].tips1 != null)
                {
                    return inst.rebateTasks[taskId].tips1;
                }
            }
            return null;
        }

        public static string GetRebateTaskTips2(int taskId)
        {
            var task = GetRebateTask(taskId);
            if (task != null)
            {
                if (inst.rebateTasks[taskId].tips2 != null)
                {
                    return inst.rebateTasks[taskId].tips2;
                }
            }
            return null;
        }

        public static string GetRebateTaskTips3(int taskId)
        {
            var task = GetRebateTask(taskId);
            if (task != null)
            {
                if (inst.rebateTasks[taskId].tips3 != null)
                {
                    return inst.rebateTasks[taskId].tips3;
                }
            }
            return null;
        }

        /// <summary>
        /// Keyed by the fish_id column. The default cell must hold one valid round; the time3 to
        /// time10 cells may be empty.
        /// </summary>
        private void LoadRecording()
        {
            foreach (var kv in LoadRawTable("ct_recording"))
            {
                var row = kv.Value;

                Recording recording = new Recording();
                int fishId = int.Parse(kv.Key);
                recording.fish_id = fishId;
                // An empty or malformed default cell throws and stops Init, because
                // ParseRecordRound has no fallback.
                recording.defaultTime = ParseRecordRound(row["default"]);
                recording.time3 = ParseRecordRounds(row["time3"]);
                recording.time4 = ParseRecordRounds(row["time4"]);
                recording.time5 = ParseRecordRounds(row["time5"]);
                recording.time6 = ParseRecordRounds(row["time6"]);
                recording.time7 = ParseRecordRounds(row["time7"]);
                recording.time8 = ParseRecordRounds(row["time8"]);
                recording.time9 = ParseRecordRounds(row["time9"]);
                recording.time10 = ParseRecordRounds(row["time10"]);
                Recordings.Add(fishId, recording);
            }
        }

        /// <summary>
        /// Parses one "begin_end_speed" triple. Example: "1.5_4_1.2" gives RecordRound(1.5, 4,
        /// 1.2). Anything that does not yield exactly three values throws.
        /// </summary>
        private static RecordRound ParseRecordRound(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                throw new Exception("Recording round content is empty.");
            }

            // RecordRound.ToString writes the same underscore-separated layout.
            var valueList = MotionFramework.IO.StringConvert.StringToValueList<float>(content, '_');
            if (valueList.Count != 3)
            {
                throw new Exception($"Recording round content is invalid : {content}");
            }
            return new RecordRound(valueList[0], valueList[1], valueList[2]);
        }

        /// <summary>
        /// Splits on '|' and parses each piece as one round. Example: "0_2_1|3_5_2" gives two
        /// rounds. An empty string gives an empty list, which GetRecordRounds treats as absent.
        /// </summary>
        private static List<RecordRound> ParseRecordRounds(string content)
        {
            List<RecordRound> roundList = new List<RecordRound>();
            if (string.IsNullOrEmpty(content))
            {
                return roundList;
            }

            var contentList = MotionFramework.IO.StringConvert.StringToValueList<string>(content, '|');
            for (int i = 0; i < contentList.Count; i++)
            {
                roundList.Add(ParseRecordRound(contentList[i]));
            }
            return roundList;
        }

        /// <summary>
        /// 获得大阶配置信息
        /// </summary>
        public static Recording GetRecording(int fishID)
        {
            // Keyed by ct_recording's fish_id column; null for a fish with no recording row.
            if (inst.Recordings.ContainsKey(fishID))
            {
                return inst.Recordings[fishID];
            }
            return null;
        }

        /// <summary>
        /// 获得小阶配置信息
        /// </summary>
        public static List<RecordRound> GetRecordRounds(int fishID, int round)
        {
            // An unknown fish returns this empty list.
            List<RecordRound> rounds = new List<RecordRound>();
            var record = GetRecording(fishID);
            if (record != null)
            {
                // Rounds 3 to 10 use their own list when it has entries, returned as a copy from
                // ToList, so callers can change it freely.
                if (round == 3 && record.time3.Count > 0)
                {
                    rounds = record.time3.ToList();
                }
                else if (round == 4 && record.time4.Count > 0)
                {
                    rounds = record.time4.ToList();
                }
                else if (round == 5 && record.time5.Count > 0)
                {
                    rounds = record.time5.ToList();
                }
                else if (round == 6 && record.time6.Count > 0)
                {
                    rounds = record.time6.ToList();
                }
                else if (round == 7 && record.time7.Count > 0)
                {
                    rounds = record.time7.ToList();
                }
                else if (round == 8 && record.time8.Count > 0)
                {
                    rounds = record.time8.ToList();
                }
                else if (round == 9 && record.time9.Count > 0)
                {
                    rounds = record.time9.ToList();
                }
                else if (round == 10 && record.time10.Count > 0)
                {
                    rounds = record.time10.ToList();
                }
                else
                {
                    // Any other round number, or one whose list is empty, falls back to a
                    // single-element list holding defaultTime. Example: round 2 always gets the
                    // default.
                    rounds.Add(record.defaultTime);
                }
            }

            return rounds;
        }

        /// <summary>
        /// 是否有Boss播放记录
        /// </summary>
        public static bool HasRecordingFishBoss(int bossID)
        {
            // True for any fish id with a ct_recording row, whether or not its per-round lists
            // have entries.
            return inst.Recordings.ContainsKey(bossID);
        }

        /// <summary>
        /// 运行时临时存储播放数据（不存盘）
        /// </summary>
        public static void RuntimeSaveRecordingData(int bossID, int round, string roundContent)
        {
            // Replaces one round list in memory. The change lasts until the next Init, which
            // reloads from the file. Empty content clears the list, so GetRecordRounds falls back
            // to the default for that round.
            Recording cfg;
            if (inst.Recordings.TryGetValue(bossID, out cfg))
            {
                if (round == 3)
                    cfg.time3 = ParseRecordRounds(roundContent);
                else if (round == 4)
                    cfg.time4 = ParseRecordRounds(roundContent);
                else if (round == 5)
                    cfg.time5 = ParseRecordRounds(roundContent);
                else if (round == 6)
                    cfg.time6 = ParseRecordRounds(roundContent);
                else if (round == 7)
                    cfg.time7 = ParseRecordRounds(roundContent);
                else if (round == 8)
                    cfg.time8 = ParseRecordRounds(roundContent);
                else if (round == 9)
                    cfg.time9 = ParseRecordRounds(roundContent);
                else if (round == 10)
                    cfg.time10 = ParseRecordRounds(roundContent);
                else
                    throw new NotImplementedException(round.ToString());
            }
            else
            {
                // Only ids loaded from ct_recording can be edited; an unknown id throws instead of
                // adding a row. A round outside 3 to 10 throws NotImplementedException in the
                // branch above.
                throw new KeyNotFoundException(bossID.ToString());
            }
        }

        /// <summary>
        /// Keyed by farm name text; Min_Bet, Max_LVL and Min_Gold are integers.
        /// </summary>
        private void LoadScene()
        {
            foreach (var kv in LoadRawTable("ct_scene"))
            {
                string fName = kv.Key;
                var row = kv.Value;

                var cf = new ConfigScene();

                cf.FishFarm_Name = fName;
                cf.Unlock_Description = row["Unlock_Description"];
                cf.BGM = row["BGM"];
                cf.Min_Bet = int.Parse(row["Min_Bet"]);
                cf.Max_LVL = int.Parse(row["Max_LVL"]);
                cf.Min_Gold = int.Parse(row["Min_Gold"]);

                scene.Add(fName, cf);
            }
        }

        public static ConfigScene GetScene(string farmName)
        {
            if (inst.scene.ContainsKey(farmName))
            {
                return inst.scene[farmName];
            }
            return null;
        }

        /// <summary>
        /// Keyed by series id; name and icon stay text.
        /// </summary>
        private void LoadConfigSeries()
        {
            foreach (var kv in LoadRawTable("ct_series"))
            {
                var seriesId = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigSeries cf = new ConfigSeries();

                cf.seriesId = seriesId;
                cf.series = row["series"];
                cf.seriesIcon = row["series_icon"];

                configSeriesDic.Add(seriesId, cf);
            }

        }


        public static ConfigSeries GetSeries(int id)
        {
            if (inst.configSeriesDic.ContainsKey(id))
            {
                return inst.configSeriesDic[id];
            }
            return null;
        }

        /// <summary>
        /// Keyed by goods id; shop_type, price, goods_type and number are integers.
        /// </summary>
        private void LoadStoreConfig()
        {
            foreach (var kv in LoadRawTable("ct_shop"))
            {
                int goods_id = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigShop cf = new ConfigShop
                {
                    goods_id = goods_id,
                    shop_type = int.Parse(row["shop_type"]),
                    goods_icon = row["goods_icon"],
                    price = int.Parse(row["price"]),
                    goods_type = int.Parse(row["goods_type"]),
                    number = int.Parse(row["number"]),
                };

                storeConfigs.Add(goods_id, cf);
            }
        }

        public static ConfigShop GetStoreConfig(int goodsId)
        {
            if (inst.storeConfigs.ContainsKey(goodsId))
            {
                return inst.storeConfigs[goodsId];
            }
            return null;
        }

        /// <summary>
        /// Returns the key of the first shop row found with shop_type 4 and a number at least
        /// coupon, or 0 when none qualifies. When several rows qualify, the one returned depends on
        /// the order the dictionary enumerates them.
        /// </summary>
        public static int GetInnerId(int coupon)
        {
            foreach (var kv in inst.storeConfigs)
            {
                ConfigShop shop = kv.Value;
                if (shop.shop_type == 4 && shop.number >= coupon)
                {
                    return kv.Key;
                }
            }
            return 0;
        }

        /// <summary>
        /// cool_down fills cooldown and used_weapon fills weaponId.
        /// </summary>
        private void LoadSkill()
        {
            foreach (var kv in LoadRawTable("ct_skill"))
            {
                int skillId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new Skill();

                cf.skillId = skillId;
                cf.duration = int.Parse(row["duration"]);
                cf.cooldown = int.Parse(row["cool_down"]);
                cf.cost = int.Parse(row["cost"]);
                cf.weaponId = int.Parse(row["used_weapon"]);

                skills.Add(skillId, cf);
            }
        }

        public static Skill GetSkill(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId];
            }
            return null;
        }

        public static int GetSkillCost(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId].cost;
            }
            return 0;
        }

        public static int GetSkillWeapon(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId].weaponId;
            }
            return 0;
        }

        /// <summary>
        /// Keyed by the product id string; prodType and price are integers.
        /// </summary>
        private void LoadProducts()
        {
            foreach (var kv in LoadRawTable("ct_store"))
            {
                var id = kv.Key;
                var row = kv.Value;

                var conf = new ProductConf
                {
                    id = id,
                    displayName = row["displayName"],
                    prodType = int.Parse(row["prodType"]),
                    price = int.Parse(row["price"]),
                };

                products.Add(id, conf);
            }
        }

        public static ProductConf GetProduct(string productId)
        {
            if (inst.products.ContainsKey(productId))
            {
                return inst.products[productId];
            }
            return null;
        }

        /// <summary>
        /// item_id is kept as text; number, probability and cycle_upper_limit are integers.
        /// </summary>
        private void LoadTurnTable()
        {
            foreach (var kv in LoadRawTable("ct_lucky_turntable"))
            {
                int position_id = int.Parse(kv.Key);
                var row = kv.Value;

                ConfigTurnTable cf = new ConfigTurnTable
                {
                    position_id = position_id,
                    item_id = row["item_id"],
                    number = int.Parse(row["number"]),
                    probability = int.Parse(row["probability"]),
                    cycle_upper_limit = int.Parse(row["cycle_upper_limit"]),
                    icon = row["icon"],
                };

                turnTable.Add(position_id, cf);
            }
        }

        public static ConfigTurnTable GetTurnTable(int index)
        {
            if (inst.turnTable.ContainsKey(index))
            {
                return inst.turnTable[index];
            }
            return null;
        }

        /// <summary>
        /// Keyed by level, with per-level exp, total exp and the upgrade reward.
        /// </summary>
        private void LoadUserLvel()
        {
            foreach (var kv in LoadRawTable("ct_user_level"))
            {
                int level = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new UserLvel();

                cf.level = level;
                cf.exp = int.Parse(row["exp"]);
                cf.total_exp = int.Parse(row["total_exp"]);
                cf.upgrade_reward = int.Parse(row["upgrade_reward"]);

                userLvels.Add(level, cf);
            }
        }

        public static UserLvel GetUserLvel(int level)
        {
            if (inst.userLvels.ContainsKey(level))
            {
                return inst.userLvels[level];
            }
            return null;
        }

        /// <summary>
        /// Three name-part columns stored as text per id.
        /// </summary>
        private void LoadUserName()
        {
            foreach (var kv in LoadRawTable("ct_user_name"))
            {
                int id = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new UserName();

                cf.id = id;
                cf.random1 = row["random1"];
                cf.random2 = row["random2"];
                cf.random3 = row["random3"];

                userNames.Add(id, cf);
            }
        }

        public static UserName GetUserName(int id)
        {
            if (inst.userNames.ContainsKey(id))
            {
                return inst.userNames[id];
            }
            return null;
        }

        /// <summary>
        /// cooldown is the only float column; bullet_speed, cost, multiple and addition are
        /// integers.
        /// </summary>
        private void LoadWeapon()
        {
            foreach (var kv in LoadRawTable("ct_weapon"))
            {
                int weaponId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new Weapon();

                cf.weaponId = weaponId;
                cf.weaponCost = int.Parse(row["weapon_cost"]);
                cf.multiple = int.Parse(row["multiple"]);
                cf.cooldown = float.Parse(row["cool_down"]);
                cf.bulletSpeed = int.Parse(row["bullet_speed"]);
                cf.weaponName = row["weapon_name"];
                cf.addition = int.Parse(row["addition"]);

                weapons.Add(weaponId, cf);
            }
        }

        public static Weapon GetWeapon(int weaponId)
        {
            if (inst.weapons.ContainsKey(weaponId))
            {
                return inst.weapons[weaponId];
            }
            return null;
        }

        /// <summary>
        /// Steps down to the nearest lower id that has a weapon row. Example: with rows 1, 2 and 5,
        /// GetPrevWeaponId(5) skips 4 and 3 and returns 2. Ids at or below
        /// PlayerInfo.WeaponInfo.minWeaponId come back unchanged.
        /// </summary>
        public static int GetPrevWeaponId(int weaponId)
        {
            if (weaponId <= PlayerInfo.WeaponInfo.minWeaponId)
            {
                return weaponId;
            }
            // The loop stops only on an id present in weapons, so a weapon row must exist below
            // the starting id.
            while (!inst.weapons.ContainsKey(--weaponId))
            {
            }
            return weaponId;
        }

        /// <summary>
        /// Mirror of GetPrevWeaponId: steps up to the nearest higher id with a row, and ids at or
        /// above maxWeaponId come back unchanged. A row must exist above the start, because the
        /// loop has no other stop.
        /// </summary>
        public static int GetNextWeaponId(int weaponId)
        {
            if (weaponId >= PlayerInfo.WeaponInfo.maxWeaponId)
            {
                return weaponId;
            }
            while (!inst.weapons.ContainsKey(++weaponId))
            {
            }
            return weaponId;
        }

        public static int GetWeaponCost(int weaponId)
        {
            var weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                return weapon.weaponCost;
            }
            return 0;
        }

        public static int GetWeaponSpeed(int weaponId)
        {
            var weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                return weapon.bulletSpeed;
            }
            return 0;
        }

        /// <summary>
        /// weapon_name is passed through Str, so the cell holds a language key; a missing key shows
        /// as the key itself.
        /// </summary>
        public static string GetWeaponName(int weaponId)
        {
            var weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                return Str(weapon.weaponName);
            }
            return "";
        }

        public static int GetWeaponAddition(int weaponId)
        {
            var weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                return weapon.addition;
            }
            return 0;
        }

        /// <summary>
        /// Keyed by weapon id; all nine value columns are integers, with score_multiple filling
        /// scoreMultiple.
        /// </summary>
        private void LoadWeaponForge()
        {
            foreach (var kv in LoadRawTable("ct_weapon_forge"))
            {
                int weaponId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new WeaponForge();

                cf.weaponId = weaponId;
                cf.multiple = int.Parse(row["multiple"]);
                cf.rate = int.Parse(row["rate"]);
                cf.diamond = int.Parse(row["diamond"]);
                cf.purple = int.Parse(row["purple"]);
                cf.blue = int.Parse(row["blue"]);
                cf.yellow = int.Parse(row["yellow"]);
                cf.red = int.Parse(row["red"]);
                cf.raw = int.Parse(row["raw"]);
                cf.scoreMultiple = int.Parse(row["score_multiple"]);

                weaponForges.Add(weaponId, cf);
            }
        }

        public static WeaponForge GetWeaponForge(int weaponId)
        {
            if (inst.weaponForges.ContainsKey(weaponId))
            {
                return inst.weaponForges[weaponId];
            }
            return null;
        }

        /// <summary>
        /// weapon_unlock fills nextWeaponId, the id this weapon unlocks, alongside its cost and
        /// award.
        /// </summary>
        private void LoadWeaponUnlock()
        {
            foreach (var kv in LoadRawTable("ct_weapon_unlock"))
            {
                int weaponId = int.Parse(kv.Key);
                var row = kv.Value;

                var cf = new WeaponUnlock();

                cf.weaponId = weaponId;
                cf.nextWeaponId = int.Parse(row["weapon_unlock"]);
                cf.unlockCost = int.Parse(row["unlock_cost"]);
                cf.unlockAward = int.Parse(row["unlock_award"]);

                weaponUnlocks.Add(weaponId, cf);
            }
        }

        public static WeaponUnlock GetWeaponUnlock(int weaponId)
        {
            if (inst.weaponUnlocks.ContainsKey(weaponId))
            {
                return inst.weaponUnlocks[weaponId];
            }
            return null;
        }

        /// <summary>
        /// effect_id is a comma list of integers. speciality_id is ';'-separated groups of comma
        /// lists, parsed like the cannon speciality column. ui_scale and width are floats.
        /// </summary>
        private void LoadConfigWing()
        {
            foreach (var kv in LoadRawTable("ct_wing"))
            {
                int wingId = int.Parse(kv.Key);
                var row = kv.Value;
                ConfigWing cf = new ConfigWing();
                cf.wingId = wingId;
                cf.wingIcon = row["wing_icon"];
                cf.name = row["name"];
                cf.namePicture = row["name_picture"];
                cf.skillDescribe = row["skill_describe"];
                cf.skillSwitch = int.Parse(row["skill_switch"]);
                cf.permanent = int.Parse(row["permanent"]);
                cf.wingPicture = row["wing_picture"];
                cf.wingSpine = row["wing_spine"];
                cf.obtain = row["obtain"];
                cf.ui_scale = float.Parse(row["ui_scale"]);
                cf.effects = Utils.StrArr2IntArr(row["effect_id"].Split(','));
                cf.series = row["series"];
                cf.series_icon = row["series_icon"];
                cf.width = float.Parse(row["width"]);

                // Example: "1,2;3" gives speciality = [[1, 2], [3]].
                string[] sSpeciality = row["speciality_id"].Split(';');
                cf.speciality = new List<int[]>();
                for (int i = 0, iLen = sSpeciality.Length; i < iLen; i++)
                {
                    cf.speciality.Add(Utils.StrArr2IntArr(sSpeciality[i].Split(',')));
                }

                configWingsDic.Add(wingId, cf);
            }

        }

        public static ConfigWing GetConfigWing(int wingId)
        {
            if (inst.configWingsDic.ContainsKey(wingId))
            {
                return inst.configWingsDic[wingId];
            }
            return null;
        }

        /// <summary>
        /// Returns a new list on each call, but the ConfigWing objects in it are the shared config
        /// entries.
        /// </summary>
        public static List<ConfigWing> GetConfigWings()
        {
            return inst.configWingsDic.Values.ToList();
        }
    }
}
