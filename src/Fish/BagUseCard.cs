using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Uses a phone card of the bag: the credit goes to the phone number typed in.
    /// </summary>
    public class BagUseCard : WindowBase
    {
        public InputField phone;

        private int itemId;

        public void SetData(int itemId)
        {
            this.itemId = itemId;
        }

        public void OnBtnOK()
        {
            NetSender.SendFishMsg("item", "use_card", "itemId", itemId + 10000, "phone", phone.text);
            CloseWindow();
        }

        public void OnBtnCancel()
        {
            CloseWindow();
        }
    }
}
