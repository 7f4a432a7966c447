/*
 * Reports a BI event with the boss id, gained chips and the current weapon's multiple. Only key
 * 120501 also sends the room id.
 */
namespace Fish
{
    public static class BIShareHelper
    {
        // 上报BI数据
        public static void Report(int key)
        {
            int roomId = Game.roomId;
            int bossId = ShareMgr.inst.bossId;
            long gainChip = ShareMgr.inst.gainChip;
            // Stays 0 when no weapon config is found for the current weapon id.
            int multiple = 0;
        
            var weaponConfig = Config.GetWeapon(Me.weaponId);
            if (weaponConfig != null)
            {
                multiple = weaponConfig.multiple;
            }

            if (key == 120501)
            {
                BI.Inst.ReportBi(key, "roomID", roomId, "bossID",  bossId, "windCoin",  gainChip, "multiple",  multiple);
                return;
            }

            BI.Inst.ReportBi(key, "bossID", bossId, "windCoin", gainChip, "multiple", multiple);
        }
    }
}
