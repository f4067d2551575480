// Stand-in for the native engine and for Win32 (user32, kernel32), which are not on these machines.
// It is compiled into the library where the native part would be. It keeps plain state of its own:
// what a real engine would have before a call (a playing channel, a module in a CAM slot, plugin
// menus, supported renderers) is set up through its public members. Win32 handles are keys into
// its own tables; GetParent answers from Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ProgDvb;
using ProgDvb.ChListFormat;
using ProgDvbEngine;

namespace ProgDvb
{
    public struct HWND__
    {
    }
    public struct HMENU__
    {
    }
    public unsafe struct tagCOPYDATASTRUCT
    {
        public ulong dwData;
        public uint cbData;
        public void* lpData;
    }
}
namespace ProgDvb.ChListFormat
{
    /// <summary>
    /// The engine's channel record.
    /// </summary>
    public unsafe struct TChannelInfoStruct
    {
        public fixed char m_Name[64];
        public int m_SID;
    }
}
namespace ProgDvbEngine
{
    public class TAVSettings
    {
        public enum ERenderType
        {
        }
    }
}

public class EApplicationState
{
    public enum EEnum
    {
    }
}

public enum EDLLMsgs
{
    WM_COMMAND = 0x0111,
    WM_USER = 0x0400,
}

public static unsafe class Module1
{
    public enum EPlaybackState
    {
        Stopped,
        Playing,
        Paused,
    }
    private class CMenuItem
    {
        public uint m_Flags;
        public ulong m_ID;
        public string m_Text;
    }
    private class CWindow
    {
        public string m_Class;
        public string m_Name;
        public IntPtr m_WndProc;
    }
    private const uint MF_POPUP = 0x10;

    public static bool m_bStarted;
    public static HWND__* m_MainWindow;
    public static EApplicationState.EEnum m_ApplicationState;
    public static int m_Volume;
    public static bool m_bMute;
    public static bool m_bSyncRecord;
    public static Dictionary<TAVSettings.ERenderType, int> m_RenderCaps = new Dictionary<TAVSettings.ERenderType, int>();

    private static TChannelInfoStruct* m_pChannel;
    public static int m_GraphID;
    private static SubChannelUrl[] m_SubChannels;

    private static TChannelInfoStruct* m_pTsFileChannel;
    public static bool m_bTsFileOpen;
    public static EPlaybackState m_PlaybackState;
    public static long m_Position;
    public static long m_FileLength;

    public static HashSet<int> m_CamModules = new HashSet<int>();
    public static HashSet<int> m_OpenCamMenus = new HashSet<int>();

    public static List<(uint, ulong, long)> m_ModuleMessages = new List<(uint, ulong, long)>();
    public static HMENU__* m_hPluginsMenu;
    public static HMENU__* m_PopupMenu;
    public static Point m_PopupPoint;
    public static HWND__* m_PopupOwner;
    /// <summary>
    /// What Engine.IsEngineWindowsShow answered during the last engine dialog, menu or module message.
    /// </summary>
    public static bool m_bEngineWindowsShow;

    private static long m_LastHandle = 0x1000;
    private static uint m_LastError;
    private static Dictionary<IntPtr, List<CMenuItem>> m_Menus = new Dictionary<IntPtr, List<CMenuItem>>();
    private static Dictionary<IntPtr, CWindow> m_Windows = new Dictionary<IntPtr, CWindow>();
    private static Dictionary<IntPtr, string> m_NamedHandles = new Dictionary<IntPtr, string>();

    /// <summary>
    /// Plays a channel in a new graph, with its flat, level-ordered sub-channel list; a null name
    /// leaves no channel playing.
    /// </summary>
    public static void PlayChannel(string name, int sid, params SubChannelUrl[] subChannels)
    {
        m_pChannel = NewRecord(name, sid);
        m_SubChannels = subChannels;
        m_GraphID++;
    }
    /// <summary>
    /// Opens a TS file for playback; a null channel name gives a file without a channel.
    /// </summary>
    public static void OpenTsFile(long length, string channelName, int sid)
    {
        m_pTsFileChannel = NewRecord(channelName, sid);
        m_bTsFileOpen = true;
        m_FileLength = length;
        m_Position = 0;
        m_PlaybackState = EPlaybackState.Playing;
    }
    private static TChannelInfoStruct* NewRecord(string name, int sid)
    {
        if (name == null)
            return null;
        var c = (TChannelInfoStruct*)Marshal.AllocHGlobal(sizeof(TChannelInfoStruct));
        *c = default(TChannelInfoStruct);
        for (int i = 0; i < name.Length && i < 63; i++)
            c->m_Name[i] = name[i];
        c->m_SID = sid;
        return c;
    }
    private static void NoteEngineWindows(HWND__* wnd)
    {
        m_bEngineWindowsShow = Engine.IsEngineWindowsShow((IntPtr)wnd);
    }

