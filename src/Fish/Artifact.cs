using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The artifact window: the alchemy furnace, the treasure bowl and the heaven seal, each an
    /// item whose icon is icon_sq_ and its name. It opens on initArtifact.
    /// </summary>
    public class Artifact : MonoBehaviour
    {
        /// <summary>
        /// The artifact to open on, set before the window loads.
        /// </summary>
        public static string initArtifact;

        private static readonly string[] artifacts = { "lianjinlu", "jubaopen", "fantianyin" };

        public ArtifactModels models;
        public ArtifactItem[] items;
        public Text title;
        public GameObject currPrivilege;
        public TextMeshProUGUI currDesc;
        public GameObject nextPrivilege;
        public Image nextTitle;
        public TextMeshProUGUI nextDesc;
        public Image infoTitle;
        public Image iconFrame;
        public Image icon;
        public TextMeshProUGUI count;
        public Button btnUse;
        public Animator useAnimator;
        public GameObject useEffect;
        public Text useText;
        public GameObject desc;
        public Text descText;

        private int itemId;
        private int index;

        void Start()
        {
            SelectItem(Math.Max(0, Array.IndexOf(artifacts, initArtifact)));
        }

        void OnEnable()
        {
            EventCenter.Listen("item_info_chg", OnEventItemChange);
        }

        void OnDisable()
        {
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
        }

        /// <summary>
        /// The counts held changed (an artifact used): the shown one is shown anew.
        /// </summary>
        void OnEventItemChange(params object[] arr)
        {
            SelectItem(index);
        }

        /// <summary>
        /// Shows an artifact: its name, icon and count held, the privilege it gives while held
        /// (shown when one is held) and the one it gives once used.
        /// </summary>
        public void SelectItem(int index)
        {
            this.index = index;
            itemId = Config.GetItemIdByIcon("icon_sq_" + artifacts[index]);
            Config.Item item = Config.GetItem(itemId);
            int held = HandlerPlayerProperty.inst.GetItemCount(itemId);
            title.text = Config.Str(item.itemName);
            icon.sprite = Asset.LoadSprite("atlas_icon", item.bigIcon);
            count.text = held.ToString();
            currPrivilege.SetActive(held > 0);
            currDesc.text = Config.Str(item.itemDesc);
            nextDesc.text = Config.Str(item.itemDesc2);
            btnUse.interactable = held > 0;
            useText.text = Config.Str("string_shiyong");
            desc.SetActive(false);
        }

        public void OnBtnUse()
        {
            if (HandlerPlayerProperty.inst.GetItemCount(itemId) <= 0)
            {
                return;
            }
            NetSender.SendFishMsg("item", "use", "itemId", itemId + 10000);
            useAnimator.Play("use");
            useEffect.SetActive(true);
        }

        public void OnBtnDesc()
        {
            descText.text = Config.Str(Config.GetItem(itemId).itemDesc);
            desc.SetActive(true);
        }

        public void OnBtnDescClose()
        {
            desc.SetActive(false);
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }
    }
}
