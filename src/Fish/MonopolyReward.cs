using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// How a board reward shows: its icon and "x" count.
    /// </summary>
    public static class MonopolyReward
    {
        public static void GetRewardIcon(MonoPolyRewardItem itm, Image icon, Text text)
        {
            Config.Item cfg = Config.GetItem(itm.itemId);
            icon.sprite = Asset.LoadSprite("atlas_icon", cfg == null ? "icon_gold" : cfg.icon);
            text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
        }
    }
}
