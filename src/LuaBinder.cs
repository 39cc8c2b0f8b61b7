using LuaInterface;

/// <summary>
/// Registers every Wrap class of the project with a Lua state (the class tolua generates into a
/// project), each inside the module named after its namespace.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        CustomGraphicRaycasterWrap.Register(L);
        ObjectFollower2DManagerWrap.Register(L);
        ObjectRenderModifierWrap.Register(L);
        ParticleDataWrap.Register(L);
        TweenerWrap.Register(L);
        TweenJumpWrap.Register(L);
        UIDragEventListenerWrap.Register(L);
        UIDrogEventListenerWrap.Register(L);
        UIEventListenerWrap.Register(L);
        VisibleCheckerWrap.Register(L);
        // Network and protobuf bindings.
        L.BeginModule("Network");
        Network_ConnectorWrap.Register(L);
        Network_SendStreamWrap.Register(L);
        L.EndModule();
        L.BeginModule("ProtoBuf");
        ProtoBuf_ProtoReaderWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
