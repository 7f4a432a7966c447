using UnityEngine;
using Fish;

/// <summary>
/// The boot object of the first scene: it sets the game going.
/// </summary>
public class Framework4Unity : MonoBehaviour
{
    public static Framework4Unity Instance;

    public SDKInterface sdkInterface;

    void Awake()
    {
        Instance = this;
        sdkInterface = new SDKInterface();
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Loads every config table, then the data built on them.
        Config.Reset();
        NetCenter.Connect();
    }

    void Update()
    {
        NetCenter.Update();
        HandlerPlayerProperty.inst.Update();
    }
}
