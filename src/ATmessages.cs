/*
 * Holds every text the program shows as public static string fields, English by default, and lets
 * ReadLANG overwrite any of them by field name from a file of NAME=text lines. Callers read the
 * fields directly, so a replaced text only appears where it is read after ReadLANG has run.
 */
using System.IO;
using System.Reflection;

namespace Athletics
{
    /// <summary>Every text the program shows, English by default; athletics.lng replaces them.</summary>
    public static class ATmessages
    {
        /// <summary>
        /// Each field name is the NAME a language line uses; Init_Event takes the ATR0 texts as
        /// event ids, which also name the INI sections and log files, so translating them moves
        /// where an event's settings are stored.
        /// </summary>
        public static string AT000 = "Athletics", AT001 = "Throws", AT002 = "Jumps", AT003 = "Options", AT004 = "Exit",
            AT006 = "Hz", AT007 = "d", AT008 = "Vz",
            AT00D = "Discus", AT00H = "Hammer", AT00J = "Javelin", AT00S = "Shot put", AT00L = "Long jump",
            AT00T = "Triple jump", AT00P = "Pole vault",
            ATR0D = "Discus", ATR0H = "Hammer", ATR0J = "Javelin", ATR0S = "ShotPut", ATR0L = "LongJump",
            ATR0T = "TripleJump", ATR0P = "PoleVault",
            AT010 = "Setup", AT011 = "Centre", AT012 = "Circle", AT013 = "Last centre", AT014 = "Last circle",
            AT015 = "Take-off line", AT016 = "Last line", AT017 = "Ground points", AT018 = "Last ground", AT019 = "Base",
            AT020 = "Measure", AT021 = "Orient.", AT022 = "Centre", AT023 = "Control", AT024 = "Point ", AT025 = "Store",
            AT030 = "Default colours", AT031 = "Prism height", AT032 = "OK", AT033 = "Cancel", AT034 = "Offset",
            AT035 = "New log", AT036 = "Yes", AT037 = "No", AT038 = "Exit the program?",
            AT040 = "Athlete ID", AT041 = "Result", AT042 = "Send", AT043 = "Foul", AT044 = "Before ", AT045 = "After ",
            AT046 = "Left line", AT047 = "Right line", AT048 = "Left check", AT049 = "Right check", AT050 = "Next page",
            AT051 = "Send the result ", AT052 = "Send a foul", AT053 = "Nothing measured yet.",
            AT054 = "Control points", AT055 = "Measure this point Before first.", AT056 = "Sector",
            AT057 = "Measure this sector line first.", AT058 = "Measure a height and enter the athlete ID first.",
            AT060 = "Ground ", AT061 = "Centre ", AT062 = "Radius", AT063 = "Last setup used: ", AT064 = "Diff. ", AT065 = "Nothing stored yet.", AT066 = "Enter a number.",
            AT404 = "Log", AT530 = "User", AT531 = "Version", AT568 = "P1 ", AT569 = "P2 ", AT570 = "P3 ",
            AT600 = "DEMO", ATBOR = "Orient. check", ATHOME = "Home", ATUP = "Up", ATSTOP = "STOP",
            EventD = "Result: ", EventSend = "sent", FoulSend = "foul sent", MeasEV = "Measuring", ViewLF = "Log view";

        /// <summary>Each NAME=text line of the language file replaces that text.</summary>
        public static void ReadLANG(string file)
        {
            // A missing file leaves every default text in place and raises no error.
            if (!File.Exists(file)) { return; }
            foreach (string line in File.ReadAllLines(file))
            {
                // The line is split at its first '=', so a text may itself contain '='.
                int i = line.IndexOf('=');
                // No '=' gives -1 and a line starting with '=' gives 0; both lines are skipped.
                FieldInfo f = i > 0 ? typeof(ATmessages).GetField(line.Substring(0, i).Trim()) : null;
                // The text after '=' is kept untrimmed, so spaces there stay in the message; an
                // unknown name finds no field and is ignored, and a repeated name keeps the last
                // line's text.
                if (f != null) { f.SetValue(null, line.Substring(i + 1)); }
            }
        }
    }
}
