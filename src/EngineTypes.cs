using BaseTypes;

namespace ProgDvbEngine
{
    /// <summary>
    /// A graph of the engine, known by the engine's graph ID.
    /// </summary>
    public class CGraph
    {
        private int m_ID;

        public CGraph(int id)
        {
            m_ID = id;
        }
        public int GetID()
        {
            return m_ID;
        }
    }
    public class CRecord
    {
        public class CRecordProcessID
        {
        }
    }
    public class CDsFilterID
    {
        public long m_IDLo;
        public long m_IDHi;
    }
    public class CIMenu
    {
    }
    public enum EDsFilterType
    {
    }
    public enum ETimeShiftMode
    {
    }
    public enum ETimeShiftStorage
    {
    }
    public enum ELetterBox
    {
    }
    public enum EMultiDisplayMode
    {
    }
    public enum ERatio
    {
    }
    public enum E3DViewingMethod
    {
    }
    public enum E3DParam
    {
    }
    public enum EApplicationState2
    {
    }
    public enum ECamSlotStatus
    {
    }

    public static class BaseTypes2Engine
    {
        /// <summary>
        /// Copies the engine's channel record into a new Channel; the record is not kept.
        /// </summary>
        public static unsafe Channel Channel_FromEngine(ProgDvb.ChListFormat.TChannelInfoStruct* c)
        {
            var res = new Channel();
            res.m_Name = new string(c->m_Name);
            res.m_SID = c->m_SID;
            return res;
        }
    }
}
