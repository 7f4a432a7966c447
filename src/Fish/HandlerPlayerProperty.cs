using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The local player's balances and held items.
    /// </summary>
    public class HandlerPlayerProperty
    {
        public static HandlerPlayerProperty inst = new HandlerPlayerProperty();

        public long gold;
        public long diamond;
        public int conch;

        private class PropertyEvent
        {
            public long count;
            public int itemId;
            public float releaseTime;
        }

        /// <summary>
        /// Gains not yet shown, by event id.
        /// </summary>
        private Dictionary<int, PropertyEvent> propertyEvents = new Dictionary<int, PropertyEvent>();
        private int lastEvtId;

        public HandlerPlayerProperty()
        {
            EventCenter.Listen(PropertyEvents.event_add_property, OnEventAddProperty);
        }

        /// <summary>
        /// Takes the local player's gold, diamond and conch balances from an asset change that
        /// carries them; more gold ends a bankruptcy.
        /// </summary>
        public void ChangeData(MsgChg msg)
        {
            if (msg.userId != Me.userId || msg.ud == null)
            {
                return;
            }
            if (msg.ud.chip >= 0)
            {
                if (msg.ud.chip > gold)
                {
                    Benefit.inst.SetGoldInfoChange();
                }
                gold = msg.ud.chip;
            }
            if (msg.ud.diamond >= 0)
            {
                diamond = msg.ud.diamond;
            }
            if (msg.ud.conch >= 0 && msg.ud.conch != conch)
            {
                conch = msg.ud.conch;
                EventCenter.Trigger("evt_conch_success");
            }
        }

        /// <summary>
        /// Adds gold at once (a subsidy), and tells the views (item 101).
        /// </summary>
        public void AddGold(long chip)
        {
            gold += chip;
            EventCenter.Trigger(PropertyEvents.event_add_property_lua, 101, chip);
        }

        /// <summary>
        /// Takes a spend off the shown diamonds before the server's asset change arrives.
        /// </summary>
        public void SubtractDiamond(int count)
        {
            diamond -= count;
        }

        /// <summary>
        /// Holds back a gain of count of the item until event_add_property fires with the returned
        /// id (when its effect has played), or for delaySec at the most.
        /// </summary>
        public int RegisterPropertyEvent(float delaySec, long count, int itemId)
        {
            lastEvtId++;
            propertyEvents[lastEvtId] = new PropertyEvent() { count = count, itemId = itemId, releaseTime = Time.time + delaySec };
            return lastEvtId;
        }

        /// <summary>
        /// Sets the count of a gain still held (a skill's, known only when its big win shows).
        /// </summary>
        public void SetPropertyEventCount(int evtId, long count)
        {
            PropertyEvent evt;
            if (propertyEvents.TryGetValue(evtId, out evt))
            {
                evt.count = count;
            }
        }

        private void OnEventAddProperty(params object[] args)
        {
            Release(System.Convert.ToInt32(args[0]));
        }

        /// <summary>
        /// Releases the held gains whose delay has ended; the boot calls it each frame.
        /// </summary>
        public void Update()
        {
            foreach (KeyValuePair<int, PropertyEvent> kv in new List<KeyValuePair<int, PropertyEvent>>(propertyEvents))
            {
                if (kv.Value.releaseTime <= Time.time)
                {
                    Release(kv.Key);
                }
            }
        }

        /// <summary>
        /// A released gain is added to what is shown: event_add_property_lua tells the views the
        /// item and the count. A gain is released once.
        /// </summary>
        private void Release(int evtId)
        {
            PropertyEvent evt;
            if (propertyEvents.TryGetValue(evtId, out evt))
            {
                propertyEvents.Remove(evtId);
                EventCenter.Trigger(PropertyEvents.event_add_property_lua, evt.itemId, evt.count);
            }
        }

        /// <summary>
        /// The held count of an item; an item not in the bag counts as 0.
        /// </summary>
        public int GetItemCount(int itemId)
        {
            BagItemInfo item = Bag.inst.GetItemInfoById(itemId);
            return item == null ? 0 : item.count;
        }
    }
}
