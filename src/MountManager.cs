/*
 * Records the wing, mount and gemstone activity replies that SocketManager dispatches. The
 * listeners are added in the constructor, which runs when instance is first read, so a reply
 * dispatched before that is not kept. Each field stays null until its reply arrives.
 */
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// Keeps the wing, mount and gemstone activity replies as they arrive.
/// </summary>
public class MountManager : ManagerTemplate<MountManager>
{
    public WingActInfoResp nWingActResp;
    public MountActivityInfoResp nMountActResp;
    public GemstoneActivityInfoResp nStoneActResp;

    public MountManager()
    {
        // Each handler casts the first event argument, and a later reply of the same type
        // overwrites the earlier one.
        EventManager.instance.AddEventListener(SocketManager.instance, "WingActInfoResp", args => nWingActResp = (WingActInfoResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "MountActivityInfoResp", args => nMountActResp = (MountActivityInfoResp)args[0]);
        EventManager.instance.AddEventListener(SocketManager.instance, "GemstoneActivityInfoResp", args => nStoneActResp = (GemstoneActivityInfoResp)args[0]);
    }
}