    #region engine
    public static bool Engine_Initialization(HWND__* mainWindow)
    {
        if (m_MainWindow != null)
            return false;
        m_MainWindow = mainWindow;
        return m_bStarted = true;
    }
    public static bool Engine_Finalization()
    {
        bool res = m_MainWindow != null;
        m_MainWindow = null;
        m_bStarted = false;
        return res;
    }
    public static void Engine_Stop()
    {
        m_bStarted = false;
    }
    public static bool Engine_IsStarted()
    {
        return m_bStarted;
    }
    public static bool Engine_ChangingApplicationState(EApplicationState.EEnum state)
    {
        m_ApplicationState = state;
        return m_bStarted;
    }
    public static TChannelInfoStruct* Engine_GetCurrentChannel(int graph)
    {
        return m_pChannel;
    }
    public static HMENU__* Engine_GetPluginsMenu()
    {
        return m_hPluginsMenu;
    }
    /// <summary>
    /// Answers with the number of module messages received so far.
    /// </summary>
    public static long Engine_SendModuleMessage(uint msg, ulong wParam, long lParam)
    {
        m_ModuleMessages.Add((msg, wParam, lParam));
        NoteEngineWindows(m_MainWindow);
        return m_ModuleMessages.Count;
    }
    public static long Engine_SendModuleMessage(uint msg, void* wParam, void* lParam)
    {
        return Engine_SendModuleMessage(msg, (ulong)wParam, (long)lParam);
    }
    public static bool Debug_ShowFilerManagerTree(int graph, HWND__* wnd)
    {
        NoteEngineWindows(wnd);
        return m_pChannel != null && graph == m_GraphID;
    }
    #endregion

    #region audio, video, CAM
    public static void AV_SetVolume(int volume, bool mute)
    {
        m_Volume = volume;
        m_bMute = mute;
    }
    public static void AV_SetSyncRecordMode(bool sync)
    {
        m_bSyncRecord = sync;
    }
    public static int AV_GetRenderSupportedCaps(TAVSettings.ERenderType type)
    {
        int caps;
        m_RenderCaps.TryGetValue(type, out caps);
        return caps;
    }
    /// <summary>
    /// A negative sub-stream asks for the playing channel's sub-channels, which are reported to
    /// the library as a flat list.
    /// </summary>
    public static bool AV_SetChannelSubStream(int subStream, int reserved1, int reserved2)
    {
        if (m_pChannel == null)
            return false;
        if (subStream < 0)
            SubChannelsUrlCollection.FromEngine(m_GraphID, new List<SubChannelUrl>(m_SubChannels));
        return true;
    }
    public static bool Device_CI_OpenMenu(int slot)
    {
        if (!m_CamModules.Contains(slot))
            return false;
        m_OpenCamMenus.Add(slot);
        return true;
    }
    public static void Device_CI_CloseMenu(int slot)
    {
        m_OpenCamMenus.Remove(slot);
    }
    #endregion

    #region playback
    public static void Playback_Pause()
    {
        if (m_PlaybackState == EPlaybackState.Playing)
            m_PlaybackState = EPlaybackState.Paused;
    }
    public static void Playback_Stop()
    {
        m_PlaybackState = EPlaybackState.Stopped;
        m_Position = 0;
    }
    public static bool Playback_First()
    {
        if (m_bTsFileOpen)
            m_Position = 0;
        return m_bTsFileOpen;
    }
    public static bool Playback_Last()
    {
        if (m_bTsFileOpen)
            m_Position = m_FileLength;
        return m_bTsFileOpen;
    }
    public static TChannelInfoStruct* Playback_GetChannelFromTsFile()
    {
        return m_pTsFileChannel;
    }
    #endregion

