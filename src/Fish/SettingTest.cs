/*
 * Test panel for the replay-share path and its recording data. TestBtn fills ShareMgr with a fixed
 * boss and round, feeds a fake successful boss share message through OnMsgGetShareInfo, and calls
 * ReplayKitMgr.InvokeTest, unless CanRecordVideo reports that recording is not possible. CfgBtn
 * opens a config window whose Save and Read buttons write or load the round data for rounds 3
 * through Round_Max_Count of the boss typed into BossID, one input field per round.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace Fish
{
    public class SettingTest : MonoBehaviour
    {
        /// <summary>
        /// The highest round with an input field. Rounds begin at 3.
        /// </summary>
        private const int Round_Max_Count = 10;

        private GameObject _configWindow;

        private InputField _bossIDInputField;

        void Start()
        {
            _configWindow = transform.Find("ConfigWindow").gameObject;

            transform.Find("TestBtn").GetComponent<Button>().onClick.AddListener(OnClickTestBtn);
            transform.Find("CfgBtn").GetComponent<Button>().onClick.AddListener(OnClickCfgBtn);

            _configWindow.transform.Find("Close").GetComponent<Button>().onClick.AddListener(OnClickCloseBtn);
            _configWindow.transform.Find("Save").GetComponent<Button>().onClick.AddListener(OnClickSaveBtn);
            _configWindow.transform.Find("Read").GetComponent<Button>().onClick.AddListener(OnClickReadBtn);

            _bossIDInputField = _configWindow.transform.Find("BossID").GetComponent<InputField>();

            // Three placeholders make the list index equal to the round number, so the field for
            // round 3 sits at index 3.
            _roundInputFieldList.Add(null);         // 0号占位
            _roundInputFieldList.Add(null);         // 1号占位
            _roundInputFieldList.Add(null);         // 2号占位

            for (int index = 3; index <= Round_Max_Count; index++)
            {
                // Looks up paths "Round3/InputField" through "Round10/InputField". A missing child
                // makes Find return null, and the GetComponent call then throws.
                InputField roundInputField = _configWindow.transform.Find(string.Format("Round{0}/InputField", index)).GetComponent<InputField>();
                _roundInputFieldList.Add(roundInputField);
            }
        }

        /// <summary>
        /// The initializer runs when the component is constructed, before Start fills the list.
        /// </summary>
        private List<InputField> _roundInputFieldList = new List<InputField>();

        private void OnClickTestBtn()
        {
            if (!ReplayKitMgr.Instance.CanRecordVideo())
            {
                MessageBox.Inst.Show("当前录屏正在进行，不要重复测试");
                return;
            }
            // This value is larger than the int range, which the long gainChip can hold.
            ShareMgr.inst.gainChip = 9999999999;
            ShareMgr.inst.bossId = 12345;
            // OnMsgGetShareInfo looks up recorded rounds from these ShareMgr fields. The message's
            // bossId above 0 sends it down the boss branch.
            ShareMgr.inst.round = 3;
            Debug.Log("开始模拟录屏");
            MsgGetShareInfo msgGetShareInfo = new MsgGetShareInfo();
            msgGetShareInfo.code = 0;
            msgGetShareInfo.bossId = 12345;
            msgGetShareInfo.shareType = 1;
            msgGetShareInfo.title = "test title";
            msgGetShareInfo.contents = "test contents";
            msgGetShareInfo.url = "test url";
            ShareMgr.inst.OnMsgGetShareInfo(msgGetShareInfo);
            ReplayKitMgr.Instance.InvokeTest();
        }

        private void OnClickCfgBtn()
        {
            _configWindow.SetActive(true);
        }

        private void OnClickCloseBtn()
        {
            _configWindow.SetActive(false);
        }

        private void OnClickSaveBtn()
        {
            int bossID = GetBossID();
            // An unknown boss logs an error and saves nothing.
            if (!Config.HasRecordingFishBoss(bossID))
            {
                Debug.LogError(string.Format("在配置表里没有发现BOSS ID ：{0}", bossID));
                return;
            }

            for (int index = 3; index <= Round_Max_Count; index++)
            {
                string roundText = _roundInputFieldList[index].text;
                // Passes each field's raw text for that round; an empty field is passed as an
                // empty string.
                Config.RuntimeSaveRecordingData(bossID, index, roundText);
            }
        }

        private void OnClickReadBtn()
        {
            int bossID = GetBossID();
            if (!Config.HasRecordingFishBoss(bossID))
            {
                Debug.LogError(string.Format("在配置表里没有发现BOSS ID ：{0}", bossID));
                return;
            }

            for (int index = 3; index <= Round_Max_Count; index++)
            {
                List<Config.RecordRound> rounds = Config.GetRecordRounds(bossID, index);
                // Each field shows the stored rounds joined by GetRoundsStringValue.
                _roundInputFieldList[index].text = GetRoundsStringValue(rounds);
            }
        }

        private string GetRoundsStringValue(List<Config.RecordRound> rounds)
        {
            if (rounds == null || rounds.Count == 0)
            {
                return string.Empty;
            }
            string roundsStringValue = string.Empty;
            for (int index = 0; index < rounds.Count; index++)
            {
                // Three rounds a, b and c give "a|b|c" with no trailing separator. A null or empty
                // list gives an empty string.
                roundsStringValue += rounds[index].ToString();
                if (index != rounds.Count - 1)
                {
                    roundsStringValue += "|";
                }
            }
            return roundsStringValue;
        }

        private int GetBossID()
        {
            // Empty text throws, and non-numeric text makes int.Parse throw. Either way, Save or
            // Read stops before touching any data.
            if (string.IsNullOrEmpty(_bossIDInputField.text))
            {
                throw new Exception("BOSS ID 为空！");
            }
            return int.Parse(_bossIDInputField.text);
        }
    }
}
