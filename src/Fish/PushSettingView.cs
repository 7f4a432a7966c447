/*
 * Builds one settings row per push notice from a template, skipping types in the range 10012 to
 * 10018. It records each row's starting state, and when the view closes it asks the server for
 * notice info again only if some toggle differs from its recorded state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class PushSettingView: MonoBehaviour
    {
        public GameObject ElementTemplate;
        public readonly List<PushSettingElement> Settings = new List<PushSettingElement>();
        /// <summary>
        /// RecordStates is index-aligned with Settings, with both appended in the same loop
        /// iteration.
        /// </summary>
        private readonly List<bool> RecordStates = new List<bool>();
        public Button CloseBtn;
        
        void Start()
        {
            CloseBtn.onClick.AddListener(OnClickCloseBtn);
            Transform parent = ElementTemplate.transform.parent;
            foreach (var notice in ActivityPushGiftModel.inst.Notices)
            {
                int type = (int) notice.NoticeType;
                if (type >= 10012 && type <= 10018)
                    continue;
                // Clones go under the template's own parent, and activating them makes Awake run
                // before InitElement.
                var instance = GameObject.Instantiate(ElementTemplate, parent);
                instance.SetActive(true);
                PushSettingElement element = instance.GetComponent<PushSettingElement>();
                element.InitElement(notice.NoticeType, notice.UI);
                Settings.Add(element);
                // record init state
                bool state = ActivityPushGiftModel.GetPlayerPrefsToggleState(notice.NoticeType);
                RecordStates.Add(state);
            }
        }

        void OnClickCloseBtn()
        {
            bool isChange = false;
            for (int i = 0; i < Settings.Count; ++i)
            {
                // The first mismatch is enough to trigger a refresh, so the loop stops there.
                if (Settings[i].ToggleState != RecordStates[i])
                {
                    isChange = true;
                    break;
                }
            }

            if (isChange)
            {
                Debug.Log("重新请求通知信息。");
                NetSender.GetPushNoticeInfo();
            }
            // The view destroys itself whether or not anything changed.
            Destroy(gameObject);
        }
    }
}
