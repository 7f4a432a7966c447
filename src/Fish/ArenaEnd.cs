/*
 * Arena end-of-match window that shows the score breakdown and rank from the match result and
 * picks a reward tier to display. Closing it releases the game and loads the lobby scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ArenaEnd : WindowBase
    {
        public Animator ani;
        public Text score;
        public Text maxScore;
        public Text vipAdd;
        public Text weaponAdd;
        public Text artAdd;
        public Text rank;
        public Text totalScore;
        public Text rewardNum;
        public Image rewardIcon;

        public void OnBtnClose()
        {
            // Game state is released before the lobby load begins.
            Game.Release();
            SceneLoading.LoadScene("lobby", "lobby");
        }

        public void InitData(MsgArenaMatchResult result)
        {
            score.text = result.score.ToString();
            vipAdd.text = result.vipAdd + "%";
            weaponAdd.text = result.weaponAdd + "%";
            totalScore.text = result.totalScore.ToString();
            maxScore.text = result.topScore.ToString();
            artAdd.text = result.artifactAdd + "%";
            rank.text = result.rank.ToString();

            // Rank 0 or below skips the reward, so the reward text and icon keep whatever they
            // held before.
            if (result.rank > 0)
            {
                Config.ConfigCompetitionReward award = Config.GetArenaReward(1);

                // Ranks map to reward tiers: 1 to 3 use their own rank, 4 to 10 use tier 4, 11 to
                // 50 use tier 5, and 51 to 100 use tier 6. For example, rank 27 falls in the third
                // band and shows tier 5.
                if (result.rank >= 1 && result.rank <= 3)
                {
                    award = Config.GetArenaReward(result.rank);
                }
                else if (result.rank >= 4 && result.rank <= 10)
                {
                    award = Config.GetArenaReward(4);
                }
                else if (result.rank >= 11 && result.rank <= 50)
                {
                    award = Config.GetArenaReward(5);
                }
                else if (result.rank >= 51 && result.rank <= 100)
                {
                    award = Config.GetArenaReward(6);
                }

                rewardNum.text = "x" + award.reward_number;
                // The icon comes from the big icon of the item that matches the reward type.
                string iconName = Config.GetItem(award.reward_type).bigIcon;
                rewardIcon.sprite = Asset.LoadSprite("atlas_icon", iconName);
            }
        }
    }
}
