using UnityEngine;
using Fish;
using LuaInterface;

/// <summary>
/// The boot object of the first scene: it sets the game going.
/// </summary>
public class Framework4Unity : MonoBehaviour
{
    public static Framework4Unity Instance;

    public SDKInterface sdkInterface;

    /// <summary>
    /// The game's Lua state, with the C# classes bound.
    /// </summary>
    public LuaState luaState;

    void Awake()
    {
        Instance = this;
        sdkInterface = new SDKInterface();
        DontDestroyOnLoad(gameObject);
        // The effect where the screen is touched, for every scene.
        GameObject touchEffect = new GameObject("UITouchEffect");
        DontDestroyOnLoad(touchEffect);
        touchEffect.AddComponent<UITouchEffect>();
    }

    void Start()
    {
        // Loads every config table, then the data built on them.
        Config.Reset();
        Setting.Init();
        luaState = new LuaState();
        luaState.Start();
        LuaBinder.Bind(luaState);
        NetCenter.Connect();
        BackKey.RegisterBackKey(OnBackKey);
    }

    /// <summary>
    /// The back key at the game's top level asks whether to quit.
    /// </summary>
    void OnBackKey()
    {
        MessageBox.Inst.Show(Application.Quit, null, "确定要退出游戏吗？");
    }

    /// <summary>
    /// The SDK's answers (UnitySendMessage from its native bridge), e.g. when a share sheet closes:
    /// each names the game's event it raises.
    /// </summary>
    void OnSdkEvent(string eventName)
    {
        EventCenter.Trigger(eventName);
    }

    void OnDestroy()
    {
        if (luaState != null)
        {
            luaState.Dispose();
        }
    }

    void Update()
    {
        NetCenter.Update();
        TouchEngine.Update();
        Timers.inst.Update();
        HandlerPlayerProperty.inst.Update();
    }
}
