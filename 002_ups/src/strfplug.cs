/*
 * Formats text for a manual action: slot 0 supplies a string.Format pattern, the remaining slots
 * supply its arguments, and the result goes back as one text reply. Open, Close and Setup only
 * defer to the base class.
 */
using Dotnet;

namespace ups
{
    [PluginClass]
    public class strfplug: SlyPlugin
    {
        public bool noErr = false;
        public string rootPath = "";

        public strfplug():base()
        {

        }

        /// <summary>
        /// open function
        /// </summary>
        public override string Open(string EventType, uint Handle, uint WinMonInfo)
        {
            base.Open(EventType, Handle, WinMonInfo);
            return "string formater plugin v1.0 by Sam Porter";
        }
        /// <summary>
        /// close function
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// setup function
        /// </summary>
        public override void Setup()
        {
            base.Setup();
        }

        public override void ActionManual(PluginManual Params, uint WParam)
        {
            // Slots that are not filled stay null, and string.Format writes null arguments as
            // empty text.
            object[] args = new object[5];
            int k = 0;
            // Formatting needs at least one value slot and a text pattern in slot 0. Otherwise no
            // reply is sent.
            if (Params.Count > 1 && !Params.IsData[0])
            {
                // Slot 0 holds the pattern, so the values start at slot 1; a Count past the four
                // slots that arrive gives no more values.
                for (int i = 1; i < Params.Count && i < Params.IsData.Length; i ++)
                {
                    if (!Params.IsData[i])
                    {
                        args[k++] = Params.Str[i];
                    }
                    else
                    {
                        args[k++] = Params.Data[i];
                    }
                }
                PluginManual reply = new PluginManual();
                reply.Init();
                reply.Count = 1;
                reply.IsData[0] = false;
                // For example, the pattern "{0}-{1}" with "a" in slot 1 and "b" in slot 2 gives
                // "a-b".
                reply.Str[0] = string.Format(Params.Str[0], args);
                ReturnAction(reply, WParam);
            }

            // Base handling runs whether or not a reply was sent.
            base.ActionManual(Params, WParam);
        }
    }
}
