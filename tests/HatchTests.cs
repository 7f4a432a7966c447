/*
 * Drives the hatch feature through scripted server replies and checks what its views show and
 * which requests they send. The constructor boots the program, resets the egg items of the shared
 * Hatch.Instance and dispatches a bag reply, the static info and a total info. Each test therefore
 * starts with eggs counted 3 and 1 and with three slots: one empty, one hatching and one locked.
 * Tests then press buttons or run the player loop and read the outgoing requests from a
 * TestServer. Hatch.Instance, the UI canvas, the bag and Hall.activities are shared statics, so
 * some tests replace or restore them.
 */
using System.Collections.Generic;
using System.Linq;
using FmodSound;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class HatchTests
    {
        /// <summary>
        /// Static info reply (msgId 2200): two egg ids, slot unlock costs of 100 and 200 conch,
        /// merge costs of 50 and 120 per star, and task t1, whose desc and reward the task row
        /// shows.
        /// </summary>
        private const string Static = "{'msgId':2200,'result':{'eggs':[3621,3622],'unlocks':[{'conch_count':100},{'conch_count':200}],"
            + "'matures':[{'star':1,'synthesize_cost':50},{'star':2,'synthesize_cost':120}],'tasks':{'t1':{'desc':'孵化3个蛋','reward_id':102,'reward_count':20}}}}";

        public HatchTests()
        {
            Boot.Start();
            Hatch.Instance.InitEggItem();
            Hatch.Instance.isShowWindow = false;
            // The bag holds 3 of kindId 13621 and 1 of 13622, which are the egg ids 3621 and 3622
            // of Static plus 10000; these counts are what the egg items show.
            Boot.Dispatch("{'msgId':1001,'result':{'tabs':[{'items':[{'id':1,'kindId':13621,'count':3},{'id':2,'kindId':13622,'count':1}]}]}}");
            Boot.Dispatch(Static);
            // With ripeAt 0, the hatching egg's mature_end_time lies long in the past.
            Boot.Dispatch(Total(0));
        }

        /// <summary>
        /// Two open slots (the second hatching an egg ripe at ripeAt) and a locked one.
        /// </summary>
        private static string Total(long ripeAt, bool show = false)
        {
            // show is written as show_window, which decides whether the reply opens the window.
            // Task t1 sits at progress 1 of 4 with state 1.
            return "{'msgId':2201,'result':{'show_window':" + (show ? "true" : "false") + ",'pits':[{'position':1},{'position':2,'eggId':1001,'mature_end_time':" + ripeAt + "},"
                + "{'position':3,'locked':true}],'tasks':[{'taskId':'t1','progress':1,'total':4,'state':1}]}}";
        }

        [Fact]
        public void EntryAsksForTheInfoOpensOnRequestAndPollsARipeEgg()
        {
            // Registers egg_collect in the shared Hall.activities list for this test and takes it
            // out again at the end.
            Hall.activities.Add("egg_collect");
            using (TestServer server = new TestServer())
            {
                GameObject entry = new GameObject("entry");
                entry.AddComponent<HatchView>();
                // Creating the entry is expected to send both the static and the total info
                // requests without any further call.
                server.Request("hatch_static_info");
                server.Request("hatch_total_info");
                // A reply with show_window false leaves the window closed, and the same reply with
                // it true opens the window.
                Boot.Dispatch(Total(Utils.GetTimeStamp() + 3600));
                Assert.Null(UI.canvas.Find("hatch_main"));
                Boot.Dispatch(Total(Utils.GetTimeStamp() + 3600, true));
                Assert.NotNull(Boot.Window<HatchView>());

                // Once the egg is ripe, the 5 s poll asks again.
                Boot.Dispatch(Total(Utils.GetTimeStamp() - 1));
                PlayerLoop.Run(1.1f);
                server.Request("hatch_total_info");
                // Hidden, the entry and the window poll no more.
                entry.SetActive(false);
                UI.canvas.Find("hatch_main").gameObject.SetActive(false);
                // The two static info requests act as markers. If a total info poll had gone out
                // during the 5.1 s run, it would be the next request read at the end instead of
                // hatch_static_info.
                NetSender.GetHatchStaticInfo();
                server.Request("hatch_static_info");
                PlayerLoop.Run(5.1f);
                NetSender.GetHatchStaticInfo();
                Assert.Equal("hatch_static_info", (string)server.Request()["params"]["action"]);
            }
            Hall.activities.Remove("egg_collect");
        }

        [Fact]
        public void TheWindowOpenedBeforeTheRepliesShowsThemAndOpensOnce()
        {
            // A fresh Hatch drops the hatch data the constructor dispatched, so the window opens
            // before any hatch reply has arrived.
            Hatch.Instance = new Hatch();
            using (TestServer server = new TestServer())
            {
                HatchTab tab = UIPopup.Load<HatchView>("ui_hatch", "hatch_main").GetComponentInChildren<HatchTab>();
                PlayerLoop.RunFrame();
                server.Request("hatch_static_info");
                server.Request("hatch_total_info");
                // No egg item appears before the static info, even though the bag already holds
                // eggs.
                Assert.Empty(tab.GetComponentsInChildren<HatchEggItem>());
                Boot.Dispatch(Static);
                // The counts still come from the constructor's bag reply, which the new Hatch did
                // not touch. A reply with show_window true must not add a second HatchView next to
                // the open one.
                Boot.Dispatch(Total(0, true));
                PlayerLoop.RunFrame();
                Assert.Equal(new[] { "3", "1" }, tab.GetComponentsInChildren<HatchEggItem>().Select(e => e.count.text));
                Assert.False(tab.hatchPositionItems[0].locked.activeSelf);
                Assert.Single(UI.canvas.GetComponentsInChildren<HatchView>());
            }
        }

        [Fact]
        public void TabListsEggsAndSlotsAndPutsAnEggIntoTheChosenSlot()
        {
            using (TestServer server = new TestServer())
            {
                HatchTab tab = UIPopup.Load<HatchView>("ui_hatch", "hatch_main").GetComponentInChildren<HatchTab>();
                PlayerLoop.RunFrame();
                HatchEggItem[] eggs = tab.GetComponentsInChildren<HatchEggItem>();
                Assert.Equal(new[] { "3", "1" }, eggs.Select(e => e.count.text));
                // Slot 1 is empty, slot 2 shows the hatching egg and slot 3 shows the lock, as
                // laid out by Total(0).
                Assert.True(tab.hatchPositionItems[0].empty.activeSelf);
                Assert.True(tab.hatchPositionItems[1].egg.gameObject.activeSelf);
                Assert.True(tab.hatchPositionItems[2].locked.activeSelf);
                // A value of 0 scrolls the slot list to its bottom, where only the up arrow shows.
                tab.list_positions.verticalNormalizedPosition = 0;
                Assert.True(tab.arrUp.activeSelf && !tab.arrDown.activeSelf);

                // Put on the empty first slot starts a wait for an egg, shown by the mask. Picking
                // the second egg then sends hatch_start with slot position 1 and that egg's
                // kindId, 13622.
                tab.hatchPositionItems[0].OnBtnPut();
                Assert.True(tab.egg_mask.activeSelf);
                eggs[1].OnClick();
                JObject start = server.Request("hatch_start");
                Assert.Equal(1, (int)start["params"]["position"]);
                Assert.Equal(13622, (int)start["params"]["kindId"]);
                // The 2202 start reply with code 0 ends the wait and hides the mask.
                Boot.Dispatch("{'msgId':2202,'result':{'code':0}}");
                Assert.False(tab.egg_mask.activeSelf);
                Assert.False(Hatch.Instance.isWaitPutEgg);

                tab.hatchPositionItems[0].OnBtnPut();
                // Tapping the mask cancels the wait, so the eggs[0] click after it sends no
                // hatch_start. The 2204 unlock reply then shows its success tip.
                tab.OnClickEggMask();
                Assert.False(Hatch.Instance.isWaitPutEgg);
                eggs[0].OnClick();
                Boot.Dispatch("{'msgId':2204,'result':{'code':0}}");
                Assert.Equal("孵化位解锁成功", Boot.Window<MessageTip>().content.text);

                // An egg the bag holds none of can't be picked.
                Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'itm':{'item:13622':0}}}");
                tab.hatchPositionItems[0].OnBtnPut();
                eggs[1].OnClick();
                eggs[1].OnEndDrag(true);

                // Enough conch for the next slot asks to unlock it.
                Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'ud':{'conch':200}}}");
                // Reading the next request without a name also proves that the clicks and the drag
                // above sent no hatch_start. 200 conch is the second unlock cost in Static.
                Assert.Equal("hatch_unlock_position", (string)server.Request()["params"]["action"]);
            }
        }

        [Fact]
        public void OpeningAHatchedEggShowsItsEffectAndRewards()
        {
            // Notes how many sounds have already played, so the asserts look only at sounds played
            // after this point.
            int played = FmodSoundStudioEmitter.played.Count;
            HatchTab tab = UIPopup.Load<HatchView>("ui_hatch", "hatch_main").GetComponentInChildren<HatchTab>();
            PlayerLoop.RunFrame();
            // A refused open plays nothing.
            Boot.Dispatch("{'msgId':2203,'result':{'code':5}}");
            Assert.Empty(FmodSoundStudioEmitter.played.Skip(played));
            // A code 0 reply plays the open sound and shows the lottery effect. After 2.1 s the
            // reward view shows the 3000 chips in its item named 1.
            Boot.Dispatch("{'msgId':2203,'result':{'code':0,'eggId':2001,'mult':2,'rewards':[{'name':'user:chip','count':3000}]}}");
            Assert.Contains("activity_hatch_openegg", FmodSoundStudioEmitter.played.Skip(played));
            Assert.NotNull(Boot.Window<HatchOpenEggLotteryEffect>());
            PlayerLoop.Run(2.1f);
            Assert.Equal("3000", Boot.Window<GameRewardView>().bg.transform.Find("1").GetComponent<GameRewardItem>().num.text);
        }

        [Fact]
        public void MergeTwoEggsForDiamonds()
        {
            using (TestServer server = new TestServer())
            {
                // The merge tab starts hidden; its tab button swaps it in for the hatch tab.
                HatchView view = UIPopup.Load<HatchView>("ui_hatch", "hatch_main");
                // The inactive merge tab can only be found because GetComponentInChildren is
                // passed true.
                view.GetComponentInChildren<HatchTab>().gameObject.SetActive(false);
                HatchSynthesize merge = view.GetComponentInChildren<HatchSynthesize>(true);
                merge.gameObject.SetActive(true);
                PlayerLoop.RunFrame();
                HatchEggItem[] eggs = merge.GetComponentsInChildren<HatchEggItem>();
                // The first click fills the left slot while the consume object stays hidden. The
                // drag end then fills the right slot.
                eggs[1].OnClick();
                Assert.False(merge.left.isEmpty);
                Assert.False(merge.consume.activeSelf);
                eggs[1].OnEndDrag(true);
                Assert.False(merge.right.isEmpty);
                // 120 matches the second synthesize_cost in Static.
                Assert.Equal("120", merge.needDiamond.text);
                // Tapping the right egg empties that slot, and the next click fills it again.
                merge.right.OnBtnEgg();
                Assert.True(merge.right.isEmpty);
                Assert.False(merge.consume.activeSelf);
                eggs[1].OnClick();

                // With 100 diamonds, below the cost of 120, the button shows a message box. With
                // 500 the request goes out carrying both kindIds.
                HandlerPlayerProperty.inst.diamond = 100;
                merge.OnBtnSynthes();
                Assert.Equal("钻石不足", Boot.Window<MessageBox>().content.text);
                HandlerPlayerProperty.inst.diamond = 500;
                merge.OnBtnSynthes();
                JObject sent = server.Request("hatch_synthesize");
                Assert.Equal(new[] { 13622, 13622 }, new[] { (int)sent["params"]["kindId1"], (int)sent["params"]["kindId2"] });

                // A failed merge frees the button too; the next one goes through.
                Boot.Dispatch("{'msgId':2205,'result':{'code':1,'eggId':2001}}");
                PlayerLoop.Run(1.1f);
                Assert.Equal("hatch_synthes_shibai", Boot.Window<HatchSynthesizeResult>().ani.lastPlayed);
                // Two clicks on the first egg fill both slots with it.
                eggs[0].OnClick();
                eggs[0].OnClick();
                merge.OnBtnSynthes();
                server.Request("hatch_synthesize");
                // Away from the tab and back before the answer: the button sends again.
                merge.gameObject.SetActive(false);
                merge.gameObject.SetActive(true);
                eggs[0].OnClick();
                eggs[0].OnClick();
                merge.OnBtnSynthes();
                server.Request("hatch_synthesize");
                Boot.Dispatch("{'msgId':2205,'result':{'code':0,'eggId':2001}}");
                // The expected 330 is 500 less 120 and less 50: one charge for the 13622 pair and
                // one for the eggs[0] pair, although three merge requests went out.
                Assert.Equal(500 - 120 - 50, HandlerPlayerProperty.inst.diamond);
                PlayerLoop.Run(1.1f);
                // Last() picks the newest result window, because the window from the failed merge
                // may still be on the canvas.
                HatchSynthesizeResult result = UI.canvas.GetComponentsInChildren<HatchSynthesizeResult>().Last();
                Assert.Equal("hatch_synthes_chenggong", result.ani.lastPlayed);
                Assert.Equal("icon_egg2_big", result.egg.sprite.name);
                // Another half second brings up the two stars.
                PlayerLoop.Run(0.5f);
                Assert.Equal(2, result.starList.Count(s => s.activeSelf));
            }
        }

        [Fact]
        public void TaskRowShowsItsProgressAndClaims()
        {
            using (TestServer server = new TestServer())
            {
                HatchTaskItem row = UIPopup.Load<HatchView>("ui_hatch", "hatch_main").GetComponentInChildren<HatchTaskItem>();
                // The row fills from the task carried in a total info reply.
                Boot.Dispatch(Total(0));
                Assert.Equal("1/4", row.labPro.text);
                // 0.25 is progress 1 divided by total 4.
                Assert.Equal(0.25f, row.pro.fillAmount);
                Assert.Equal("孵化3个蛋", row.taskDes.text);
                Assert.Equal("icon_diamond4", row.eggIcon.sprite.name);
                row.OnBtnReward();
                Assert.Equal("t1", (string)server.Request("hatch_task_reward")["params"]["taskId"]);
                // A row without a task hides.
                Boot.Dispatch(Total(0).Replace("{'taskId':'t1','progress':1,'total':4,'state':1}", ""));
                Assert.False(row.gameObject.activeSelf);
            }
        }
    }
}
