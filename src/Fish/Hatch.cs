using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The egg hatching activity: the egg kinds (item ids, by star), the hatch slots, the merge
    /// in progress and the tasks, as the hatch replies last gave them. An egg's id is its star
    /// times 1000 plus its kind (ct_egg_tips).
    /// </summary>
    public class Hatch
    {
        public static Hatch Instance = new Hatch();

        public enum TabType
        {
            Hatch,
            Synthesize,
        }

        /// <summary>
        /// A slot unlock's price in conch.
        /// </summary>
        public class UnclockConfig
        {
            public int conch_count;
        }

        /// <summary>
        /// What merging two eggs of a star costs in diamonds.
        /// </summary>
        public class MatureInfo
        {
            public int star;
            public int synthesize_cost;
        }

        public class TaskConfig
        {
            public string desc;
            public int reward_id;
            public int reward_count;
        }

        /// <summary>
        /// The two eggs chosen for a merge (kind ids) and the star of the last one chosen.
        /// </summary>
        public class SynthesizeData
        {
            public List<int> itemList = new List<int>();
            public int star;

            public void AddItem(int kindId, int star)
            {
                itemList.Add(kindId);
                this.star = star;
            }

            public void DelItem(int kindId)
            {
                itemList.Remove(kindId);
            }

            public void ClearData()
            {
                itemList.Clear();
                star = 0;
            }
        }

        public TabType tabType;
        public List<int> eggLists = new List<int>();
        public List<HatchPit> hatchPits = new List<HatchPit>();
        /// <summary>
        /// When each slot's egg is ripe, in server seconds; 0 for a slot without an egg.
        /// </summary>
        public List<long> matureEndTime = new List<long>();
        public List<UnclockConfig> unclockHatchPosConfigs = new List<UnclockConfig>();
        public List<MatureInfo> matureInfos = new List<MatureInfo>();
        public Dictionary<string, TaskConfig> hatchTaskInfoDict = new Dictionary<string, TaskConfig>();
        public List<HatchTaskInfo> taskInfos = new List<HatchTaskInfo>();
        public SynthesizeData synthesizeData = new SynthesizeData();

        /// <summary>
        /// A slot was chosen and the next egg clicked goes into it.
        /// </summary>
        public bool isWaitPutEgg;
        public int curPitPosition;
        /// <summary>
        /// The next total info opens the hatch window.
        /// </summary>
        public bool isShowWindow;
        /// <summary>
        /// The egg being dragged, if any.
        /// </summary>
        public HatchEggItem eggItemView;

        public bool isHaveEgg()
        {
            return matureEndTime.Exists(t => t != 0);
        }

        public MatureInfo GetMatureInfo(int star)
        {
            return matureInfos.Find(m => m.star == star);
        }

        /// <summary>
        /// Puts an egg's glow under the node, after its star.
        /// </summary>
        public void AddEggEffect(Transform node, int eggId)
        {
            Asset.LoadPrefab(node, "ui_hatch", "egg_effect_" + eggId / 1000, true);
        }

        /// <summary>
        /// Ends placing and dragging eggs.
        /// </summary>
        public void InitEggItem()
        {
            isWaitPutEgg = false;
            curPitPosition = 0;
            eggItemView = null;
        }

        public void SetStaticInfo(MsgHatchStaticInfo msg)
        {
            eggLists = msg.eggs;
            unclockHatchPosConfigs = msg.unlocks;
            matureInfos = msg.matures;
            hatchTaskInfoDict = msg.tasks;
        }

        public void SetTotalInfo(MsgHatchTotalInfo msg)
        {
            hatchPits = msg.pits;
            matureEndTime = msg.pits.ConvertAll(p => p.matureEndTime);
            taskInfos = msg.tasks;
            isShowWindow = isShowWindow || msg.showWindow;
        }
    }
}
