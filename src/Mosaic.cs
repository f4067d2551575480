/*
 * Outcome codes passed with each image to Engine.OnMosaicImageReceive.
 */
namespace ProgDvbEngine
{
    public class Mosaic
    {
        public enum EResult
        {
            OK,
            Error,
            Crypted,
            Impossible
        }
    }
}
