using System;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Property page of an LED display (LEDInfo): on and off colors, text size and font.
    /// </summary>
    public class LEDTabPage : TabPageCommon
    {
        public LEDTabPage(DataView dataView)
        {
            throw new NotImplementedException();
        }
    }
}
