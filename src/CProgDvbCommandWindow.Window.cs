/*
 * Lets only the first copy keep a command window: the constructor opens a named mutex and, if it
 * already exists, sends the command line as WM_COPYDATA to the window of the same title. Otherwise
 * it creates that window and routes its messages to WndProc, which hands each copied string to
 * ParseCommandLine. Dispose destroys the window and closes the mutex handle.
 */
using System.Runtime.InteropServices;

namespace ProgDvbEngine
{
    /// <summary>
    /// One command window per running copy. A later copy finds the first by the named check handle and
    /// hands its command line to the first copy's window instead of making a window of its own.
    /// </summary>
    public partial class CProgDvbCommandWindow
    {
        internal unsafe delegate long CWndProc(ProgDvb.HWND__* wnd, uint msg, ulong wParam, long lParam);

        private const string CheckName = "TvEngineCommandWindow";
        private const uint WM_COPYDATA = 0x004A;
        private const uint ERROR_ALREADY_EXISTS = 183;
        private const int GWLP_WNDPROC = -4;
        private static unsafe CWndProc m_WndProc = WndProc; // kept alive while the window has it

        public unsafe CProgDvbCommandWindow(string cmdLine)
        {
            m_hCheckHandle = Module1.CreateMutexW(null, 0, CheckName);
            // GetLastError is read straight after CreateMutexW, before any other call can change
            // it.
            m_bSecondCopyPressent = Module1.GetLastError() == ERROR_ALREADY_EXISTS;
            if (m_bSecondCopyPressent)
            {
                fixed (char* p = cmdLine)
                {
                    ProgDvb.tagCOPYDATASTRUCT data;
                    data.dwData = 0;
                    // The size includes the terminating null that fixed gives after the string, so
                    // "ab" is (2+1)*2 = 6 bytes.
                    data.cbData = (uint)(cmdLine.Length + 1) * sizeof(char);
                    data.lpData = p;
                    Module1.SendMessageW(Module1.FindWindowW(null, CheckName), WM_COPYDATA, 0, (long)&data);
                }
                return;
            }
            m_hHwnd = Module1.CreateWindowExW(0, "STATIC", CheckName, 0, 0, 0, 0, 0, null, null, null, null);
            Module1.SetWindowLongPtrW(m_hHwnd, GWLP_WNDPROC, (long)Marshal.GetFunctionPointerForDelegate(m_WndProc));
        }

        private static unsafe long WndProc(ProgDvb.HWND__* wnd, uint msg, ulong wParam, long lParam)
        {
            if (msg != WM_COPYDATA)
                return Module1.DefWindowProcW(wnd, msg, wParam, lParam);
            // The string ends at the first null, so it relies on the terminator that was sent.
            // Returning 1 marks the message as handled.
            ParseCommandLine(new string((char*)((ProgDvb.tagCOPYDATASTRUCT*)lParam)->lpData), true);
            return 1;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_hHwnd != null)
            {
                Module1.DestroyWindow(m_hHwnd);
                m_hHwnd = null;
            }
            if (m_hCheckHandle != null)
            {
                Module1.CloseHandle(m_hCheckHandle);
                m_hCheckHandle = null;
            }
        }
    }
}
