using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Xml.Serialization;
using MotionFramework.IO;


namespace Fish
{
    public partial class Config
    {
        // 成就
        public class ConfigAchievement
        {
            /// <summary>
            /// Filled from the career, fish and activity achievement tables alike. id keeps the
            /// first column as text, so ids compare as strings.
            /// </summary>
            public string id;
            public string sub_title;
            public string title;
            public string desc;
            public string target;
        }
        // 大妖
        // id	rank	Reward_Type_1	Reward_Icon_1	Reward_Number_1	Reward_Type_2	Reward_Icon_2	Reward_Number_2	Reward_Type_3	Reward_Icon_3	Reward_Number_3
        // Int	Int	Int	String	Int	Int	String	Int	Int	String	Int
        // string	string	string	string	string	string	string	string	string	string	string
        // 大妖排行
        // 排名	奖励类型	奖励类型	奖励类型	奖励图标	奖励数量	奖励类型	奖励图标	奖励数量	奖励类型	奖励图标	奖励数量
        // int	string	string	string	string	int	string	string	int	string	string	int
        // 排名	奖励类型	奖励类型	奖励类型	奖励图标1	奖励数量1	奖励类型2	奖励图标2	奖励数量2	奖励类型3	奖励图标3	奖励数量3
        public class BigMonsterReward
        {
            /// <summary>
            /// rank is the first column of ct_big_monster_ranking and also its dictionary key. Each
            /// rank carries up to three rewards as type, icon and count triples.
            /// </summary>
            public int rank;
            public int reward_type_1;
            public string reward_icon_1;
            public int reward_number_1;
            public int reward_type_2;
            public string reward_icon_2;
            public int reward_number_2;
            public int reward_type_3;
            public string reward_icon_3;
            public int reward_number_3;
        }

        // boss表现
        /*
        ID	FishId	roundTime	extendRoundTime	explodeTime	extendExplodeTime	explodeFishDieDelayTime	extendExplodeFishDieDelayTime	effectPrefab	extendEffectPrefab	explodePrefab	carrierPrefab	carrierBallPrefab	screenEdgeEffect	dropItemId
        Int	Int	Float	Float	Float	Float	Float	Float	String	String	String	String	String	String	String
        String	Int	float	float	float	float	float	float	String	String	String	String	String	String	String
        ID	fishid	roundTime	extendRoundTime	explodeTime	extendExplodeTime	explodeFishDieDelayTime	extendExplodeFishDieDelayTime	effectPrefab	extendEffectPrefab	explodePrefab	carrierPrefab	carrierBallPrefab	screenEdgeEffect	dropItemId
        */
        public class ConfigBossEffect
        {
            /// <summary>
            /// fishId is the first column of ct_boss_base_effect and the key GetConfigBossEffect
            /// looks up.
            /// </summary>
            public int fishId;
            public float roundTime;
            public float extendRoundTime;
            public float explodeTime;
            public float extendExplodeTime;
            public float explodeFishDieDelayTime;
            public float extendExplodeFishDieDelayTime;
            public string effectPrefab;
            public string explodePrefab;
            public string carrierPrefab;
            public string carrierBallPrefab;
            public string extendEffectPrefab;
            public string screenEdgeEffect;
            /// <summary>
            /// Parsed from a comma list, so "3001,3002" gives [3001, 3002]. The cell needs at least
            /// one number, since an empty cell throws in int.Parse. The list starts empty and is
            /// only appended to while loading.
            /// </summary>
            public List<int> dropItemId = new List<int>();
        }

        // 炮
        public class Cannon
        {
            public class Item
            {
                /// <summary>
                /// One material entry, read from an "itemId:count" pair such as "3111:5".
                /// </summary>
                public int itemId;
                public int count;
            }

