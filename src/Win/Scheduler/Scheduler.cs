/*
 * Parameter holders for the scheduler: SInitParams carries the data path, mode, m_PipMode and
 * login details, and SReminderParams names a channel, text, start time and duration.
 */
using System;
using BaseTypes;

namespace Win.Scheduler
{
    public class SInitParams
    {
        public string m_DataPath;
        public bool m_PipMode;
        public ESchedulerMode m_Mode;
        public string m_Login;
        public string m_Password;
        public bool m_bIsAccessProblem;
    }

    public class SReminderParams
    {
        public ChannelID m_ChannelID;
        public string m_Text;
        public DateTime m_UtcStartTime;
        public TimeSpan m_Duration;
    }
}
