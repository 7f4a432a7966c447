using LuaInterface;

/// <summary>
/// Registers the wrapped C# classes with a Lua state, under the module Fish as the scripts name
/// them (Fish.Logic, Fish.Config.Item ...).
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        L.BeginModule("Fish");
        Fish_ArtifactWrap.Register(L);
        Fish_AutoFireWrap.Register(L);
        Fish_BagBuyItemWrap.Register(L);
        Fish_GameEffectBigwinWrap.Register(L);
        Fish_GameEffectRollingNumberWrap.Register(L);
        Fish_GameEffectRollingNumberChangeTimeWrap.Register(L);
        Fish_JumpMainWrap.Register(L);
        Fish_LogicWrap.Register(L);
        Fish_LuaUtilsWrap.Register(L);
        Fish_PositionWrap.Register(L);
        Fish_PropertyEventsWrap.Register(L);
        Fish_PushPushMoveWrap.Register(L);
        L.BeginModule("Config");
        Fish_Config_ItemWrap.Register(L);
        L.EndModule();
        L.EndModule();
        L.EndModule();
    }
}
