/*
 * Plain value types for readings, points and colours, plus an INI-style settings store and small
 * text-file helpers. RegWork reads the whole file named by SetFileName on every call, and
 * SetRegister writes the whole file back; FindKey is the single scan that both lookup and update
 * use. FileWork reads whole files, returning empty text when one is missing, and appends lines to
 * a log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

// The maker's common library: readings, points, colours, the INI file and the text files.
namespace Obecne
{
    public struct meas
    {
        public double Hz, d, Vz;
        public string Date, Cas;
    }

    public struct pointAT
    {
        public double y, x, z;
    }

    public struct colorAT
    {
        public int DefRed, DefGreen, DefBlue, UserRed, UserGreen, UserBlue;
    }

    public static class RegWork
    {
        /// <summary>
        /// While this file does not exist, every GetRegister returns its default.
        /// </summary>
        public static string SetFileName = "";
        public static string sep = ".";

        public static void InitSettings()
        {
            // sep becomes the current culture's decimal separator, for example "," on a
            // comma-decimal system; it stays "." until this runs.
            sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        public static string GetRegister(string section, string key, string def)
        {
            List<string> l = ReadLines();
            int end;
            int i = FindKey(l, section, key, out end);
            // The value is everything after the first '=' on the key's line, trimmed: "TCR = 1.25"
            // gives "1.25".
            return i < 0 ? def : l[i].Substring(l[i].IndexOf('=') + 1).Trim();
        }

        public static void SetRegister(string section, string key, string value)
        {
            List<string> l = ReadLines();
            int end;
            int i = FindKey(l, section, key, out end);
            if (i >= 0)
            {
                // An existing key is rewritten in place as key=value, which drops any spaces it
                // had around '='.
                l[i] = key + "=" + value;
            }
            else
            {
                // Without the section, a header is appended and end is moved past it, so the key
                // becomes the file's last line; otherwise the key goes straight after the
                // section's last non-blank line.
                if (end < 0) { l.Add("[" + section + "]"); end = l.Count; }
                l.Insert(end, key + "=" + value);
            }
            File.WriteAllLines(SetFileName, l.ToArray());
        }

        /// <summary>"R,G,B" into the User values; a missing or bad value keeps what was passed in.</summary>
        public static colorAT GetRegisterColor(string section, string key, colorAT col)
        {
            string[] p = GetRegister(section, key, "").Split(',');
            int r, g, b;
            // All three comma-separated parts must parse; int.TryParse's default style allows
            // spaces around each number, so "255, 0, 0" is accepted.
            if (p.Length == 3 && int.TryParse(p[0], out r) && int.TryParse(p[1], out g) && int.TryParse(p[2], out b))
            {
                col.UserRed = r; col.UserGreen = g; col.UserBlue = b;
            }
            return col;
        }

        private static List<string> ReadLines()
        {
            return new List<string>(File.Exists(SetFileName) ? File.ReadAllLines(SetFileName) : new string[0]);
        }

        // The key's line in the section, or -1; end is the line after the section's last entry
        // (-1 when there is no such section).
        private static int FindKey(List<string> l, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < l.Count; i++)
            {
                string t = l[i].Trim();
                if (t.StartsWith("["))
                {
                    // The next header after the wanted section ends the search, so only the first
                    // section with that name is searched, and end stays at its last entry.
                    if (inSection) { return -1; }
                    // The header is compared exactly and case-sensitively against the trimmed
                    // line.
                    inSection = t == "[" + section + "]";
                    if (inSection) { end = i + 1; }
                }
                else if (inSection && t != "")
                {
                    end = i + 1;
                    // Blank lines do not move end; a key is the trimmed text before the first '=',
                    // and the first matching line in the section wins.
                    if (t.Split('=')[0].Trim() == key && t.Contains("=")) { return i; }
                }
            }
            return -1;
        }
    }

    public static class FileWork
    {
        public static string ReadKey(string file)
        {
            return ReadLog(file).Trim();
        }

        public static string ReadLog(string file)
        {
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        public static void AppendLog(string file, string line)
        {
            File.AppendAllText(file, line + Environment.NewLine);
        }
    }
}
