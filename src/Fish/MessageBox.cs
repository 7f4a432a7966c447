/*
 * Inst loads a new message_box popup on every read, so a caller should keep the returned box and
 * call Show on it. Show stores the OK and cancel callbacks, either of which may be null. Each
 * button closes the window first, then runs its callback if there is one.
 */
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A modal message with OK and cancel; each Inst opens a new box.
    /// </summary>
    public class MessageBox : WindowBase
    {
        public static MessageBox Inst
        {
            get { return UIPopup.Load<MessageBox>("ui_common", "message_box"); }
        }

        public Text content;
        private MessageCallback ok;
        private MessageCallback cancel;

        public void Show(string text)
        {
            Show(null, null, text);
        }

        public void Show(MessageCallback ok, string text)
        {
            Show(ok, null, text);
        }

        public void Show(MessageCallback ok, MessageCallback cancel, string text)
        {
            this.ok = ok;
            this.cancel = cancel;
            content.text = text;
        }

        public void OnBtnOk()
        {
            // Because the window closes first, a callback that shows another message gets a
            // separate box.
            CloseWindow();
            if (ok != null)
            {
                ok();
            }
        }

        public void OnBtnCancel()
        {
            CloseWindow();
            if (cancel != null)
            {
                cancel();
            }
        }
    }
}
