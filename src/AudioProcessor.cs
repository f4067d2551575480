/*
 * Holds flags for an audio processor's presence and its equalizer, spectrum and Agc state;
 * Equalizer and Spectrum have no members.
 */
namespace ProgDvbEngine
{
    public class AudioProcessor 
    {

        public class Settings
        {
            public bool bIsPressent;
            public bool bEqualizerEnabled;
            public bool bSpectrumEnabled;
            public bool bAgcEnabled;

        }
        public class Equalizer
        {
        }
        public class Spectrum
        {
        }
    }
}
