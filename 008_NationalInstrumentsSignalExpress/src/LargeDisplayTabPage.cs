using System;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Property page of a large display (LargeDisplayInfo): text size and font.
    /// </summary>
    public class LargeDisplayTabPage : TabPageCommon
    {
        public LargeDisplayTabPage(DataView dataView)
        {
            throw new NotImplementedException();
        }
    }
}