            public int cannonId;
            /// <summary>
            /// unlocked and curLevel are runtime state, not columns; the loader starts them at
            /// false and 0. The same object sits in both cfgCannons and cannons, so changes persist
            /// across RefreshCannon until Init builds a new set.
            /// </summary>
            public bool unlocked;
            /// <summary>
            /// maxLevel comes from the "level" column.
            /// </summary>
            public int maxLevel;
            public int curLevel;
            public int series;
            public int series_icon;
            public string name;
            public int quality;
            public int tag;
            public float width;
            public int frag_id;
            public int series_id;
            public int item_id;
            public int now_open;
            public int isLaserFury;
            /// <summary>
            /// When there is more than one style and more than one level, the resource name indexes
            /// this by curLevel - 1, clamped to 0. It then needs an entry for every level up to
            /// maxLevel.
            /// </summary>
            public int[] style;
            public int[] fire;
            public int[] fury;
            public string[] fireAudio;
            public string[] furyAudio;
            /// <summary>
            /// Each ';' segment of the effect and speciality cells becomes one int array here, so
            /// "1,2;3" gives two groups.
            /// </summary>
            public List<int[]> effect;
            public List<int[]> speciality;
            /// <summary>
            /// One array per upgrade step: index n lists the items needed to go from level n to n +
            /// 1. Segments with no valid "id:count" pair are dropped, which moves later segments
            /// down one index.
            /// </summary>
            public List<Item[]> material;
            public int[] method;
        }

        // 炮效果
        /*
        Id	name	icon	detail	desc
        Int	string	string	string	string
        String	string	string	string	string
        id	名字	图标	数值（（L+R）*10000表示正负）	说明
        */
        public class CannonEffect
        {
            /// <summary>
            /// id is parsed; the other four columns are kept as unparsed text.
            /// </summary>
            public int id;
            public string name;
            public string icon;
            public string detail;
            public string desc;
        }

        // 炮获取途径
        /*
        id	icon	desc	action
        Int	string	string	Int
        String	string	string	string
        ID	图标	说明	外部的途径编号
        */
        public class CannonMethod
        {
            public int id;
            public string icon;
            public string desc;
            public int action;
        }

        // 炮专精
        /*
        id	name	icon	desc	unlock
        Int	string	string	string	string
        String	string	string	string	string
        String	string	string	string	string
        id	名字	图标	描述	14个40%*默认0(升级描述)
        */

        public class CannonSpeciality
        {
            /// <summary>
            /// levels stays null when the unlock cell is "0"; the description builders then show
            /// desc alone.
            /// </summary>
            public int id;
            public string name;
            public string icon;
            public string desc;
            public List<CannonSpecialityLevel> levels;
        }
        public class CannonSpecialityLevel
        {
            /// <summary>
            /// level is the cannon level that reaches this step; percent is the number printed
            /// before "%".
            /// </summary>
            public int level;
            public int percent;
        }

        // 卡片系统信息		
        public class ConfigCardSysInfo
        {
            /// <summary>
            /// season_ver holds the first column and is the lookup key.
            /// </summary>
            public int season_ver;
            public int groups_num;
            public int season_reward;
            public int type;
        }

        // 卡片信息		
        public class ConfigCardSys
        {
            public int card_id;
            public int card_star;
            public int card_type;
            public string card_icon;
            public string card_name;
            public string card_description;
        }

        // 锦标赛
        /*
        competition_id	competition_type	competition_starttime	competition_endtime	competition_signuptime	competition_ticket	competition_length	competition_bullet_number	dailygoal_1	reward_1_type	reward_1_number	dailygoal_2	reward_2_type	reward_2_number
        Int	Int	String	String	String	Int	Int	Int	Int	Int	Int	Int	Int	Int
        int	int	string	string	string	int	int	int	int	int	int	int	int	int
        比赛ID	比赛类型（1锦标赛，2竞技场）	开始时间	结束时间	报名截止	比赛门票价格	比赛时长	比赛子弹数量	每日目标1	奖励1类型	奖励1数量	每日目标2	奖励2类型	奖励2数量
        */
        public class ConfigCompetition
        {
            public int competition_id;
            public int competition_type;
            public string competition_starttime;
            public string competition_endtime;
            public string competition_signuptime;
            public int competition_ticket;
            public int competition_length;
            public int competition_bullet_number;
            public int dailygoal_1;
            public int reward_1_type;
            public int reward_1_number;
            public int dailygoal_2;
            public int reward_2_type;
            public int reward_2_number;
        }