    #region Win32 menus
    private static CMenuItem MenuItem(HMENU__* menu, int pos)
    {
        return m_Menus[(IntPtr)menu][pos];
    }
    public static HMENU__* CreatePopupMenu()
    {
        var h = (HMENU__*)++m_LastHandle;
        m_Menus[(IntPtr)h] = new List<CMenuItem>();
        return h;
    }
    /// <summary>
    /// A menu handle not in the table throws here, where Win32 returns 0.
    /// </summary>
    public static int AppendMenuW(HMENU__* menu, uint flags, ulong idOrSubMenu, string text)
    {
        m_Menus[(IntPtr)menu].Add(new CMenuItem { m_Flags = flags, m_ID = idOrSubMenu, m_Text = text ?? "" });
        return 1;
    }
    public static int GetMenuItemCount(HMENU__* menu)
    {
        return m_Menus[(IntPtr)menu].Count;
    }
    public static uint GetMenuItemID(HMENU__* menu, int pos)
    {
        CMenuItem item = MenuItem(menu, pos);
        return (item.m_Flags & MF_POPUP) != 0 ? uint.MaxValue : (uint)item.m_ID;
    }
    public static HMENU__* GetSubMenu(HMENU__* menu, int pos)
    {
        CMenuItem item = MenuItem(menu, pos);
        return (item.m_Flags & MF_POPUP) != 0 ? (HMENU__*)item.m_ID : null;
    }
    /// <summary>
    /// By position only. As in Win32, a popup item gives its flags in the low byte and its item
    /// count in the high byte.
    /// </summary>
    public static uint GetMenuState(HMENU__* menu, uint pos, uint flags)
    {
        CMenuItem item = MenuItem(menu, (int)pos);
        if ((item.m_Flags & MF_POPUP) == 0)
            return item.m_Flags;
        return (uint)m_Menus[(IntPtr)item.m_ID].Count << 8 | (item.m_Flags & 0xFF);
    }
    /// <summary>
    /// The flags are ignored and pos is always a position, whereas Win32 takes it as an item ID
    /// unless MF_BYPOSITION is set.
    /// </summary>
    public static int GetMenuStringW(HMENU__* menu, uint pos, char* buf, int max, uint flags)
    {
        string text = MenuItem(menu, (int)pos).m_Text;
        int len = Math.Min(text.Length, max - 1);
        for (int i = 0; i < len; i++)
            buf[i] = text[i];
        buf[len] = '\0';
        return len;
    }
    /// <summary>
    /// Nothing is shown and 0 comes back at once, whereas Win32 shows the menu and waits for the
    /// user to choose an item or dismiss it.
    /// </summary>
    public static int TrackPopupMenu(HMENU__* menu, uint flags, int x, int y, int reserved, HWND__* owner, void* rect)
    {
        m_PopupMenu = menu;
        m_PopupPoint = new Point(x, y);
        m_PopupOwner = owner;
        NoteEngineWindows(owner);
        return 0;
    }
    #endregion

    #region Win32 windows and handles
    public static HWND__* GetParent(HWND__* wnd)
    {
        Control c = Control.FromHandle((IntPtr)wnd);
        return c == null || c.Parent == null ? null : (HWND__*)c.Parent.Handle;
    }
    /// <summary>
    /// Each call gives a new handle; ERROR_ALREADY_EXISTS tells that a handle of that name is open.
    /// </summary>
    public static void* CreateMutexW(void* attributes, int initialOwner, string name)
    {
        // Handles live only in this process, so a second call here reports ERROR_ALREADY_EXISTS,
        // but another process would not see the name as Win32 lets it. A null name also counts as
        // a name, whereas an unnamed Win32 mutex never reports it.
        m_LastError = m_NamedHandles.ContainsValue(name) ? 183u : 0u;
        var h = (IntPtr)(++m_LastHandle);
        m_NamedHandles[h] = name;
        return (void*)h;
    }
    /// <summary>
    /// Only CreateMutexW sets this value here, while in Win32 many calls set the last error.
    /// </summary>
    public static uint GetLastError()
    {
        return m_LastError;
    }
    public static int CloseHandle(void* handle)
    {
        return m_NamedHandles.Remove((IntPtr)handle) ? 1 : 0;
    }
    /// <summary>
    /// No window class is used: the window starts with no handler, so SendMessageW answers 0 until
    /// one is set. A Win32 STATIC window already has its class's procedure.
    /// </summary>
    public static HWND__* CreateWindowExW(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, HWND__* parent, HMENU__* menu, void* instance, void* param)
    {
        var h = (HWND__*)++m_LastHandle;
        m_Windows[(IntPtr)h] = new CWindow { m_Class = className, m_Name = windowName };
        return h;
    }
    /// <summary>
    /// Sets the window's message handler (GWLP_WNDPROC) and returns the previous one.
    /// </summary>
    public static long SetWindowLongPtrW(HWND__* wnd, int index, long value)
    {
        // The index is ignored and always means the handler, unlike Win32, where other indexes set
        // other window data.
        CWindow w = m_Windows[(IntPtr)wnd];
        long old = (long)w.m_WndProc;
        w.m_WndProc = (IntPtr)value;
        return old;
    }
    public static HWND__* FindWindowW(string className, string windowName)
    {
        foreach (var w in m_Windows)
            if ((className == null || w.Value.m_Class == className) && (windowName == null || w.Value.m_Name == windowName))
                return (HWND__*)w.Key;
        return null;
    }
    public static long SendMessageW(HWND__* wnd, uint msg, ulong wParam, long lParam)
    {
        CWindow w;
        if (!m_Windows.TryGetValue((IntPtr)wnd, out w) || w.m_WndProc == IntPtr.Zero)
            return 0;
        return Marshal.GetDelegateForFunctionPointer<CProgDvbCommandWindow.CWndProc>(w.m_WndProc)(wnd, msg, wParam, lParam);
    }
    /// <summary>
    /// Always 0, with none of the default handling Win32 gives.
    /// </summary>
    public static long DefWindowProcW(HWND__* wnd, uint msg, ulong wParam, long lParam)
    {
        return 0;
    }
    public static int DestroyWindow(HWND__* wnd)
    {
        return m_Windows.Remove((IntPtr)wnd) ? 1 : 0;
    }
    #endregion
}
