/*
 * Tests that TS file playback commands move Module1's state and position, and that a CAM menu
 * opens only on a slot holding a module. Also reads a built Win32 menu back as a CPluginMenuItem
 * tree with its flags. A menu click and a popup are checked to reach the engine and mark its
 * windows as shown.
 */
using System;
using System.Windows.Forms;
using ProgDvbEngine;
using Xunit;

public class PlaybackAndMenuTests
{
    [Fact]
    public void TsFilePlaybackMovesTheEngine()
    {
        // File length 1000, so NavToEnd goes to 1000 and NavToBegin back to 0.
        Module1.OpenTsFile(1000, "Recorded", 33);
        Playback.Pause();
        Assert.Equal(Module1.EPlaybackState.Paused, Module1.m_PlaybackState);
        Assert.True(Playback.NavToEnd());
        Assert.Equal(1000, Module1.m_Position);
        Assert.True(Playback.NavToBegin());
        Assert.Equal(0, Module1.m_Position);
        Playback.Stop();
        Assert.Equal(Module1.EPlaybackState.Stopped, Module1.m_PlaybackState);
        Assert.Equal("Recorded", Playback.GetTsFileChannel().m_Name);
        Assert.Equal(33, Playback.GetTsFileChannel().m_SID);

        Module1.OpenTsFile(10, null, 0);
        // A file with no channel name gives no channel.
        Assert.Null(Playback.GetTsFileChannel());
    }

    [Fact]
    public void CamMenuOpensOnlyOnASlotWithAModule()
    {
        Module1.m_CamModules.Add(1);
        Assert.True(CI.OpenMenu(1));
        Assert.Contains(1, Module1.m_OpenCamMenus);
        // Slot 2 has no module, so nothing is opened or recorded.
        Assert.False(CI.OpenMenu(2));
        Assert.DoesNotContain(2, Module1.m_OpenCamMenus);
        CI.CloseMenu(1);
        Assert.DoesNotContain(1, Module1.m_OpenCamMenus);
    }

    [Fact]
    public unsafe void PluginsMenuTreeReadsTheEngineMenu()
    {
        Module1.m_hPluginsMenu = null;
        // With no plugins menu, there is no tree.
        Assert.Null(CPluginMenuItem.GetPluginsMenuTree());

        ProgDvb.HMENU__* sub = Module1.CreatePopupMenu();
        // 0x1008 sets MF_DEFAULT and MF_CHECKED; 0x800 is a separator, 0x2 disabled, 0x1 grayed.
        Module1.AppendMenuW(sub, 0x1008, 21, "Checked default");
        Module1.AppendMenuW(sub, 0x800, 0, null);
        Module1.AppendMenuW(sub, 0x2, 22, "Disabled");
        Module1.AppendMenuW(sub, 0x1, 23, "Grayed");
        for (int i = 0; i < 4; i++)
            Module1.AppendMenuW(sub, 0, (ulong)(30 + i), "More");
        ProgDvb.HMENU__* menu = Module1.CreatePopupMenu();
        Module1.AppendMenuW(menu, 0, 10, "Plugin");
        // 0x10 is the Win32 popup flag, so the submenu handle goes in the ID argument.
        Module1.AppendMenuW(menu, 0x10, (ulong)sub, "Sub menu");
        Module1.m_hPluginsMenu = menu;

        CPluginMenuItem tree = CPluginMenuItem.GetPluginsMenuTree();
        Assert.Equal(2, tree.m_SubItems.Length);
        Assert.Equal("Plugin", tree.m_SubItems[0].m_Capttion);
        Assert.Equal(10, tree.m_SubItems[0].m_ID);
        // An item without a submenu keeps m_SubItems null.
        Assert.Null(tree.m_SubItems[0].m_SubItems);
        CPluginMenuItem popup = tree.m_SubItems[1];
        Assert.Equal("Sub menu", popup.m_Capttion);
        Assert.False(popup.m_bSeparator || popup.m_bDefault || popup.m_bChecked);
        Assert.Equal(8, popup.m_SubItems.Length);
        CPluginMenuItem[] items = popup.m_SubItems;
        Assert.True(items[0].m_bChecked && items[0].m_bDefault && !items[0].m_bDisabled);
        Assert.Equal(21, items[0].m_ID);
        Assert.True(items[1].m_bSeparator && !items[1].m_bChecked);
        Assert.Equal("", items[1].m_Capttion);
        // Disabled and grayed are separate bits and are not merged.
        Assert.True(items[2].m_bDisabled && !items[2].m_bGrayed);
        Assert.True(items[3].m_bGrayed && !items[3].m_bDisabled);
    }

    [Fact]
    public unsafe void MenuClickAndPopupReachTheEngine()
    {
        using (var main = new Form())
        {
            Engine.Initialization(main.Handle, null);
            try
            {
                Module1.m_hPluginsMenu = null;
                // With no plugins menu, no popup is tracked.
                Assert.False(Engine.TrackPopupMenu(main.Handle, 3, 4));

                CPluginMenuItem.MenuClick(11);
                // The menu ID travels as wParam, with lParam 0.
                Assert.Equal(((uint)EDLLMsgs.WM_COMMAND, 11ul, 0L), Module1.m_ModuleMessages[Module1.m_ModuleMessages.Count - 1]);
                Assert.True(Module1.m_bEngineWindowsShow);

                Module1.m_hPluginsMenu = Module1.CreatePopupMenu();
                Module1.m_bEngineWindowsShow = false;
                Assert.True(Engine.TrackPopupMenu(main.Handle, 30, 40));
                Assert.True(Module1.m_PopupMenu == Module1.m_hPluginsMenu);
                Assert.Equal(new System.Drawing.Point(30, 40), Module1.m_PopupPoint);
                Assert.Equal(main.Handle, (IntPtr)Module1.m_PopupOwner);
                Assert.True(Module1.m_bEngineWindowsShow);
            }
            finally
            {
                Engine.Finalization();
            }
        }
    }
}