        // 竞技场奖励
        /*
        Rank	Reward_Type	Reward_Number
        Int	Int	Int
        String	String	String
        排名	奖励类型	奖励数量
        */
        public class ConfigCompetitionReward
        {
            /// <summary>
            /// rank holds the first column and is the key GetArenaReward takes.
            /// </summary>
            public int rank;
            public int reward_type;
            public int reward_number;
        }

        // 日常任务
        public class DailyQuest
        {
            public int quest_id;
            public string quest_description;
            public int quest_activevalue;
            public int quest_goal;
            public int quest_available;
            public string quest_icon;
            public int active_value; // 该变量用以保存活跃值进度
        }

        // 日常任务幸运抽奖
        public class DailyQuestLucky
        {
            /// <summary>
            /// position_id is the first column and the lookup key.
            /// </summary>
            public int position_id;
            public int item_id;
            public int number;
            public int probability;
            public float icon_scale;
            public string icon;
        }

        // 日常任务奖励
        public class DailyQuestReward
        {
            public int reward_lvl;
            public int active_value;
            public int reward1_type;
            public int reward1_number;
            public string reward1_icon;
            public int reward2_type;
            public int reward2_number;
            public string reward2_icon;
        }

        // 端午任务
        public class DuanWuTask
        {
            public int task_id;
            public string task_description;
            public int task_viplimit;
            public int task_goal;
            public int task_weaponlvl;
            public int reward;
            public int reward_number;
            public string reward_icon;
        }

        // 槽子重摇后对应表现索引 有些蛋的出现表现和概率表里的蛋对应不上
        public class ConfigEggTips
        {
            /// <summary>
            /// index and item are both columns; the dictionary key is the separate first column.
            /// GetEggInnerId maps item back to index.
            /// </summary>
            public int index;
            public int item;
        }

        // 互动表情
        /*
        expression_id	expression_type	increase_othercharm	expression_cost	expression_icon	increase_owncharm	expression_text
        Int	Int	Int	Int	String	Int	String
        String	string	string	string	string	string	string
        id	表情类型（1=普通，2=高级）	使用后增加对方魅力值	消耗（金币或者钻石）	图标	增加自身魅力值	飘字内容
        */
        public class ConfigExperssion
        {
            public int expression_id;
            public int expression_type;
            public int increase_othercharm;
            public int increase_owncharm;
            public int expression_cost;
            public string expression_icon;
            public string expression_text;
        }

        // 鱼
        /*
        'Fish_Sprite ID	Fish_Type( 1:Normal	2:Medal	3:Skill	4:Bomb	5:VIP	)	Score	value	coin_effect	death_effect	float_Score	Fish_Name	priority'
        'Int	Int	Int	float	Int	float	 	Int	Int	Int		int'
        'String	int	int	float	string	float	string	int	int	string	string	int'
        'Fish补图	鱼种类	得分	价值	飞币动画参数(valueA,valueB,costmoney,cointype:uintitem(1.coin,2.diamond,3:laser,4:medal,5:candy,6:redEgg,7:greenEgg,8:buleEgg,9:BossEff,10:secDart,11:thirdDart),quantity:[animType1,animType2,num],fastMode:0/1)	死亡动画参数（valueA,valueB,costmoney,cointype:uintitem(1.coin,2.diamond,3:laser,4:medal,5:candy,6:redEgg,7:greenEgg,8:buleEgg,9:BossEff,10:secDart,11:thirdDart),quantity:[animType1,animType2,num],fastMode:0/1)	浮动分数，最后一个为死亡动画中的参数	鱼名	优先级'
        */
        public class Fish
        {
            /// <summary>
            /// fishResId is the first column and the lookup key. moneyEffect, dieEffect and
            /// scoreMultiples come from comma lists of ints, and each needs at least one number.
            /// </summary>
            public int fishResId;
            public string fishName;
            public int fishType;
            public int score;
            public float fishValue;
            public int[] moneyEffect;
            public int[] dieEffect;
            public int[] scoreMultiples;
            public float priority;
        }

