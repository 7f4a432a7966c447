/*
 * Suggestion form. The input is capped at 50 characters with a live counter. Submit sends
 * five_star_praise type 2 with the indices of the checked toggles and the text, sets
 * Rating.showMessageBox, and closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Fish;
using LitJson;

public class RatingSuggest : WindowBase
{
    public Toggle[] toggles;
    public TMP_InputField suggest;
    public TextMeshProUGUI count;

    void Start()
    {
        suggest.onValueChanged.AddListener(OnInput);
    }

    void OnInput(string content)
    {
        if(content.Length > 50)
        {
            suggest.text = content.Substring(0, 50);
        }
        // Reads the text after truncation, so pasting 60 characters shows "50/50".
        count.text = string.Format("{0}/50", suggest.text.Length);
    }

    public void OnBtnSubmit()
    {
        List<int> tags = new List<int>();
        for (int i = 0, ii = toggles.Length; i < ii; ++i)
        {
            if (toggles[i].isOn)
            {
                // Tags are toggle positions in the array, in ascending order.
                tags.Add(i);
            }
        }
        Rating.showMessageBox = true;
        NetSender.JObjectWrapper sender = NetSender.WrapFishMsg("game", "five_star_praise");
        sender.SetParam("type", 2);
        sender.SetParam("index", tags.ToArray());
        sender.SetParam("suggestion", suggest.text);
        NetCenter.Send(sender.jobj);

        CloseWindow();
    }
}
