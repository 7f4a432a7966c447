/*
 * Runs a first-charge offer window that plays an intro animation and, at most once while a shared
 * flag stays set, a voice effect. Buying with fewer than 10 conch starts a store purchase, or a
 * certification prompt for players who are not certified. With 10 or more conch it asks to confirm
 * and then orders with conch. The charge-success event changes the weapon and closes the window;
 * closing can reopen the shop as SetShopInfo set up.
 */
using UnityEngine;
using TMPro;

namespace Fish
{
public class FirstChargeNewer : WindowBase
{
    public Animation ani;

    string pennyStr2;
    FmodSound.FmodSoundStudioEmitter soundHandler;
    public bool isShowShop;
    public string shopType;

    void Start()
    {
        // The store purchase and the conch order both use this one product id.
        pennyStr2 = "TY28P000110102";

        ani.Play("charge");
        // The loop clip is queued, so it starts once the intro clip ends.
        ani.PlayQueued("charge_loop");

        // GameSound's flag is shared, so once it is set, later instances of this window stay
        // silent.
        if (Game.isLzlAudioOpen && !GameSound.inst.playFirstChargeSound)
        {
            GameSound.inst.playFirstChargeSound = true;
            soundHandler = Audio.PlayEffect("hostess_activity_charge");
        }
    }
    
    void OnEnable()
    {
        EventCenter.Listen("penny_charge_success", OnEvtChargeSuccess);
    }

    void OnDisable()
    {
        EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
    }

    public void OnBtnClose()
    {
        // Reopens the shop with isShowPenny false, so the shop opens directly instead of the
        // first-charge window.
        if (isShowShop)
            NewerShop.ShowWindow(shopType, false);
        Destroy(gameObject);
    }

    private void OnEvtChargeSuccess(params object[] arr)
    {
        NetSender.ChangeWeapon(100);
        Destroy(gameObject);
    }

    public void OnBtnBuy()
    {
        // Below 10 conch the player pays through the store; from 10 upward the offer is paid in
        // conch.
        if (HandlerPlayerProperty.inst.conch < 10)
        {
            if (Certificate.inst.isCertification)
                StoreEx.inst.Buy(pennyStr2, "", "首充礼包", 10);
            else
            {
                // The window closes after asking for certification, so no purchase starts.
                EventCenter.Trigger("certification_tip", 2);
                Destroy(gameObject);

            }
        }
        else
        {
            MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduihuan"), 10, "", "首充礼包"));
        }
    }

    void DoOrderTransaction()
    {
        NetSender.OrderTransaction(pennyStr2);
    }

    public void SetShopInfo(bool isShow, string type)
    {
        isShowShop = isShow;
        shopType = type;
    }
}
}
