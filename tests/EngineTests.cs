/*
 * Tests the engine lifecycle from Initialization to Finalization, and which window handles count
 * as engine windows. Also checks that volume, sync record mode and renderer caps reach Module1,
 * how the current channel is read, the WM_USER round trip, and version formatting. The tests share
 * static engine state, so parallel test runs are turned off for the assembly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BaseTypes;
using ProgDvbEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Has no members; the test only checks that the same instance is kept.
/// </summary>
public class CSyncController : ISyncController
{
}

public class EngineTests
{
    [Fact]
    public void StartKeepsMainWindowAndStopEndsIt()
    {
        using (var main = new Form())
        {
            var sync = new CSyncController();
            Assert.True(Engine.Initialization(main.Handle, sync));
            Assert.True(Engine.IsStarted());
            Assert.Equal(main.Handle, Engine.m_MainWindow);
            Assert.Same(sync, Engine.m_pSyncControl);
            // A state change is accepted while the engine is started, and stored as the matching
            // EApplicationState value.
            Assert.True(Engine.ChangingApplicationState((EApplicationState2)2));
            Assert.Equal((EApplicationState.EEnum)2, Module1.m_ApplicationState);

            Engine.Stop();
            Assert.False(Engine.IsStarted());
            // After Stop, state changes are refused.
            Assert.False(Engine.ChangingApplicationState((EApplicationState2)3));
            Assert.True(Engine.Finalization());
            // Finalization succeeds once; a second call returns false.
            Assert.False(Engine.Finalization());
        }
    }

    [Fact]
    public void EngineWindowsAreThoseOfNoOpenForm()
    {
        using (var main = new Form())
        using (var other = new Form())
        {
            var child = new Button();
            main.Controls.Add(child);
            main.Show();
            other.Show();
            Engine.Initialization(main.Handle, null);
            try
            {
                Assert.False(Engine.IsEngineWindowsShow(main.Handle));
                Assert.False(Engine.IsEngineWindowsShow(child.Handle));
                Assert.False(Engine.IsEngineWindowsShow(other.Handle));
                // Only a handle belonging to none of the open forms or their controls counts as an
                // engine window.
                Assert.True(Engine.IsEngineWindowsShow(new IntPtr(0x7654321)));

                Module1.PlayChannel("Channel", 1);
                // The tree opens only for the graph of the playing channel; the next ID fails at
                // 445.
                Assert.True(ProgDvbEngine.Debug.ShowFilerManagerTree(new CGraph(Module1.m_GraphID), main.Handle));
                Assert.True(Module1.m_bEngineWindowsShow);
                Assert.False(ProgDvbEngine.Debug.ShowFilerManagerTree(new CGraph(Module1.m_GraphID + 1), main.Handle));
                // Even with the flag set, the main window is still not an engine window.
                Assert.False(Engine.IsEngineWindowsShow(main.Handle));
            }
            finally
            {
                // Runs even on failure, so engine state does not leak into other tests.
                Engine.Finalization();
            }
        }
    }

    [Fact]
    public void VolumeSyncRecordAndRendererCapsReachTheEngine()
    {
        // The second argument is the mute state; the volume is stored as given.
        AV.SetVolume2(40, true);
        Assert.Equal(40, Module1.m_Volume);
        Assert.True(Module1.m_bMute);
        AV.SetVolume2(7, false);
        Assert.False(Module1.m_bMute);

        AV.SetSyncRecordMode(true);
        Assert.True(Module1.m_bSyncRecord);
        AV.SetSyncRecordMode(false);
        Assert.False(Module1.m_bSyncRecord);

        // Caps value 5 reads as Supported plus ColorProfiler; a render type with no entry reads as
        // NotSupported.
        Module1.m_RenderCaps[(ProgDvbEngine.TAVSettings.ERenderType)AV.ERenderType.VRT_EVR] = 5;
        Assert.Equal(AV.EVideoRenderCaps.VRC_Supported | AV.EVideoRenderCaps.VRC_ColorProfiler, AV.GetRenderSupportedCaps(AV.ERenderType.VRT_EVR));
        Assert.Equal(AV.EVideoRenderCaps.VRC_NotSupported, AV.GetRenderSupportedCaps(AV.ERenderType.VRT_Alex));
    }

    [Fact]
    public void CurrentChannelComesFromTheEngineRecord()
    {
        Module1.PlayChannel(null, 0);
        // A record with no name yields no channel.
        Assert.Null(Engine.GetCurrentChannel());
        Module1.PlayChannel("News 24", 1025);
        Channel c = Engine.GetCurrentChannel();
        Assert.Equal("News 24", c.m_Name);
        Assert.Equal(1025, c.m_SID);
    }

    [Fact]
    public void WmUserReachesTheEngineAndItsAnswerComesBack()
    {
        IntPtr answer = Engine.SendWmUser(new IntPtr(5), new IntPtr(-7));
        // wParam is kept unsigned and lParam signed, so -7 arrives unchanged.
        Assert.Equal(((uint)EDLLMsgs.WM_USER, 5ul, -7L), Module1.m_ModuleMessages.Last());
        // The answer equals the number of messages recorded so far, including this one.
        Assert.Equal(Module1.m_ModuleMessages.Count, answer.ToInt32());
    }

    [Fact]
    public void VersionAsStringKeepsLeadingZeroDigits()
    {
        Assert.Equal("1.23", Engine.VersionAsString(123, 100));
        Assert.Equal("2.05", Engine.VersionAsString(205, 100));
        // The expected text is fixed by these cases: 1234 with 10 gives "1.234".
        Assert.Equal("1.234", Engine.VersionAsString(1234, 10));
        Assert.Equal("3.007", Engine.VersionAsString(3007, 1000));
    }
}
