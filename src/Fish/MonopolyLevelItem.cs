using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A level of the dice board's level list: its picture and title from ct_monopoly, marked
    /// once passed.
    /// </summary>
    public class MonopolyLevelItem : MonoBehaviour
    {
        public int level;
        public Image icon;
        public Image title;
        public GameObject passed;

        public void Init()
        {
            Config.ConfigMonopoly cfg = Config.GetConfigMonopoly(level);
            if (cfg != null)
            {
                icon.sprite = Asset.LoadSprite("atlas_monopoly", cfg.level_image);
                title.sprite = Asset.LoadSprite("atlas_monopoly", cfg.level_item_title_image);
            }
            passed.SetActive(level < MonopolyData.missionId);
        }
    }
}
