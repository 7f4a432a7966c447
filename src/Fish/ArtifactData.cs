/*
 * Holds artifact data in static fields on a MonoBehaviour type. These are the config lists keyed
 * by int, the artifact items, the descriptions and two reward bonus values. Any caller can read
 * them without an instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json.Linq;
using Random = UnityEngine.Random;
namespace  Fish
{
    public class ArtifactData: MonoBehaviour
    {

        public static Dictionary<int, List<string>> config = new Dictionary<int, List<string>>();
        public static List<MsgGetArtifactInfo.Item> items = new List<MsgGetArtifactInfo.Item>();
        public static Dictionary<int, string> desc = new Dictionary<int, string>(); //神器信息
        public static int reward_addition = 0;//开通神器免费奖励加成
        public static int buy_addition = 0;//充值开通神器后一次月卡的奖励加成
    }

}
