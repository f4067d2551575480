/*
 * Tests how command lines become "cmd@arg" strings, recorded in order by CActionList, and how a
 * second command window hands its commands to the first. Also covers how a flat list of
 * sub-channel URLs with levels becomes a tree with owner links. Further checks cover filter
 * comparison, mapping an IPv4 address to an interface ID, and when a channel text counts as a
 * clip.
 */
using System;
using System.Collections.Generic;
using System.Net;
using BaseTypes;
using ProgDvbEngine;
using Xunit;

public class CActionList : IActionListInfo
{
    /// <summary>
    /// Keeps every received command in arrival order so the tests can compare the whole sequence.
    /// </summary>
    public List<string> m_Commands = new List<string>();

    public void ExecCmdLine(string s)
    {
        m_Commands.Add(s);
    }
}

public class CommandAndDataTests
{
    [Fact]
    public void CommandLineSplitsAtSlashesAndFirstColon()
    {
        var list = new CActionList();
        Engine.SetActionListInfo(list);
        // Only the first colon splits, so "/a:1:2" gives "a@1:2". The segment runs to the next
        // slash, so "b " keeps its space, "/c:" gives "c@", and "prog.exe " is dropped.
        CProgDvbCommandWindow.ParseCommandLine("prog.exe /a:1:2/b /c:");
        // With no slash there is no command, so nothing is added.
        CProgDvbCommandWindow.ParseCommandLine("no commands");
        Assert.Equal(new[] { "a@1:2", "b ", "c@" }, list.m_Commands);
    }

    [Fact]
    public void SecondCopyHandsItsCommandLineToTheFirst()
    {
        var list = new CActionList();
        Engine.SetActionListInfo(list);
        // The first window's own "/never" never reaches the list.
        using (var first = new CProgDvbCommandWindow("first.exe /never"))
        {
            Assert.False(CProgDvbCommandWindow.m_bSecondCopyPressent);
            using (var second = new CProgDvbCommandWindow("x.exe /a:1/b"))
                Assert.True(CProgDvbCommandWindow.m_bSecondCopyPressent);
            // A copy with no commands still hands over one empty command "".
            using (var third = new CProgDvbCommandWindow("x.exe"))
            {
            }
        }
        Assert.Equal(new[] { "a@1", "b", "" }, list.m_Commands);
    }

    private static SubChannelUrl Url(string caption, int level)
    {
        return new SubChannelUrl { m_Caption = caption, m_Level = level };
    }

    [Fact]
    public void SubChannelsArriveAsATree()
    {
        CGraph graph = null;
        SubChannelsUrlCollection got = null;
        Engine.OnUpdateSubChannelsUrls = (g, c) => { graph = g; got = c; };
        try
        {
            // With no channel, the update fails and the handler is never called.
            Module1.PlayChannel(null, 0);
            Assert.False(AV.UpdateChannelStreamList());
            Assert.Null(got);

            // Each URL becomes a child of the nearest earlier URL one level lower, giving A(B(C),
            // D) and E.
            Module1.PlayChannel("Web", 1, Url("A", 0), Url("B", 1), Url("C", 2), Url("D", 1), Url("E", 0));
            Assert.True(AV.UpdateChannelStreamList());
            Assert.Equal(Module1.m_GraphID, graph.GetID());
            Assert.Equal(new[] { "A", "E" }, got.m_SubChannels.ConvertAll(u => u.m_Caption));
            SubChannelUrl a = got.m_SubChannels[0];
            Assert.Equal(new[] { "B", "D" }, a.m_Childs.ConvertAll(u => u.m_Caption));
            Assert.Equal("C", a.m_Childs[0].m_Childs[0].m_Caption);
            Assert.Same(a, a.m_Childs[1].m_Owner);
            Assert.Same(a.m_Childs[0], a.m_Childs[0].m_Childs[0].m_Owner);
            Assert.True(got.IsMoreOneItemPressent());

            Module1.PlayChannel("Web", 1, Url("A", 0), Url("B", 1), Url("C", 2));
            AV.UpdateChannelStreamList();
            // A single chain, one item per level, does not count as more than one item.
            Assert.False(got.IsMoreOneItemPressent());
            Module1.PlayChannel("Web", 1, Url("A", 0), Url("B", 1), Url("C", 1));
            AV.UpdateChannelStreamList();
            // B and C as siblings under A count.
            Assert.True(got.IsMoreOneItemPressent());
        }
        finally
        {
            // The handler is static; resetting it keeps later tests from calling this closure.
            Engine.OnUpdateSubChannelsUrls = null;
        }
    }

    [Fact]
    public void FilterCompareByNameElseByBothIdHalves()
    {
        var a = new AV.CDsFilterInfo { m_Name = "Audio Render", m_ID = new CDsFilterID { m_IDLo = 1, m_IDHi = 2 } };
        var b = new AV.CDsFilterInfo { m_Name = "AUDIO render", m_ID = new CDsFilterID { m_IDLo = 3, m_IDHi = 4 } };
        // Both names are set, so they are compared ignoring case and the differing IDs do not
        // matter.
        Assert.True(a.Compare(b));
        b.m_Name = "Other";
        b.m_ID = a.m_ID;
        Assert.False(a.Compare(b));
        b.m_Name = null;
        // With one name null, comparison falls back to the IDs, and here both halves match.
        Assert.True(a.Compare(b));
        b.m_ID = new CDsFilterID { m_IDLo = 1, m_IDHi = 5 };
        // Differing only in m_IDHi is enough to fail.
        Assert.False(a.Compare(b));
        Assert.Equal("", AV.GetFilterName(default(EDsFilterType), a.m_ID.m_IDLo));
    }

    [Fact]
    public void NetworkInterfaceIdAndClipAreAsWritten()
    {
        Assert.Equal(new[] { IPAddress.Any }, NetFunctions.GetIPInterfaces());
        // The octets 192,168,1,2 form 0xC0A80102 in big-endian order; an IPv6 address gives 0.
        Assert.Equal(0xC0A80102u, NetFunctions.GetIDFromNetInterfaceIP(IPAddress.Parse("192.168.1.2")));
        Assert.Equal(0u, NetFunctions.GetIDFromNetInterfaceIP(IPAddress.IPv6Loopback));

        var info = new ChannelTextInfo();
        // IsClip is false only while both size and duration are zero.
        Assert.False(info.IsClip());
        info.m_ContectSize = 10;
        Assert.True(info.IsClip());
        info.m_ContectSize = 0;
        info.m_ContectDuration = TimeSpan.FromSeconds(1);
        Assert.True(info.IsClip());
    }
}
