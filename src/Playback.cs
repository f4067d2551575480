/*
 * Static playback controls that forward straight to the native Module1 layer; NavToEnd and
 * NavToBegin map to the native last and first calls and return their success flag.
 */
using System.Runtime.InteropServices;
using BaseTypes;

namespace ProgDvbEngine
{
    public struct Playback
    {
        /// <summary>
        /// Паузит дисплей контрол
        /// </summary>
        public static void Pause()
        {
            Module1.Playback_Pause();
        }


        /// <summary>
        /// Fullstop
        /// </summary>
        public static void Stop()
        {
            Module1.Playback_Stop();
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool NavToEnd()
        {
            return Module1.Playback_Last();
        }



        [return: MarshalAs(UnmanagedType.U1)]
        public static bool NavToBegin()
        {
            return Module1.Playback_First();
        }
        public static unsafe Channel GetTsFileChannel()
        {
            var c = Module1.Playback_GetChannelFromTsFile();
            // Returns null when the native side reports no channel; otherwise converts it the same
            // way as Engine.GetCurrentChannel.
            if (c == null)
                return null;
            return BaseTypes2Engine.Channel_FromEngine(c);
        }
    }
}