        /*
        'spine ID	normal_Frames	normal_delay	fast_delay	catch_Frames	catch_delay'
        'Int	Int_Lists	float	float	Int_Lists	float'
        'String	Int_list	float	float	Int_list	float'
        'Spine补图id	default动作帧序列	运动延时	运动休息延时(快速)	Catch动作帧	捕获延时'
        */
        public class FishFrame
        {
            /// <summary>
            /// normalFrames and catchFrames come from comma lists such as "0,1,2,3"; an empty cell
            /// throws while loading.
            /// </summary>
            public int fishResId;
            public int[] normalFrames;
            public float normalDelay;
            public float fastDelay;
            public int[] catchFrames;
            public float catchDelay;
        }

        // 武器锻造表
        /*
        current_weapon	weapon_unlock	weapon_lvl	diamond	purplecrystal	bluecrystal	yellowcrystal	redcrystal	eldstone	score_multiple
        Int	Int	Int	Int	Int	Int	Int	Int	Int	Int
        int	int	int	int	int	int	int	int	int	int
        当前武器	解锁武器	等级限制	需要钻石	碎片（紫）	碎片	碎片（黄）	碎片（红）	艾尔达之石	分数倍率
        */
        public class Forge
        {
            /// <summary>
            /// current_weapon is the first column of ct_weapon_upgrade and the key GetForge uses.
            /// crystalEnough compares the four crystal fields against bag counts.
            /// </summary>
            public int current_weapon;
            public int weapon_unlock;
            public int weapon_lvl;
            public int diamond;
            public int purplecrystal;
            public int bluecrystal;
            public int yellowcrystal;
            public int redcrystal;
            public int rawcrystal;
            public int eldstone;
            public int score_multiple;
        }

        // 引导
        public class ConfigGuideInfo
        {
            public int guideId;
            public int isShowBG;
            public string guideText;
            public int dialogDir;
            public float delayTime;
            public int showFinger;
            public string startEvent;
            public int showType;
            public int maskType;
            public int clickType;
            public string clickEvent;
            public int nextId;
            public int isShowText;
        }

        // 物品
        public class Item
        {
            /// <summary>
            /// Ids 101 and 102 are never read from this table; GetItem builds a new object for them
            /// on each call.
            /// </summary>
            public int itemId;
            public int skillId;
            public int value;
            public int maxNumber;
            public int price;
            public string icon;
            public string bigIcon;
            public string itemName;
            public string itemDesc;
            /// <summary>
            /// itemDesc2 and actions2 overwrite itemDesc and actions for every item when
            /// ReplaceItemDescAction runs, and the first pair is not kept.
            /// </summary>
            public string itemDesc2;
            /// <summary>
            /// An empty actions or actions2 cell gives an empty array rather than one empty string.
            /// </summary>
            public string[] actions;
            public string[] actions2;
            public int trade_limit;
            public int serve_id;
            public int light_effect;
            public int light_effect2;
        }

        // 幸运转盘（单倍）
        public class Lottery
        {
            // lottery_id	threshold_value	prize1	prize2	prize3	prize4	prize5	prize6	prize1_icon	prize2_icon	prize3_icon	prize4_icon	prize5_icon	prize6_icon	prize1_number	prize2_number	prize3_number	prize4_number	prize5_number	prize6_number
            // Int	Int	Int	Int	Int	Int	Int	Int	String	String	String	String	String	String	Int	Int	Int	Int	Int	
            // Int	Int	Int	Int	Int	Int	Int	Int	String	String	String	String	String	String	Int	Int	Int	Int	Int	
            // int	int	int	int	int	int	int	int	string	string	string	string	string	string	int	int	int	int	int	int
            // 幸运转盘类型ID	阈值	奖励1	奖励2	奖励3	奖励4	奖励5	奖励6	标题1	标题2	标题3	标题4	标题5	标题6	数量1	数量2	数量3	数量4	数量5	数量6

