/*
 * OpenMenu and CloseMenu forward a slot number to the native device layer. The three static
 * delegate fields are where callers hook menu updates, per-slot status text and input requests;
 * each is null until assigned.
 */
using System.Runtime.InteropServices;

namespace ProgDvbEngine
{
    public class CI
    {
        public delegate void COnUpdateMenu(CIMenu menu);
        public delegate void COnStatusText(int slot, ECamSlotStatus state, string text);
        public delegate void COnRequestInput(int slot, [MarshalAs(UnmanagedType.U1)] bool Blind, int length);

        public static COnUpdateMenu OnUpdateMenu;
        public static COnStatusText OnStatusText;
        public static COnRequestInput OnRequestInput;
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool OpenMenu(int slot) { return Module1.Device_CI_OpenMenu(slot); }
        public static void CloseMenu(int slot) { Module1.Device_CI_CloseMenu(slot); }
    }
}
