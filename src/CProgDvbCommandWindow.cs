/*
 * Splits a command line into slash-prefixed commands and passes each to the registered action
 * list, after turning the first colon of each command into '@'.
 */
using System;
using System.Runtime.InteropServices;

namespace ProgDvbEngine
{
    public partial class CProgDvbCommandWindow : IDisposable
    {
        internal static unsafe void* m_hCheckHandle;
        internal unsafe ProgDvb.HWND__* m_hHwnd;
        internal static bool m_bSecondCopyPressent;

        public static void ParseCommandLine(string s)
        {
            ParseCommandLine(s, false);
        }

        internal static void ParseCommandLine(string s, [MarshalAs(UnmanagedType.U1)] bool is_external)
        {
            // Text before the first slash is dropped. For "x /ch:5 /mute", the action list runs
            // "ch@5 " (trailing space kept) and then "mute". A string with no slash runs nothing
            // unless is_external is set, in which case one empty command is sent.
            int pos = s.IndexOf('/');
            if (pos < 0)
            {
                if (is_external && Engine.GetActionListInfo() != null)
                    Engine.GetActionListInfo().ExecCmdLine("");
                return;
            }

            while (pos >= 0)
            {
                s = s.Substring(pos + 1);
                pos = s.IndexOf('/');
                string cmd = pos >= 0 ? s.Substring(0, pos) : s;

                int colon = cmd.IndexOf(':');
                if (colon >= 0)
                    cmd = cmd.Substring(0, colon) + "@" + cmd.Substring(colon + 1);

                if (Engine.GetActionListInfo() != null)
                    Engine.GetActionListInfo().ExecCmdLine(cmd);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
