/*
 * Opens the engine's filter tree view for a graph under a given owner window, counting the call in
 * Engine.m_ShowWindowCounter while it runs.
 */
using System;
using System.Runtime.InteropServices;

namespace ProgDvbEngine
{
    public struct Debug
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ShowFilerManagerTree(CGraph gr, IntPtr wnd)
        {
            Engine.m_ShowWindowCounter++;
            bool bres = Module1.Debug_ShowFilerManagerTree(gr.GetID(), (ProgDvb.HWND__*)wnd.ToPointer());
            Engine.m_ShowWindowCounter--;
            return bres;
        }
    }
}
