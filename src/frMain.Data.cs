/*
 * Keeps one allevents object per discipline plus AktEvent, the one being worked on, and uses -9999
 * in any number to mark no value. Text from the boxes and the INI file becomes numbers through Num
 * and is written back through Str; readings become points through Rajon, with the station ST as
 * origin. A setup is stored in the event's INI section under a two-letter prefix and read back
 * with the same keys, and each log line goes to a per-event, per-day file.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Obecne;
using ZUCalc;

namespace Athletics
{
    // The events and readings: the current event, the nulls, the station and the conversions.
    public partial class frMain
    {
        private Obecne.meas m_null, md_null;
        private pointAT p_null, ST;
        private double v_null, uSTRED;
        /// <summary>
        /// These are taken once, when the form is built, so blank readings from init_meas carry the
        /// start time, while ret_meas stamps each real reading with the time it is made.
        /// </summary>
        private string d_DATE = DateTime.Now.ToString("yyyy-MM-dd"), d_TIME = DateTime.Now.ToString("HH:mm:ss");
        private int SimulTyp, PocetDoKonce;
        private bool BP_Swap;
        private bool Event_S, Foul_S;
        private allevents AktEvent;

        private void init_meas(out Obecne.meas m)
        {
            m = new Obecne.meas { Hz = -9999, d = -9999, Vz = -9999, Date = d_DATE, Cas = d_TIME };
        }

        private void init_pointAT(out pointAT p)
        {
            p = new pointAT { y = -9999, x = -9999, z = -9999 };
        }

        // A text that is no number gives -9999, so IsMeas tells it.
        private static double Num(string t)
        {
            double n;
            // The culture's separator is turned into '.' before an invariant parse, so with sep
            // "," the text "1,25" gives 1.25; unparsable text gives -9999, the same as no value.
            return Double.TryParse(t.Replace(RegWork.sep, "."), NumberStyles.Float, CultureInfo.InvariantCulture, out n) ? n : -9999;
        }

        private static string Str(double n)
        {
            // "R" writes the double so that Num reads back the identical value, always with '.' as
            // the separator.
            return n.ToString("R", CultureInfo.InvariantCulture);
        }

        private Obecne.meas ret_meas(string sHz, string sD, string sVz)
        {
            return new Obecne.meas { Hz = Num(sHz), d = Num(sD), Vz = Num(sVz), Date = DateTime.Now.ToString("yyyy-MM-dd"), Cas = DateTime.Now.ToString("HH:mm:ss") };
        }

        private static bool IsMeas(Obecne.meas m)
        {
            return m.Hz != -9999 && m.d != -9999 && m.Vz != -9999;
        }

        private static point3D in_pointAT_3D(pointAT p) { return new point3D { X = p.x, Y = p.y, Z = p.z }; }

        private static pointAT in_point3D_AT(point3D p) { return new pointAT { x = p.X, y = p.Y, z = p.Z }; }

        private static point in_pointAT_POINT(pointAT p) { return new point { X = p.x, Y = p.y }; }

        // the point of a reading from the station, to a target cv high
        private pointAT Rajon(Obecne.meas m, double cv)
        {
            // Orientation 0 and the station as origin make Hz the bearing itself; Init_t_meas sets
            // the unit to 200/π per radian, so Hz and Vz are in gon, and with Sv left at 0, Z is
            // ST.z + d·cos(Vz) − cv. Example: Hz 100, d 10 and Vz 100 give a bearing of π/2 and a
            // horizontal distance of 10, so y grows by 10, x stays the same and z drops by cv.
            t_meas t = new t_meas();
            GeoCalc.Init_t_meas(ref t);
            t.Hz = m.Hz; t.d = m.d; t.Vz = m.Vz; t.Cv = cv;
            point3D p = new point3D();
            GeoCalc.Rajon3D(in_pointAT_3D(ST), p, 0, t, ref p, false);
            return in_point3D_AT(p);
        }

        private bool IsJump()
        {
            return AktEvent == a.L || AktEvent == a.T;
        }

        private void Return_Name(out allevents f, ref string id, ref string name)
        {
            f = AktEvent;
            id = f.id;
            name = f.name;
        }

        private void Init_Event(allevents f, string id, string name, double r)
        {
            f.id = id;
            f.name = name;
            // For the id "Discus", the log becomes ATH_Discus_ plus the day as yyyyMMdd plus
            // ".log"; the day is fixed here, so a session running past midnight keeps writing the
            // first day's file.
            f.log = "ATH_" + id + "_";
            f.Log_DT = DateTime.Now.ToString("yyyyMMdd") + ".log";
            f.r0 = f.r = r;
            // Every reading and point starts as a copy of m_null or p_null, so whatever those hold
            // when this runs becomes the event's empty state.
            f.cr1_m = f.cr2_m = f.cr3_m = f.c_m = f.l_m = m_null;
            f.c_p = f.l_p = p_null;
            for (int i = 0; i < 3; i++) { f.cop_m[i] = m_null; }
            f.sec_m[0] = f.sec_m[1] = m_null;
        }

        private void InitAthletics()
        {
            // Ids come from the ATR0 texts and names from the AT00 texts, so a language file read
            // earlier changes both; the last argument is the radius, 0 for the three jumps.
            Init_Event(a.D, ATmessages.ATR0D, ATmessages.AT00D, 1.25);
            Init_Event(a.H, ATmessages.ATR0H, ATmessages.AT00H, 1.0675);
            Init_Event(a.J, ATmessages.ATR0J, ATmessages.AT00J, 8.0);
            Init_Event(a.S, ATmessages.ATR0S, ATmessages.AT00S, 1.0675);
            Init_Event(a.L, ATmessages.ATR0L, ATmessages.AT00L, 0);
            Init_Event(a.T, ATmessages.ATR0T, ATmessages.AT00T, 0);
            Init_Event(a.P, ATmessages.ATR0P, ATmessages.AT00P, 0);
            // This must follow Init_Event, which sets the id that names the INI section; with no
            // PVPrism key, the prism height is 0.
            a.P.prism = Num(RegWork.GetRegister(a.P.id, "PVPrism", "0"));
        }

        private void InitFirstAthletics()
        {
            AktEvent = a.D;
        }

        // the chosen event becomes the current one and its setup screen opens
        private void SetEvent(allevents f, Panel pan)
        {
            AktEvent = f;
            lbfrmMain.Text = ATmessages.AT000 + pMPM + f.name;
            PanSet_TE(1, false);
            PanSet_HJ(false);
            InitTE_P2(ref f, f.name);
            InitTE_P3(ref f, f.name);
            pan.BringToFront();
        }

        private void PanSet_TE(int page, bool on)
        {
            btTS_DO.Enabled = on;
            TE_CO_Page = page;
            panTE_P1.BringToFront();
        }

        private void PanSet_HJ(bool on)
        {
            btHS_DO.Enabled = on;
            TE_CO_Page = 1;
            panTE_P1.BringToFront();
        }

        private void PanSet_PV(bool on)
        {
            btPSMC.Enabled = on;
        }

        private void SaveLog(allevents f, string text)
        {
            FileWork.AppendLog(a.p_log + f.log + f.Log_DT, DateTime.Now.ToString("HH:mm:ss") + pMPM + f.name + pMPM + text);
        }

        private string PointText(pointAT p)
        {
            return FormatOther(Str(p.y), "Y", 4) + FormatOther(Str(p.x), " X", 4) + FormatOther(Str(p.z), " Z", 4);
        }

        private double GetDbl(string id, string key)
        {
            return Num(RegWork.GetRegister(id, key, s_null));
        }

        private void SetPoint(string id, string key, pointAT p)
        {
            // Stored as "y;x;z", so a ',' decimal separator cannot split a number; GetPoint reads
            // the parts back in the same order.
            RegWork.SetRegister(id, key, Str(p.y) + ";" + Str(p.x) + ";" + Str(p.z));
        }

        private pointAT GetPoint(string id, string key)
        {
            string[] v = RegWork.GetRegister(id, key, "-9999;-9999;-9999").Split(';');
            return new pointAT { y = Num(v[0]), x = Num(v[1]), z = Num(v[2]) };
        }

        // k names the setup in the INI: TC centre, TF circle, HF take-off line
        private void Save_Set(allevents f, string k)
        {
            // Four keys go in the event's section: for k "TC" on discus these are TCP1, TCP2, TCR
            // and TCO under [Discus]; Load_Set reads the same four, and each SetRegister call
            // rewrites the file.
            SetPoint(f.id, k + "P1", f.c_p);
            SetPoint(f.id, k + "P2", f.l_p);
            RegWork.SetRegister(f.id, k + "R", Str(f.r));
            RegWork.SetRegister(f.id, k + "O", Str(f.a_o_m));
        }

        private void Load_Set(allevents f, string k)
        {
            f.c_p = GetPoint(f.id, k + "P1");
            f.l_p = GetPoint(f.id, k + "P2");
            f.r = GetDbl(f.id, k + "R");
            f.a_o_m = GetDbl(f.id, k + "O");
        }

        private string Set_Text(allevents f, string k)
        {
            if (k == "GP")
            {
                return ATmessages.AT060 + FormatOther(Str(f.ground), pNUL, 4) + "\n" + ATmessages.AT021 + FormatAngle(Str(f.a_o_m), pME)
                    + "\n" + ATmessages.AT031 + FormatOther(Str(f.prism), pME, 1);
            }
            return (k == "HF" ? ATmessages.AT568 : ATmessages.AT061) + PointText(f.c_p) + "\n"
                + (k == "HF" ? ATmessages.AT569 + PointText(f.l_p) : ATmessages.AT062 + FormatOther(Str(f.r), pME, 1))
                + "\n" + ATmessages.AT021 + FormatAngle(Str(f.a_o_m), pME);
        }

        private void Show_Last(Panel p, Label l, string k)
        {
            // A fresh allevents carrying only the current id receives the stored setup, so the
            // current event's values stay untouched while the setup is only being shown.
            allevents t = new allevents { id = AktEvent.id };
            if (k == "GP") { Load_GP(t); } else { Load_Set(t, k); }
            // A centre x of -9999, or for GP a ground value of -9999, means nothing is stored, and
            // AT065 is shown instead.
            l.Text = (k == "GP" ? t.ground : t.c_p.x) == -9999 ? ATmessages.AT065 : Set_Text(t, k);
            p.BringToFront();
        }

        private void Use_Last(string k)
        {
            Load_Set(AktEvent, k);
            SaveLog(AktEvent, ATmessages.AT063 + Set_Text(AktEvent, k).Replace("\n", pMPM));
        }

        private void SaveLog_TC_Last() { Use_Last("TC"); }

        private void SaveLog_TFL_Last() { Use_Last("TF"); }

        private void SaveLog_HFL_Last() { Use_Last("HF"); }

        private void Set_DefColors()
        {
            colorAT[] c = { a.Col1, a.Col2, a.Col3, a.Col4, a.Col5 };
            for (int i = 0; i < c.Length; i++)
            {
                // Each colour's Def values are written as "R,G,B" under COL1 to COL5 in [ForAll],
                // the form GetRegisterColor reads back; the colours in a are not changed here.
                RegWork.SetRegister("ForAll", "COL" + (i + 1), c[i].DefRed + "," + c[i].DefGreen + "," + c[i].DefBlue);
            }
        }
    }
}
