/*
 * Static facade over the native engine in Module1. It covers start-up and shutdown, the current
 * channel, the plugin menu and messages to the engine module. A set of public static delegate
 * fields lets the engine report events to callers. Initialization must run first, because it
 * stores the main window and sync controller that later calls read. m_ShowWindowCounter is shared
 * with CPluginMenuItem and Debug: each native call that can show engine UI raises it for the
 * call's duration, and IsEngineWindowsShow answers true while it is above zero. SetActionListInfo
 * sets the action list that ParseCommandLine sends commands to.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using BaseTypes;
using System.Windows.Forms;
using ProgDvbEngine;

namespace ProgDvbEngine
{
    public struct Engine
    {
        /// <summary>
        /// Stays null until SetActionListInfo is called; ParseCommandLine checks it for null before
        /// each use.
        /// </summary>
        internal static IActionListInfo m_pActionListInfo;
        /// <summary>
        /// Counts engine UI calls in progress; each use shown raises it before a native call and
        /// lowers it after.
        /// </summary>
        internal static int m_ShowWindowCounter=0;
        internal static IntPtr m_MainWindow;
        internal static BaseTypes.ISyncController m_pSyncControl;
        #region События

            /// <summary>
            /// These are plain public delegate fields rather than events. Any code can overwrite or
            /// invoke them, and assigning with = replaces earlier handlers. Each is null until set,
            /// so raise one only after a null check.
            /// </summary>
            public delegate void COnChannelInformationFromStream(ChannelTextInfo info);
            public static COnChannelInformationFromStream OnChannelInformationFromStream;

            public delegate void CRecordStatusUpdate(CGraph graph, CRecord.CRecordProcessID id, int scheduler_action, [MarshalAs(UnmanagedType.U1)] bool started);
            public static CRecordStatusUpdate OnRecordStatusUpdate;

            public delegate void CRequestDownloadClipInPlaceOfRecord(CGraph graph, [MarshalAs(UnmanagedType.U1)] bool closeGraph);
            public static CRequestDownloadClipInPlaceOfRecord OnRequestDownloadClipInPlaceOfRecord;

            public delegate void CReceiveChannelList(System.Collections.Generic.List<Channel> channels);
            public static CReceiveChannelList OnReceiveChannelList;
            public static CReceiveChannelList OnPatReceiveScannedChannels;

            public delegate void CScannerEvent([MarshalAs(UnmanagedType.U1)] bool is_lock);
            public static CScannerEvent OnScannerEvent;

            public delegate System.Collections.ArrayList CGetChannelList(ChannelsTreeFormat.ESubListType listType, Channel chForTransponder);
            public static CGetChannelList OnGetChannelList;

            public delegate int CExecActionListItem(string s);
            public delegate System.Collections.ArrayList CGetActionListItems();

            public delegate void CAfterChannelOfFileChange(CGraph graph, Channel ch, string fname, [MarshalAs(UnmanagedType.U1)] bool is_file);
            public static CAfterChannelOfFileChange OnAfterChannelChange;

            [return: MarshalAs(UnmanagedType.U1)]
            public delegate bool COnAskAccessAuthentication(Channel ch, string s);
            public static COnAskAccessAuthentication OnAskAccessAuthentication;

            [return: MarshalAs(UnmanagedType.U1)]
            public delegate bool COnChannelChange(ChannelID ch);
            public static COnChannelChange OnChannelChange; 

            public delegate void COnUpdateDynamicUrl(Channel ch, CGraph grID);
            public static COnUpdateDynamicUrl OnUpdateDynamicUrl;

            public delegate void COnPlayTimePmtParserChannelUpdate(CGraph graph, Channel channel, [MarshalAs(UnmanagedType.U1)] bool firstScanAfterSid0, ChannelID oldChannelID);
            public static COnPlayTimePmtParserChannelUpdate OnPlayTimePmtParserChannelUpdate;
            public delegate void CPatParserSidListReceive(DeviceID graph, Channel base_channel, System.Collections.Generic.Dictionary<int, int> list);
            public static CPatParserSidListReceive OnPatParserSidListReceive;
            public delegate void CUpdateTunerState(DeviceID device, CSignalInfo signal);
            public static CUpdateTunerState OnUpdateTunerState;

            public delegate void CUpdateSubChannelsUrls(CGraph gr, SubChannelsUrlCollection urls);
            public static CUpdateSubChannelsUrls OnUpdateSubChannelsUrls;

            public delegate void CSimpleEvent();
            public static CSimpleEvent OnEngineRestart;
            public static CSimpleEvent OnEngineLostConnection; //  при запуске с клиентом потеряно соединение

            public delegate void CSimpleGraphEvent(CGraph graph);
            public static CSimpleGraphEvent OnFilePlaybackFinish;
            public static CSimpleGraphEvent OnAfterRenderInit;
            public static CSimpleGraphEvent OnAfterChangeCurrentGraph;
            public static EventHandler OnUpdateMuteAndVolume;
            public static CSimpleGraphEvent OnTimeShiftOverfill;
            
            public delegate void CSecondScreenChanged(CGraph graph, Rectangle rect);
            public static CSecondScreenChanged OnSecondScreenChanged = null;
            
#endregion
        public static void SetActionListInfo(IActionListInfo al)
        {
            m_pActionListInfo = al;
        }
        public static IActionListInfo GetActionListInfo()
        {
            return m_pActionListInfo;
        }

        public static void Stop()
        {
            Module1.Engine_Stop();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ChangingApplicationState(EApplicationState2 state)
        {
            // Converts EApplicationState2 to the native enum by numeric value, so both enums must
            // keep matching numbers.
            return Module1.Engine_ChangingApplicationState((EApplicationState.EEnum)state);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SetSubChannel(CGraph graph, string url)
        {
            return false;
        }

        public static unsafe Channel GetCurrentChannel()
        {
            // A null native channel becomes null; otherwise the native record is converted through
            // BaseTypes2Engine.
            var c = Module1.Engine_GetCurrentChannel(0);
            if (c == null)
                return null;
            return BaseTypes2Engine.Channel_FromEngine(c);
        }
        public delegate void CMosaicImageReceive(Mosaic.EResult result,  BaseTypes.ChannelID ch, Bitmap image);
        public static CMosaicImageReceive OnMosaicImageReceive;
        public delegate void CRequestPositionerDelay(System.TimeSpan s);
        public static CRequestPositionerDelay OnRequestPositionerDelay;

        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool CRequstLcdInfo(CGraph graph, LcdSomeFields lcd);
        public static CRequstLcdInfo OnRequstLcdInfo;

/// <summary>
/// Keeps the caller's main window and sync controller, then starts the engine; returns whether it
/// started.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool Initialization(IntPtr mainWindow, BaseTypes.ISyncController syncControl)
{
  // IsEngineWindowsShow later stops its walk up the parent chain when it reaches m_MainWindow.
  m_MainWindow = mainWindow;
  m_pSyncControl = syncControl;
  return Module1.Engine_Initialization((ProgDvb.HWND__*)mainWindow.ToPointer());
}
[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool Finalization()
{
  return Module1.Engine_Finalization();
}
[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool IsStarted()
{
  return Module1.Engine_IsStarted();
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool TrackPopupMenu(IntPtr wnd, int x, int y)
{
  // Returns false only when the engine has no plugin menu. The popup call's own result is
  // discarded, so true means only that the menu call was made, not that an item was picked.
  ProgDvb.HMENU__* hmenu = Module1.Engine_GetPluginsMenu();
  if (hmenu == null)
        return false;

  ++Engine.m_ShowWindowCounter;
  Module1.TrackPopupMenu(hmenu, 0x40, x, y, 0, (ProgDvb.HWND__*)wnd.ToPointer(), null);
  --Engine.m_ShowWindowCounter;
  return true;
}
        /// <summary>
        /// Walks from wnd up the parent chain. Reaching the main window, or a top-level window that
        /// is one of this application's open forms, yields false. Running out of parents yields
        /// true, and so does a null wnd.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsEngineWindowsShow(IntPtr wnd)
        {
            // раз открыт диалог, то да
            if (m_ShowWindowCounter > 0)
                return true;

            ProgDvb.HWND__* h = (ProgDvb.HWND__*)wnd.ToPointer();
            while (h != null)
            {
                if (h == (ProgDvb.HWND__*)m_MainWindow.ToPointer())
                    return false;

                if (Module1.GetParent(h) == null)
                {
                    for (int i = 0; i < Application.OpenForms.Count; i++)
                    {
                        if (Application.OpenForms[i].Handle.ToPointer() == h)
                            return false;
                    }
                }
                h = Module1.GetParent(h);
            }
            return true;
        }


        #region сообщения

        public static unsafe IntPtr SendWmUser(IntPtr wParam, IntPtr lParam)
        {
            // Passes both pointers unchanged as the WM_USER message's wParam and lParam and wraps
            // the native result in an IntPtr.
            return new IntPtr(Module1.Engine_SendModuleMessage((uint)EDLLMsgs.WM_USER, wParam.ToPointer(), lParam.ToPointer()));
        }
        #endregion

        /// <summary>
        /// A div of 100 gives two decimals: 1234 gives major 12, then 34/10=3 and 4, so "12.34".
        /// Any other div gives three decimals: 4321 gives 4, then 321/100=3, 21/10=2 and 1, so
        /// "4.321".
        /// </summary>
        public static string VersionAsString(int v, int div)
        {
            if (div == 100)
            {
                int major = v / 100;
                return string.Format("{0}.{1}{2}", major, (v - major * 100) / 10, v % 10);
            }
            int high = v / 1000;
            return string.Format("{0}.{1}{2}{3}", high, (v - high * 1000) / 100, (v % 100) / 10, v % 10);
        }

    }

}
