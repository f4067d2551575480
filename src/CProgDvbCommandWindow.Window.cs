namespace ProgDvbEngine
{
    public partial class CProgDvbCommandWindow
    {
        internal unsafe delegate long CWndProc(ProgDvb.HWND__* wnd, uint msg, ulong wParam, long lParam);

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