            public int lotteryId;
            /// <summary>
            /// The loader fills lotteryId from the first column and threshold from the
            /// threshold_value column.
            /// </summary>
            public int threshold;
            public int lottery_id;
            public int threshold_value;
            public int prize1;
            public int prize2;
            public int prize3;
            public int prize4;
            public int prize5;
            public int prize6;
            public string prize1_icon;
            public string prize2_icon;
            public string prize3_icon;
            public string prize4_icon;
            public string prize5_icon;
            public string prize6_icon;
            public int prize1_number;
            public int prize2_number;
            public int prize3_number;
            public int prize4_number;
            public int prize5_number;
            public int prize6_number;
        }

        // 幸运转盘(各配置值直接乘5）
        public class LotteryUnion
        {
            //lottery_id	threshold_value	prize1	prize2	prize3	prize4	prize5	prize6	prize1_icon	prize2_icon	prize3_icon	prize4_icon	prize5_icon	prize6_icon	prize1_number	prize2_number	prize3_number	prize4_number	prize5_number	prize6_number
            //Int	Int	Int	Int	Int	Int	Int	Int	String	String	String	String	String	String	Int	Int	Int	Int	Int	Int
            //Int	Int	Int	Int	Int	Int	Int	Int	String	String	String	String	String	String	Int	Int	Int	Int	Int	Int
            //int	int	int	int	int	int	int	int	string	string	string	string	string	string	int	int	int	int	int	int
            // 幸运转盘类型ID	阈值	奖励1	奖励2	奖励3	奖励4	奖励5	奖励6	标题1	标题2	标题3	标题4	标题5	标题6	数量1	数量2	数量3	数量4	数量5	数量6
            public int lotteryId;
            /// <summary>
            /// Filled the same way as Lottery. The loader stores the column values as read and
            /// multiplies nothing.
            /// </summary>
            public int threshold;
            public int lottery_id;
            public int threshold_value;
            public int prize1;
            public int prize2;
            public int prize3;
            public int prize4;
            public int prize5;
            public int prize6;
            public string prize1_icon;
            public string prize2_icon;
            public string prize3_icon;
            public string prize4_icon;
            public string prize5_icon;
            public string prize6_icon;
            public int prize1_number;
            public int prize2_number;
            public int prize3_number;
            public int prize4_number;
            public int prize5_number;
            public int prize6_number;
        }

        // 专精赛委托系统
        public class ConfigMatchTask
        {
            public int quest_id;
            public int quest_lvl;
            public int quest_scene;
            public int quest_time;
            public int target1;
            public int number1;
            public string target1_icon;
            public int target2;
            public int number2;
            public string target2_icon;
            public int target3;
            public int number3;
            public string target3_icon;
            public int reward;
        }

        // 圣诞蛋回收箱
        public class MerryChristmas
        {
            public int position_id;
            public int item_id_1;
            public int number_1;
            public int egg_lv_1;
            public string icon_1;
            public int gold;
            public float icon_scale;
        }

        // 圣诞蛋回收箱排行榜
        public class MerryChristmasRanking
        {
            public int rank;
            public int reward_type_1;
            public string reward_icon_1;
            public int reward_number_1;
        }

        // 圣诞蛋回收箱任务表
        public class MerryChristmasTask
        {
            public int task_id;
            public string task_description;
            public int task_viplimit;
            public int task_goal;
            public int task_weaponlvl;
            public int reward;
            public int reward_number;
            public string reward_icon;
        }

        // 圣诞蛋TIPS
        public class MerryChristmasTips
        {
            public int position_id;
            public string title;
            public string description;
        }

        // 小游戏1
        public class ConfigMiniGame1
        {
            public int game_lvl;
            public int min_gold;
            public int unlock_weapon;
        }

        // 小游戏2
        public class ConfigMiniGame2
        {
            public int game_lvl;
            public int min_gold;
            public int unlock_weapon;
        }

        // 口袋商店
        public class MoneyTree
        {
            public int position_id;
            public int item_id;
            public int number;
            public int work_integral;
        }

        // 大富翁
        public class ConfigMonopoly
        {
            public int missionId;
            public string map;
            public string bg;
            public string level_image;
            public string level_title;
            public string transfer_left_image;
            public string transfer_right_image;
            public string gift_image;
            public string level_item_title_image;
        }

