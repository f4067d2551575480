/*
 * Describes a playing stream as read from the stream itself: text fields, bitrate, audio/video
 * presence, transport kind, and the graph and channel it belongs to.
 * Engine.OnChannelInformationFromStream hands it to callers.
 */
using System;
using System.Runtime.InteropServices;
using BaseTypes;

namespace ProgDvbEngine
{
    public class ChannelTextInfo
    {
        public string m_Name;
        public string m_Genre;
        public string m_WebSite;
        public string m_Description;
        public int m_BitrateBPS;
        public bool m_bAudioPresent;
        public bool m_bVideoPresent;
        public bool m_bFirstMarkOnChannel;
        public bool m_bTimeShiftOverNetModule;
        public long m_ContectSize;
        public TimeSpan m_ContectDuration;

        public bool m_bIsHtmlLink; // поток это ссылка на хтмл страницу
        public bool m_bIsAfterM3uRedirect;
        public bool m_bIsTsTransport; // транспорт - это .ts
        public CGraph m_GraphID;

        public Channel m_Channel;

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsClip()
        {
            // A known size or a nonzero duration marks a clip; size 0 with a zero duration is not
            // treated as a clip.
            return m_ContectSize != 0 || m_ContectDuration != TimeSpan.Zero;
        }
    }
}
