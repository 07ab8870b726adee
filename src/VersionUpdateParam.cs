/*
 * Carries a target server together with a callback that takes a VersionUpdateParam.
 */
using System;
using NetProtocol;

public class VersionUpdateParam
{
    public ServerInfo serverInfo;
    public Action<VersionUpdateParam> backAction;
}