        // 新手任务
        /*
        quest_id	target	number	reward	reward_number	reward_icon
        Int	String	Int	Int	String	string
        String	string	string	string	string	string
        ID	目标值	数量	奖励	数量	图标
        */
        public class NewbieTaskConfig
        {
            public int quest_id;
            public string target;
            public int number;
            public int reward;
            public int reward_number;
            public string reward_icon;
        }

        // 赠送金币表
        /*
        day_id	gift_id	number	item_id	item_describe	icon
        Int	Int	Int	Int	String	string
        String	int	int	int	string	string
        day	第几份	大小	物品类型	奖品说明	图标
        */
        public class NewShare
        {
            public int day_id;
            public int gift_id;
            public int number;
            public int item_id;
            public string icon;
            public string item_describe;
        }

        // 炮的表
        /*
        crg_id	weapon_icon	weapon_key	weapon2_key	item_id	time_limit	name	obtain	fire_audio	fury_audio	fire_bullet	fury_bullet	fire_bullet_node	fury_bullet_node
        Int	String	String	String	Int	Int	String	String	String	String	String	String	String	String
        String	string	string	string	int	int	string	string	string	string	string	string	string	string
        反射编号	最小斜率	最大斜率	获得道具	限时	名字	descr	发射子弹音频名称	大炮大招音频名	默认发射动效prefab名称	大招动效名称	发射动效挂点名称	大招动效挂点名称
        */
        public class Paotai
        {
            public int crg_id;
            public string weapon_icon;
            public string weapon_key;
            public string weapon2_key;
            public int item_id;
            public int time_limit;
            public string name;
            public string obtain;
            public string fire_audio;
            public string fury_audio;
            public string fire_bullet;
            public string fury_bullet;
            public string fire_bullet_node;
            public string fury_bullet_node;
        }

        // 消费累计返利
        /*
        Accumulative_amount	Reward_Type	Reward_Number	Reward_Icon	Tips
        Int	String	Int	String	String
        Int	String	Int	String	String
        累计实付金额	奖励类型	奖励数量	奖励图标	奖励届数描述
        */
        public class RebateTask
        {
            public int id;
            public int accumulative_amount;
            /// <summary>
            /// Reward types are kept as strings here, while most other reward type fields are ints.
            /// </summary>
            public string reward1_type;
            public string reward2_type;
            public string reward3_type;
            public int reward1_number;
            public int reward2_number;
            public int reward3_number;
            public string reward1_icon;
            public string reward2_icon;
            public string reward3_icon;
            public string tips1;
            public string tips2;
            public string tips3;
        }

        /*
        播放录像内某个时间段的结构
        */
        public struct RecordRound
        {
            /// <summary>
            /// Set only through the constructor. Values come from one "begin_end_speed" cell of
            /// ct_recording, or from RuntimeSaveRecordingData.
            /// </summary>
            public float BeginTime { get; private set; }
            public float EndTime { get; private set; }
            public double Speed { get; private set; }

            /// <summary>
            /// ": this()" zero-fills the struct first. Before C# 11, a struct constructor cannot
            /// use auto-property setters until every field is assigned.
            /// </summary>
            public RecordRound(float begin, float end, double speed) : this()
            {
                BeginTime = begin;
                EndTime = end;
                Speed = speed;
            }

            /// <summary>
            /// Example: begin 1.5 and end 4.0 give 2.5. The result is negative when end comes
            /// before begin.
            /// </summary>
            public float RoundLength
            {
                get { return EndTime - BeginTime; }
            }

            /// <summary>
            /// Uses the same underscore layout ParseRecordRound reads; for example, begin 1.5, end
            /// 4 and speed 2 give "1.5_4_2".
            /// </summary>
            public override string ToString()
            {
                return string.Format(
                    "{0}_{1}_{2}",
                    BeginTime,
                    EndTime,
                    Speed);
            }
        }

