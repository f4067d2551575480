/*
 * Text, UTC time and duration passed with a graph to Engine.OnRequstLcdInfo handlers.
 */
using System;

namespace ProgDvbEngine
{
    public class LcdSomeFields
    {
        public string m_Text;
        public DateTime m_UtcTime;
        public TimeSpan m_Duration;
    }
}
