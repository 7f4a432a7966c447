using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A short message that shows for a while and goes; each Inst opens a new one.
    /// </summary>
    public class MessageTip : WindowBase
    {
        public static MessageTip Inst
        {
            get { return UIPopup.Load<MessageTip>("ui_common", "message_tip", false); }
        }

        public Text content;

        public void Show(string text, float seconds = 2f)
        {
            content.text = text;
            Destroy(gameObject, seconds);
        }
    }
}