        // 录像
        /*
        fish_id	default	time3	time4	time5	time6	time7	time8	time9	time10
        Int	String	String	String	String	String	String	String	String	String
        String	string	string	string	string	string	string	string	string	string
        鱼种类	默认时间	3阶	4阶	5阶	6阶	7阶	8阶	9阶	10阶
        */
        public class Recording
        {
            /// <summary>
            /// fish_id is the first column and the key. defaultTime is required. time3 to time10
            /// hold the rounds for stages 3 to 10 and may be empty, in which case GetRecordRounds
            /// falls back to defaultTime.
            /// </summary>
            public int fish_id;
            public RecordRound defaultTime;
            public List<RecordRound> time3;
            public List<RecordRound> time4;
            public List<RecordRound> time5;
            public List<RecordRound> time6;
            public List<RecordRound> time7;
            public List<RecordRound> time8;
            public List<RecordRound> time9;
            public List<RecordRound> time10;
        }

        // 场景
        public class ConfigScene
        {
            /// <summary>
            /// FishFarm_Name holds the first column and is the key GetScene takes.
            /// </summary>
            public int Min_Bet;
            public int Max_LVL;
            public int Min_Gold;
            public string FishFarm_Name;
            public string Unlock_Description;
            public string BGM;
        }

        // 炮台系列
        /*
        id	series	series_icon
        Int	String	String
        String	string	string
        id	名称	大炮系列
        */
        public class ConfigSeries
        {
            public int seriesId;
            public string series;
            public string seriesIcon;
        }

        // 商店
        public class ConfigShop
        {
            /// <summary>
            /// GetInnerId scans the entries with shop_type 4 and compares coupon against number.
            /// </summary>
            public int goods_id;
            public int shop_type;
            public string goods_icon;
            public int price;
            public int goods_type;
            public int number;
        }

        // 技能
        public class Skill
        {
            /// <summary>
            /// weaponId is read from the used_weapon column.
            /// </summary>
            public int skillId;
            public int duration;
            public int cooldown;
            public int cost;
            public int weaponId;
        }

        // 商品列表
        public class ProductConf
        {
            /// <summary>
            /// id is the first column of ct_store, kept as text. The loader always sets prodType
            /// from its column, so the default of 1 only applies to objects built elsewhere.
            /// </summary>
            public string id = "";
            public string displayName = "";
            public int prodType = 1;// 1钻石 2道具
            public int price;
        }

        // 玩家抽奖（单倍）
        public class ConfigTurnTable
        {
            public int position_id;
            /// <summary>
            /// item_id stays a string here, while most item id fields are ints.
            /// </summary>
            public string item_id;
            public int number;
            public int probability;
            public int cycle_upper_limit;
            public string icon;
        }

        // 经验
        public class UserLvel
        {
            public int level;
            public int exp;
            public int total_exp;
            public int upgrade_reward;
        }

        // 玩家名
        public class UserName
        {
            public int id;
            public string random1;
            public string random2;
            public string random3;
        }

        // 武器
        public class Weapon
        {
            /// <summary>
            /// weaponName is a language key; GetWeaponName passes it through Str.
            /// </summary>
            public int weaponId;
            public int weaponCost;
            public int multiple;
            public float cooldown;
            public int bulletSpeed;
            public string weaponName;
            public int addition;
        }

        // 武器锻造瞄准表
        public class WeaponForge
        {
            public int weaponId;
            public int multiple;
            public int rate;
            public int diamond;
            public int purple;
            public int blue;
            public int yellow;
            public int red;
            public int raw;
            public int scoreMultiple;
        }

        // 武器解锁字段
        public class WeaponUnlock
        {
            /// <summary>
            /// nextWeaponId is read from the weapon_unlock column.
            /// </summary>
            public int weaponId;
            public int nextWeaponId;
            public int unlockCost;
            public int unlockAward;
        }

        public class ConfigWing
        {
            public int wingId;
            public string wingIcon;
            public string name;
            public string namePicture;
            public string skillDescribe;
            public int skillSwitch;
            public int permanent;
            public string wingPicture;
            public string wingSpine;
            public string obtain;
            public float ui_scale;
            /// <summary>
            /// effects comes from the effect_id column, split on ','.
            /// </summary>
            public int[] effects;
            public string series;
            public string series_icon;
            public float width;
            /// <summary>
            /// Filled from the speciality_id column, split like Cannon.speciality: ';' between
            /// groups, ',' within a group.
            /// </summary>
            public List<int[]> speciality;
        }
    }
}
