/*
 * Gathers the audio/video side of the engine: enums for renderers, demuxers and channel-change
 * speed, a few static calls that hand their arguments straight to the native Module1 layer, and
 * plain field holders for settings and buffer status. No state is kept between calls here. Each
 * static method forwards its arguments and returns the native result, converting enums by numeric
 * cast. The bool parameters and returns carry MarshalAs U1, so they cross the native boundary as
 * one byte rather than a four-byte BOOL.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using BaseTypes;

namespace ProgDvbEngine
{
    public struct AV
    {
        #region enums

        /// <summary>
        /// These are flags, so values combine: a renderer reporting 0x7 is supported and offers
        /// both super zoom and the color profiler. VRC_NotSupported is the empty set, so test for
        /// it with equality, not HasFlag, which is true for zero on every value.
        /// </summary>
        [Flags]
        public enum EVideoRenderCaps // VR_Capabilities
        {
            VRC_NotSupported = 0x00000000,       // Рендер не поддерживается в этой системе
            VRC_Supported = 0x00000001,       // Рендер работает в этой системе
            VRC_SupperZoom = 0x00000002,       // Суперзум доступен для рендера
            VRC_ColorProfiler = 0x00000004,       // Профайлер цветопередачи доступен для рендера
        }


        /// <summary>
        /// Values are not contiguous (3 and 4 are absent). GetRenderSupportedCaps casts them number
        /// for number to TAVSettings.ERenderType, so adding or renumbering a member changes what
        /// the native side receives.
        /// </summary>
        public enum ERenderType // EVrType
        {
            VRT_VR = 0,
            VRT_VMR7 = 1,
            VRT_VMR9 = 2,
            VRT_Alex = 5,
            VRT_EVR = 6,
            VRT_GUI = 7,
            VRT_VMR7_Custom = 8,
            VRT_VMR9_Custom = 9,
            VRT_EVR_Custom = 10,

            // специальные значения
            VRT_Current = -1,
            /// <summary>
            /// VRT_Empty is an alias of VRT_Current and both are -1, so the two cannot be told
            /// apart at run time.
            /// </summary>
            VRT_Empty = VRT_Current
        }
        public enum EDD_ENABLE_MODE // DD_ENABLE_MODE 
        {
            DD_EM_DISABLE = 0,
            DD_EM_ENABLE_IF_NEED,
            DD_EM_ENABLE
        }

        private enum ESoundCOntrol   // ESoundCOntrol
        {
            SB_CARD,
            SAT_CARD,
            FILTER
        }

        /// <summary>
        /// Declared fastest first but numbered the other way: Slow is 0 and Fast is 2, so a larger
        /// value means a faster change.
        /// </summary>
        public enum EChannelChangeSpeed
        {
            Fast = 2,
            Normal = 1,
            Slow = 0,
        }

        public enum EDemuxType
        {
            Elecard = 0,
            Microsoft = 1,
            CyberLink = 2,
            Prog = 3,
            ArcSoft = 4
        }
      
        #endregion
        private static uint DVB_SOUND_OUT_ID = 0xFF123456;

        public static void SetVolume2(int v, [MarshalAs(UnmanagedType.U1)] bool mute)
        {
            Module1.AV_SetVolume(v, mute);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool UpdateChannelStreamList()
        {
            return Module1.AV_SetChannelSubStream(-1, 0, 0);
        }

        public static string GetFilterName(EDsFilterType type, ValueType filter)
        {
            return "";
        }
        public static void SetSyncRecordMode([MarshalAs(UnmanagedType.U1)] bool sync)
        {
            Module1.AV_SetSyncRecordMode(sync);
        }
        /// <summary>
        /// Casts the request to the native render enum by value and reinterprets the native answer
        /// as a flag set; bits the enum does not name survive the cast.
        /// </summary>
        public static EVideoRenderCaps GetRenderSupportedCaps(ERenderType render_type)
        {
            return (EVideoRenderCaps)Module1.AV_GetRenderSupportedCaps((ProgDvbEngine.TAVSettings.ERenderType)render_type);
        }
        /// <summary>
        /// Identifies a DirectShow filter either by name or by a two-part ID; Compare uses
        /// whichever both sides have.
        /// </summary>
        public class CDsFilterInfo
        {
            public string m_Name;
            public CDsFilterID m_ID;

            /// <summary>
            /// Names win when both are non-empty and are matched after ToLower, so "Audio Out"
            /// equals "audio out" whatever the IDs. If either name is null or empty, the low and
            /// the high ID halves must both match.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public bool Compare(CDsFilterInfo c)
            {
                if (!string.IsNullOrEmpty(c.m_Name) && !string.IsNullOrEmpty(m_Name))
                    return c.m_Name.ToLower() == m_Name.ToLower();

                return c.m_ID.m_IDLo == m_ID.m_IDLo && c.m_ID.m_IDHi == m_ID.m_IDHi;
            }
        }
        /// <summary>
        /// Plain holder of the audio/video options; nothing here checks or applies the values, so
        /// ranges such as the parallax percentage are kept only by whoever fills and reads it.
        /// </summary>
        public class CSettings
        {

            public int m_Volume;
            public bool m_Mute;

            public bool m_bUseAudioProcessor;
            public TimeSpan m_AgcPeriud;
            public bool m_AgcFirstOnePeriudMode;


            public uint m_LineID;

            // видео параметры
            public int m_dwBrightness;
            public int m_dwContrast;
            public int m_dwSaturation;
            public int m_dwHue;

            //timeshift
            public long m_TsBufferSize;
            public ETimeShiftMode m_TsMode;
            public ETimeShiftStorage m_TsStorageType;
            public string m_TsFileName;

            public ERenderType m_VrType;
            public ELetterBox m_LetterBoxMode;
            public int m_MaxRecordSpeed;

            public int m_CutBorderZoom;  // for EVR

            public EMultiDisplayMode m_MultiDisplayMode;
            public Rectangle m_MainDisplayRect;
            public ERatio m_DisplayRatio;
            public bool m_bKeepOsdRatio; // если да, то пластинки на боках\сверху и снизу, если нет, то на весь экран

            public bool m_bGuiOsdMode;

            // DShow Render
            public CDsFilterInfo m_AudioRender;
            public CDsFilterInfo m_AudioAc3Render;

            // Аудио Декодеры
            public CDsFilterID m_AudioMPEGGuid;
            public CDsFilterID m_AudioAc3Guid;
            public CDsFilterID m_AudioAacGuid;
            public CDsFilterID m_AudioWMAGuid;
            public CDsFilterID m_AudioMP3Guid;
            public CDsFilterID m_AudioVorbisGuid;
            public CDsFilterID m_AudioAes3Guid;

            // Видео декодеры
            public CDsFilterID m_VideoMpeg2Guid;
            public CDsFilterID m_VideoH264Guid;
            public CDsFilterID m_VideoH265HevcGuid;
            public CDsFilterID m_VideoWMVGuid;
            public CDsFilterID m_VideoWMV9Guid;
            public CDsFilterID m_VideoMPEG4Guid;
            public CDsFilterID m_VideoMPEG4sGuid;
            public CDsFilterID m_VideoMPEG43Guid;
            public CDsFilterID m_VideoH263Guid;
            public CDsFilterID m_VideoVP6Guid;

            public CDsFilterID m_VideoPostProcessor;

            public string m_ColorProfileFile;
            public bool m_bUseColorProfile;

            public EDemuxType m_DemuxType;
            public bool m_bUseDemuxClock;

            public EChannelChangeSpeed m_ChannelChangeSpeed;

            // audio\video delay control
            public TimeSpan m_AudioDelay;

            public E3DViewingMethod m_3DViewingMethod;
            public E3DParam m_3DParam;
            public bool m_b3DSwappedLR; // перменять местами левый и правый глаза
            public int m_3DParallax; //  % -100... +100

            public int m_MaxMosaicChannelsAtOnce;
            public int m_MaxIPTVChannelsAtOnce;
            public int m_MaxInternetTVChannelsAtOnce;
            public int m_MaxTimeShiftBuffersAtOnce;
            public bool m_bOpenFileAndChannelInSameTime;
            public bool m_bAutoDetectRealVideoSize;
            public Color m_BlackBorderColor;
            public bool m_bHighQualityResize;
            public bool m_bMakeIconsForTimeShift;
        }
        /// <summary>
        /// Snapshot of buffering state: m_Transponders holds one CTranponderBufferStatus per
        /// transponder, each listing its open channels and each channel's record files.
        /// </summary>
        public class CBuffersStatus
        {

            public int m_ProcessIdOfEngine;

            // отображаемые поля

            public bool m_bPerChannelMode;
            public bool m_bIsSyncRecord;
            public int m_CurrentTransponder;
            public List<CTranponderBufferStatus> m_Transponders;

            public class CTranponderBufferStatus
            {
                // список каналов
                public class COpenChannel
                {
                    public CGraph m_Graph;
                    public int m_SID;
                    public CTranponderBufferStatus.RecordFileInfo[] m_RecordInfos;
                    public int m_BufferUsage10000;
                    public DateTime m_StartTime;
                }

                public class RecordFileInfo
                {
                    public CRecord.CRecordProcessID m_RecordCursorID;
                    public DateTime m_UtcStartTime;
                    public string m_FileName;
                    public long m_Size;
                }

                public long m_TransponderDeviceID;

                //поточный транспндер
                public int m_BufferUsage10000;

                public long m_TimeShiftBufferSize;
                public int m_BufferingSizeInKBytes;
                public DateTime m_StartTime;

                //  open channels
                public List<COpenChannel> m_OpenChannels;

                // sync-rec cache
                public int m_CacheSize;
                public int m_CacheUsage100;
                public int m_CacheErrors;

                // параметры транспондера
                public Channel m_TransponserParams;
            }
        }

    }

}
