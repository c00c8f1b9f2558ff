// Stand-in for ScriptHookVDotNet 3's script API inside GTA V: what the screen showed, recorded.
using System.Collections.Generic;

namespace GTA.UI
{
    public static class Screen
    {
        public static readonly List<string> Subtitles = new List<string>();
        public static void ShowSubtitle(string message, int duration) { Subtitles.Add(message); }
    }

    public static class Notification
    {
        public static readonly List<string> Shown = new List<string>();
        public static void Show(string message, bool blinking) { Shown.Add(message); }
    }
}
