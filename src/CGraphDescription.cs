/*
 * Plain data carriers passed between the engine and its callers, with no behavior of their own.
 * CGraphDescriptionList names the current graph and the main display rectangle alongside the array
 * of graph descriptions and a count limit. CStringTag pairs a name with a raw pointer tag.
 * CInputTrafficInformation reports per-PID sockets, each with its stream list, plus audio, video,
 * channel, dropped and total traffic counters.
 */
using System;
using System.Drawing;

namespace ProgDvbEngine
{
    public class CGraphDescriptionList
    {
        public CGraph m_CurrentGraph;
        public Rectangle m_MainDisplay;
        public CGraphDescription[] m_List;
        public int m_MaxGraphsCount;
    }
    public class CGraphDescription
    {
    }
    public class CStringTag
    {
        public string m_Name;
        public IntPtr m_Tag;
    }

    public class CInputTrafficInformation
    {
        public class Socket
        {
            public enum EType
            {
                // для обычных
                None = -1,
                Packet184 = 0,
                Packet920,
                PSISection,
                PESSection,
                TS,
                RawTS
            };
            public class Stream
            {
                public int m_UniqID;
                public EType m_Type;
                public string m_Caption;
            }
            public int m_Pid;
            public EType m_Type;
            public long m_TraficCount;
            public System.Collections.Generic.List<Stream> m_Streams;
        }

        public int m_MaxFilterCount;
        public System.Collections.Generic.List<Socket> m_Sockets;
        public Socket m_RawTs;

        public long m_AudioTraffic;
        public long m_VideoTraffic;
        public long m_ChannelTraffic;
        public long m_DroppedChannelTraffic;
        public long m_TotalTraffic;

        public System.String m_TransportType;
        public bool m_bHtmlSource;

        /// <summary>
        /// Static, so one array is shared by every instance and stays null until some code assigns
        /// it; readers must check for null.
        /// </summary>
        public static bool[] m_Pids_Crypted = null;
        public static long[] m_Pids_TrafficCounter = null;
    }

}
