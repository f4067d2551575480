// Does the caller's part: a main window, the command window and an action list that prints each
// command, the engine stand-in set up as a running engine would be, then each call in turn.
using System;
using System.Net;
using System.Windows.Forms;
using BaseTypes;
using ProgDvbEngine;

/// <summary>
/// Program is both the action list that receives parsed commands and the sync controller passed to
/// Engine.Initialization.
/// </summary>
class Program : IActionListInfo, ISyncController
{
    /// <summary>
    /// Only prints the command, so the console shows exactly what the parsing produced.
    /// </summary>
    public void ExecCmdLine(string s)
    {
        Console.WriteLine("  command: " + s);
    }

    /// <summary>
    /// Prints the tree depth first, adding two spaces per level; a null array counts as empty,
    /// because items without a submenu have null m_SubItems.
    /// </summary>
    static void PrintTree(CPluginMenuItem[] items, string indent)
    {
        foreach (CPluginMenuItem i in items ?? new CPluginMenuItem[0])
        {
            Console.WriteLine("{0}{1} (ID {2}{3})", indent, i.m_Capttion, i.m_ID, i.m_bChecked ? ", checked" : "");
            PrintTree(i.m_SubItems, indent + "  ");
        }
    }

    /// <summary>
    /// Same walk for sub-channels; a null m_Childs list counts as empty.
    /// </summary>
    static void PrintTree(System.Collections.Generic.List<SubChannelUrl> urls, string indent)
    {
        foreach (SubChannelUrl u in urls ?? new System.Collections.Generic.List<SubChannelUrl>())
        {
            Console.WriteLine(indent + u.m_Caption);
            PrintTree(u.m_Childs, indent + "  ");
        }
    }

    /// <summary>
    /// Windows Forms windows are created on this thread, which needs a single-threaded apartment.
    /// </summary>
    [STAThread]
    static unsafe void Main(string[] args)
    {
        var program = new Program();
        var main = new Form();
        main.Show();
        Engine.SetActionListInfo(program);
        Console.WriteLine("started: {0}, IsStarted: {1}", Engine.Initialization(main.Handle, program), Engine.IsStarted());
        var commandWindow = new CProgDvbCommandWindow(Environment.CommandLine);
        Console.WriteLine("own arguments:");
        // Args exclude the program name, so joined arguments that start with "/" are split into
        // commands directly; text before the first slash is dropped.
        CProgDvbCommandWindow.ParseCommandLine(string.Join(" ", args));

        // what a running engine has: a playing channel with sub-channels, a CAM module, a plugin menu
        Module1.PlayChannel("Example TV", 101, new SubChannelUrl { m_Caption = "HD", m_Level = 0 },
            new SubChannelUrl { m_Caption = "HD audio 1", m_Level = 1 }, new SubChannelUrl { m_Caption = "HD audio 2", m_Level = 1 },
            new SubChannelUrl { m_Caption = "SD", m_Level = 0 });
        Module1.m_CamModules.Add(0);
        Module1.m_RenderCaps[(TAVSettings.ERenderType)AV.ERenderType.VRT_EVR] = 3;
        Module1.m_hPluginsMenu = Module1.CreatePopupMenu();
        Module1.AppendMenuW(Module1.m_hPluginsMenu, 0, 501, "Plugin settings");
        // 0x8 is MF_CHECKED, so item 502 prints as checked.
        Module1.AppendMenuW(Module1.m_hPluginsMenu, 0x8, 502, "Plugin enabled");

        // The enum has no named members, so the state is given as a cast number.
        Console.WriteLine("ChangingApplicationState: " + Engine.ChangingApplicationState((EApplicationState2)1));
        AV.SetVolume2(75, true);
        Console.WriteLine("volume {0}, mute {1}", Module1.m_Volume, Module1.m_bMute);
        AV.SetSyncRecordMode(true);
        Console.WriteLine("sync record: " + Module1.m_bSyncRecord);
        Console.WriteLine("EVR caps: " + AV.GetRenderSupportedCaps(AV.ERenderType.VRT_EVR));
        // The names differ only in case and the IDs differ. Compare matches names without regard
        // to case whenever both are set, so this prints True.
        var filter = new AV.CDsFilterInfo { m_Name = "Audio Renderer", m_ID = new CDsFilterID() };
        Console.WriteLine("same filter: " + filter.Compare(new AV.CDsFilterInfo { m_Name = "AUDIO RENDERER", m_ID = new CDsFilterID { m_IDLo = 9 } }));
        Channel ch = Engine.GetCurrentChannel();
        Console.WriteLine("current channel: {0} (SID {1})", ch.m_Name, ch.m_SID);
        Module1.OpenTsFile(5000, "Recorded TV", 202);
        Playback.Pause();
        // Arguments are evaluated left to right, so NavToEnd has already moved the position to the
        // file length 5000 when m_Position is read.
        Console.WriteLine("TS file: {0}, {1} at {2}, channel {3}", Playback.NavToEnd(), Module1.m_PlaybackState, Module1.m_Position, Playback.GetTsFileChannel().m_Name);
        Console.WriteLine("CAM menu slot 0: {0}, slot 1: {1}", CI.OpenMenu(0), CI.OpenMenu(1));
        CI.CloseMenu(0);
        Console.WriteLine("plugins menu:");
        PrintTree(CPluginMenuItem.GetPluginsMenuTree().m_SubItems, "     ");
        CPluginMenuItem.MenuClick(502);
        // MenuClick records a WM_COMMAND carrying ID 502, which is the last message in the list.
        Console.WriteLine("click reached the engine: " + Module1.m_ModuleMessages[Module1.m_ModuleMessages.Count - 1]);
        Console.WriteLine("popup shown: {0} at {1}", Engine.TrackPopupMenu(main.Handle, 10, 20), Module1.m_PopupPoint);
        Console.WriteLine("engine windows: main {0}, other {1}, during the filter tree {2}", Engine.IsEngineWindowsShow(main.Handle),
            Engine.IsEngineWindowsShow(new IntPtr(0x7654321)), ProgDvbEngine.Debug.ShowFilerManagerTree(new CGraph(Module1.m_GraphID), main.Handle) && Module1.m_bEngineWindowsShow);
        Console.WriteLine("WM_USER answer: " + Engine.SendWmUser(new IntPtr(1), new IntPtr(2)));
        Console.WriteLine("another copy:");
        new CProgDvbCommandWindow("other.exe /channel:Example TV/fullscreen").Dispose();
        Console.WriteLine("sub-channels:");
        // The handler must be set before UpdateChannelStreamList. Levels 0,1,1,0 arrive as HD with
        // two audio children, then SD.
        Engine.OnUpdateSubChannelsUrls = (g, c) => PrintTree(c.m_SubChannels, "     ");
        AV.UpdateChannelStreamList();
        Console.WriteLine("version: {0} {1}", Engine.VersionAsString(123, 100), Engine.VersionAsString(1234, 10));
        Console.WriteLine("interface ID of 10.0.0.1: " + NetFunctions.GetIDFromNetInterfaceIP(IPAddress.Parse("10.0.0.1")));
        // A nonzero duration alone is enough for IsClip to return true.
        Console.WriteLine("clip: " + new ChannelTextInfo { m_ContectDuration = TimeSpan.FromMinutes(3) }.IsClip());

        commandWindow.Dispose();
        Engine.Stop();
        // IsStarted is read before Finalization runs; Stop has already cleared it.
        Console.WriteLine("after Stop IsStarted: {0}, Finalization: {1}", Engine.IsStarted(), Engine.Finalization());
    }
}
