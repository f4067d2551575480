namespace BaseTypes
{
    /// <summary>
    /// A channel as the engine's record gives it: its name and service ID.
    /// </summary>
    public class Channel
    {
        public string m_Name;
        public int m_SID;
    }
    public class ChannelID
    {
    }
    public class DeviceID
    {
    }
    public class CSignalInfo
    {
    }
    public class ChannelsTreeFormat
    {
        public enum ESubListType
        {
        }
    }
    public class AdditionLink
    {
    }
    public enum EBandwidthAlias
    {
    }
    public enum ESubChannelUrlLinkType
    {
    }
    public enum ESchedulerMode
    {
    }
    public interface ISyncController
    {
    }
    /// <summary>
    /// Implemented by the caller and handed in with Engine.SetActionListInfo; runs a command line
    /// command given as "cmd@arg".
    /// </summary>
    public interface IActionListInfo
    {
        void ExecCmdLine(string s);
    }
}
