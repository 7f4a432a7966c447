/*
 * Fills the merge result popup: the title, animation and star row follow the success flag, then
 * the egg icon and effect are set for the resulting egg id. On success the stars appear one after
 * another, each with a sound and a short particle burst; on failure they show at once. The close
 * button destroys the popup.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Fish
{
    public class HatchSynthesizeResult : MonoBehaviour
    {
        public Animator ani;
        public GameObject[] starList;
        public GameObject[] particleList;
        public Image egg;
        public Image title;

        public void SetData(bool isSuccess, int eggId)
        {
            // The star count is the id's thousands: 3005 / 1000 gives 3.
            int star = eggId / 1000;
            if (isSuccess)
            {
                title.sprite = Asset.LoadSprite("atlas_hatch", "hatch_success");
                title.SetNativeSize();
                ani.Play("hatch_synthes_chenggong");
                for (int i = 0; i < starList.Length; i++)
                {
                    starList[i].SetActive(false);
                    if (i < star)
                    {
                        
                        // Star i appears after 0.25 s × i, so the third star appears at 0.5 s. Its
                        // particle shows from 0.2 s × i for 2 s, so particleList needs an entry
                        // for each star shown.
                        starList[i].RunAction(GAction.Sequence(GAction.DelayTime(0.25f * i), GAction.CallFunc(() =>
                        {
                        Audio.PlayEffect("activity_hatch_star_level");
                    }), GAction.Show()));
                        particleList[i].RunAction(GAction.Sequence(GAction.DelayTime(0.2f * i), GAction.Show(), GAction.DelayTime(2), GAction.Hide()));
                    }
                }
            }
            else
            {
                ani.Play("hatch_synthes_shibai");
                //蛋的星数显示红星
                for (int i = 0; i < starList.Length; i++)
                {
                    if(i < star)
                    {
                        starList[i].SetActive(true);
                    }
                    else
                    {
                        starList[i].SetActive(false);
                    }
                }

            }
            egg.sprite = Asset.LoadSprite("atlas_icon", GetEggIcon(eggId));
            Hatch.Instance.AddEggEffect(egg.transform, eggId);

        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }

        string GetEggIcon(int eggId)
        {
            return Config.GetItem(Config.GetConfigEggId(eggId)).bigIcon;
        }
    }
}
