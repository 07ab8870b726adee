/*
 * Plain data classes for the messages the client sends and receives. They hold fields and no
 * behaviour. SocketManager dispatches each received message under its class name, so a class name
 * is the event key that managers listen on, such as "ServerListResp". Renaming a class therefore
 * detaches its listeners.
 */
using System.Collections.Generic;

namespace NetProtocol
{
    public class ServerInfo
    {
        /// <summary>
        /// ServerInfoManager keys its map by this id, and an entry whose id is already present
        /// replaces the earlier one. SettingManager.LastServerRole also matches roles on it.
        /// </summary>
        public int server_id;
        public string server_name;
        /// <summary>
        /// ServerInfoManager treats 5 as waiting to open.
        /// </summary>
        public int status;
        public byte special_status;
        public int district;
        public string ip;
        public string version;
        public string update_content;
        public long open_time;
    }

    public class RoleSnapshot
    {
        public int server_id;
        public string user_name;
        /// <summary>
        /// PlayerManager.isOpenUI opens a function when this is at least the level in that
        /// function's FunctionOpenTemplate row.
        /// </summary>
        public int level;
        public int career;
    }

    public class CenterAccountLoginReq
    {
        public string account_name;
        public string password;
        public string login_key;
        public string platform;
        public string agent_id;
    }

    public class ServerListResp
    {
        public int server_count;
        /// <summary>
        /// ServerInfoManager merges this list, then best_server_list, then test_server_list into
        /// one map by server_id, and it skips a null array.
        /// </summary>
        public ServerInfo[] server_list;
        public ServerInfo[] best_server_list;
        public ServerInfo[] test_server_list;
        /// <summary>
        /// Copied into SettingManager's serverHistoryList on every full list reply, so it must not
        /// be null.
        /// </summary>
        public RoleSnapshot[] role_list;
        public string platformnotice;
    }

    public class PageServerListReq
    {
        public int page;
    }

    public class PageServerListResp
    {
        public ServerInfo[] server_list;
    }

    public class GameLoginReq
    {
        public string account;
        public int server_id;
        public bool quick;
    }

    public class ActiveGetRankDataReq
    {
        public int type;
    }

    public class ActiveGetRankDataResp
    {
        public string[] rank_list;
    }

    /// <summary>
    /// A request with no fields is identified by its class name alone.
    /// </summary>
    public class OnlineActivityRewardReq
    {
    }

    public class OnlineActivityRewardResp
    {
        public int status;
    }

    public class WifiActivityRewardReq
    {
    }

    public class GrowUpGiftRewardReq
    {
        public byte type;
    }

    public class ExchangeActivityRewardReq
    {
        public int id;
    }

    public class ExchangeAccumulationRewardReq
    {
        public int id;
    }

    public class AcumulativeConsumeRewardReq
    {
        public int id;
    }

    public class SevenActivityServerDataReq
    {
    }

    public class SevenActivityServerDataResp
    {
        public List<ActiveOpenServerInfo> infos;
    }

    public class ActiveOpenServerInfo
    {
        public byte type;
        public byte status;
    }

    /// <summary>
    /// The shared element type of the wing, mount, gemstone and kill-boss activity lists.
    /// </summary>
    public class MountActivityInfo
    {
        public byte a_state;
    }

    public class WingActInfoResp
    {
        public List<MountActivityInfo> activity_infos;
    }

    public class MountActivityInfoResp
    {
        public List<MountActivityInfo> activity_infos;
    }

    public class GemstoneActivityInfoResp
    {
        public List<MountActivityInfo> activity_infos;
    }

    public class KillBossActivityInfoResp
    {
        public List<MountActivityInfo> activity_infos;
    }

    public class KillSpecialBossActivityInfoResp
    {
        public byte status;
    }

    public class OpenServiceActivityResp
    {
    }

    public class TimeActivityResp
    {
        /// <summary>
        /// NewActivityManager keys its timed activities by this id.
        /// </summary>
        public int id;
    }

    public class GuildPkInfoResp
    {
    }

    public class TeamworkActivityResp
    {
    }

    public class GuildPowerActivityResp
    {
    }

    public class MergeExpActivityResp
    {
        public byte state;
    }
}
