/*
 * Turns total-station readings, passed as Hz, D and Vz strings, into the setups and results of
 * throws, jumps and the pole vault. Setup handlers store measured points on the current event
 * (AktEvent) or, for the pole vault, on a.P. The centre c_p, line point l_p, radius r, ground and
 * orientation a_o_m they leave behind are what the distance and height handlers read later, so a
 * setup must be measured before its checks and results mean anything. Dist_EV serves throws and
 * jumps alike, with GeoCalc doing the plane geometry. Setups, results and fouls end in SaveLog,
 * and the pole-vault ground values also go to the register for Load_GP.
 */
using System;
using System.Windows.Forms;
using Obecne;
using ZUCalc;

namespace Athletics
{
    // What the readings do: setups of throws, jumps and the pole vault, results and their logs.
    public partial class frMain
    {
        /// <summary>
        /// Keeps the orientation reading as a number on the given event and returns it formatted
        /// for a label; the three orientation handlers below differ only in the event and the label
        /// they pass.
        /// </summary>
        private string Work_OR(allevents f, string sHz)
        {
            f.a_o_m = Num(sHz);
            return FormatAngle(sHz, ATmessages.AT006);
        }

        private void WorkCP_OR(string sHz, string sD, string sVz) { lbTC_O_M.Text = Work_OR(AktEvent, sHz); }

        /// <summary>
        /// Throws and jumps share this handler, so IsJump picks which screen's label shows the
        /// reading, while the value always lands on AktEvent.
        /// </summary>
        private void WorkFL_OR(string sHz, string sD, string sVz) { (IsJump() ? lbHF_O_M : lbTF_O_M).Text = Work_OR(AktEvent, sHz); }

        /// <summary>
        /// The pole-vault orientation always goes to a.P, whatever event is current, because the
        /// height calculation reads a.P.
        /// </summary>
        private void WorkGP_OR(string sHz, string sD, string sVz) { lbPGP_ORM.Text = Work_OR(a.P, sHz); }

        // throw: horizontal distance from the centre less the radius; jump: distance from the take-off line
        private string Dist_EV(allevents f, Obecne.meas m)
        {
            Vypocet v = new Vypocet();
            GeoCalc.Init_Vypocet(ref v);
            // Rajon is called with 0 here, where Ground passes the prism height, so p is the plain
            // measured point.
            point p = in_pointAT_POINT(Rajon(m, 0)), pb = new point();
            if (IsJump())
            {
                // v.DelBod is the distance of p from the line through c_p and l_p, which
                // WorkHFL_ME fills as the take-off line's two points; a result at X 1012.345
                // against a line at X 1010 gives 2.345.
                GeoCalc.BodDoPrimkyZ(in_pointAT_POINT(f.c_p), in_pointAT_POINT(f.l_p), p, ref v, ref pb);
                return FormatBA(Str(v.DelBod), pNUL, " m", 2, 2);
            }
            // For a throw JiznikZ yields the plain distance from the centre, and subtracting the
            // radius leaves the distance past the circle edge, e.g. 10 m from the centre with r
            // 1.25 gives 8.75.
            GeoCalc.JiznikZ(in_pointAT_POINT(f.c_p), p, ref v);
            return FormatBA(Str(v.DelBod - f.r), pNUL, " m", 2, 2);
        }

        /// <summary>
        /// A directly measured centre gives no radius, so r is reset to the nominal r0, replacing
        /// any radius left by a three-point circle in WorkFL_ME.
        /// </summary>
        private void WorkCP_ME(string sHz, string sD, string sVz)
        {
            allevents f = AktEvent;
            f.c_m = ret_meas(sHz, sD, sVz);
            f.c_p = Rajon(f.c_m, 0);
            f.r = f.r0;
            lbTC_M_ME.Text = FormatMeas(sHz, sD, sVz);
            Save_Set(f, "TC");
            // Control and Do become available only once a centre exists, because Dist_EV needs
            // c_p.
            btTC_C.Enabled = btTC_DO.Enabled = true;
            PanSet_TE(1, true);
        }

        private void WorkCP_CO(string sHz, string sD, string sVz)
        {
            lbTC_C_ME.Text = FormatMeas(sHz, sD, sVz);
            // The control distance uses the c_p and r already stored, so it checks the centre last
            // set by either centre method.
            lbTC_C_ED.Text = ATmessages.AT041 + pME + Dist_EV(AktEvent, ret_meas(sHz, sD, sVz));
        }

        /// <summary>
        /// T selects the circle point and must be 1, 2 or 3, since the arrays are indexed with T -
        /// 1.
        /// </summary>
        private void WorkFL_ME(string sHz, string sD, string sVz, int T)
        {
            allevents f = AktEvent;
            Label[] lb = { lbTF_M1_M, lbTF_M2_M, lbTF_M3_M };
            string[] tx = { ATmessages.AT568, ATmessages.AT569, ATmessages.AT570 };
            lb[T - 1].Text = tx[T - 1] + FormatMeas(sHz, sD, sVz);
            if (T == 1) { f.cr1_m = ret_meas(sHz, sD, sVz); } else if (T == 2) { f.cr2_m = ret_meas(sHz, sD, sVz); } else { f.cr3_m = ret_meas(sHz, sD, sVz); }
            btTF_ST.Enabled = IsMeas(f.cr1_m) && IsMeas(f.cr2_m) && IsMeas(f.cr3_m);
            // The circle is recomputed only when all three points are measured, and again after
            // each later remeasurement.
            if (!btTF_ST.Enabled) { return; }
            // the circle through the three points
            pointAT p1 = Rajon(f.cr1_m, 0), p2 = Rajon(f.cr2_m, 0), p3 = Rajon(f.cr3_m, 0);
            // q1..q3 are the squared distances of the points from the origin, the terms of the
            // circumcentre formula.
            double q1 = p1.x * p1.x + p1.y * p1.y, q2 = p2.x * p2.x + p2.y * p2.y, q3 = p3.x * p3.x + p3.y * p3.y;
            // d is twice the signed area of the triangle p1 p2 p3 and is zero when the points lie
            // on one line; for (1,0), (0,1), (-1,0) it is 4.
            double d = 2 * (p1.x * (p2.y - p3.y) + p2.x * (p3.y - p1.y) + p3.x * (p1.y - p2.y));
            // For those sample points both coordinate formulas give 0, so the centre is the origin
            // and the radius is 1.
            f.c_p.x = (q1 * (p2.y - p3.y) + q2 * (p3.y - p1.y) + q3 * (p1.y - p2.y)) / d;
            f.c_p.y = (q1 * (p3.x - p2.x) + q2 * (p1.x - p3.x) + q3 * (p2.x - p1.x)) / d;
            // The centre height is the mean of the three point heights, since the plane formula
            // yields only x and y.
            f.c_p.z = (p1.z + p2.z + p3.z) / 3;
            // The radius is measured to p1 alone; in plan every one of the three points is equally
            // far from the circumcentre.
            f.r = Math.Sqrt((p1.x - f.c_p.x) * (p1.x - f.c_p.x) + (p1.y - f.c_p.y) * (p1.y - f.c_p.y));
            lbTF_R.Text = ATmessages.AT062 + FormatBA(Str(f.r), pME, " m", 1, 4);
        }

        private void Store_FL()
        {
            Save_Set(AktEvent, "TF");
            SaveLog(AktEvent, ATmessages.AT012 + pME + Set_Text(AktEvent, "TF").Replace("\n", pMPM));
        }

        /// <summary>
        /// For jumps c_p and l_p hold the two take-off line points (T 1 is the first, any other T
        /// the second), which Dist_EV then reads as the line.
        /// </summary>
        private void WorkHFL_ME(string sHz, string sD, string sVz, int T)
        {
            allevents f = AktEvent;
            if (T == 1)
            {
                f.c_m = ret_meas(sHz, sD, sVz);
                f.c_p = Rajon(f.c_m, 0);
                lbHF_M1_M.Text = ATmessages.AT568 + FormatMeas(sHz, sD, sVz);
            }
            else
            {
                f.l_m = ret_meas(sHz, sD, sVz);
                f.l_p = Rajon(f.l_m, 0);
                lbHF_M2_M.Text = ATmessages.AT569 + FormatMeas(sHz, sD, sVz);
            }
            // Storing is allowed only when both line points hold valid measurements, so clearing
            // either point turns it off again.
            btHF_ST.Enabled = IsMeas(f.c_m) && IsMeas(f.l_m);
        }

        private void Store_HFL()
        {
            Save_Set(AktEvent, "HF");
            SaveLog(AktEvent, ATmessages.AT015 + pME + Set_Text(AktEvent, "HF").Replace("\n", pMPM));
        }

        private void WorkHFL_CO(string sHz, string sD, string sVz)
        {
            lbHF_C_M.Text = Dist_EV(AktEvent, ret_meas(sHz, sD, sVz));
        }

        /// <summary>
        /// Clearing the ID and the measured distance starts a new attempt blank, and an empty
        /// distance makes btTE_SE refuse to send.
        /// </summary>
        private void btTE_DO_Click(object sender, EventArgs e)
        {
            txTE_ATID.Text = pNUL;
            lbTE_ME.Text = pNUL;
            lbTE_EDM.Text = pNUL;
            Meas_COMP_Panel();
        }

        private void WorkEV_ME(string sHz, string sD, string sVz)
        {
            lbTE_ME.Text = FormatMeas(sHz, sD, sVz);
            lbTE_EDM.Text = Dist_EV(AktEvent, ret_meas(sHz, sD, sVz));
            // The earlier edited result is cleared, so only the new measured distance stands for
            // this attempt.
            lbTE_ED.Text = pNUL;
            Set_ATHLET();
        }

        private void Ask_Send(bool foul)
        {
            // Foul_S and Event_S are always set opposite; SaveLog_Result later reads Foul_S to
            // decide what is logged.
            Foul_S = foul;
            Event_S = !foul;
            // Only a valid result puts the measured distance into the confirmation text; a foul
            // shows its message instead.
            lbI_TX.Text = (foul ? ATmessages.AT052 : ATmessages.AT051 + lbTE_EDM.Text) + pMPM + ATmessages.AT040 + pME + txTE_ATID.Text;
            panInfo.BringToFront();
        }

        private void btTE_SE_Click(object sender, EventArgs e)
        {
            // A result can be sent only after a distance was measured, while a foul needs no
            // measurement.
            if (lbTE_EDM.Text == pNUL) { Chyba(ATmessages.AT053); } else { Ask_Send(false); }
        }

        private void btTE_FO_Click(object sender, EventArgs e) { Ask_Send(true); }

        private void SaveLog_Result()
        {
            // A foul is logged with its fixed message in place of the distance.
            SaveLog(AktEvent, txTE_ATID.Text + pMPM + (Foul_S ? ATmessages.AT043 : lbTE_EDM.Text.Trim()));
        }

        private static string MeasShort(Obecne.meas m)
        {
            // The short form shows only Hz and the distance to three decimals, without the zenith
            // angle.
            return FormatAngle(Str(m.Hz), pNUL) + FormatOther(Str(m.d), " ", 3);
        }

        private void InitTE_P2(ref allevents f, string name)
        {
            Label[] be = { lbCOP_BE1, lbCOP_BE2, lbCOP_BE3 }, af = { lbCOP_AF1, lbCOP_AF2, lbCOP_AF3 };
            lbTE_P2T.Text = name + pMPM + ATmessages.AT054;
            // Every Before label shows its stored point or nothing, and every After label is
            // cleared, so no old After value stays beside a new Before.
            for (int i = 0; i < 3; i++)
            {
                be[i].Text = IsMeas(f.cop_m[i]) ? MeasShort(f.cop_m[i]) : pNUL;
                af[i].Text = pNUL;
            }
        }

        // Before (typ 1) keeps the point; After (typ 2) shows how far it is from Before
        private void WorkT_COP(string sHz, string sD, string sVz, ref Label lb, int T, int typ)
        {
            allevents f = AktEvent;
            if (typ == 1)
            {
                f.cop_m[T - 1] = ret_meas(sHz, sD, sVz);
                // Refreshing the panel after storing clears all After labels, so earlier
                // comparisons are dropped.
                InitTE_P2(ref f, f.name);
            }
            else if (!IsMeas(f.cop_m[T - 1]))
            {
                Chyba(ATmessages.AT055);
            }
            else
            {
                Vypocet v = new Vypocet();
                GeoCalc.Init_Vypocet(ref v);
                // The result is the plane distance between the Before and After points, e.g. (0,
                // 0) and (0.003, 0.004) give 0.005 m.
                GeoCalc.JiznikZ(in_pointAT_POINT(Rajon(f.cop_m[T - 1], 0)), in_pointAT_POINT(Rajon(ret_meas(sHz, sD, sVz), 0)), ref v);
                lb.Text = FormatBA(Str(v.DelBod), pNUL, " m", 1, 3);
            }
        }

        private void InitTE_P3(ref allevents f, string name)
        {
            Label[] ll = { lbSEC_LE_L, lbSEC_RI_L };
            lbTE_P3T.Text = name + pMPM + ATmessages.AT056;
            // The bearing to each sector line point is computed even for an unmeasured point, but
            // it is shown only for a measured one.
            for (int i = 0; i < 2; i++)
            {
                Vypocet v = new Vypocet();
                GeoCalc.Init_Vypocet(ref v);
                GeoCalc.JiznikZ(in_pointAT_POINT(f.c_p), in_pointAT_POINT(Rajon(f.sec_m[i], 0)), ref v);
                ll[i].Text = IsMeas(f.sec_m[i]) ? FormatAngle(Str(v.Smernik), pNUL) : pNUL;
            }
        }

        // typ 1: a point of the left (side 1) or right line; typ 2: a check point against that line
        private void WorkT_SEC(string sHz, string sD, string sVz, int typ, int side)
        {
            allevents f = AktEvent;
            Label[] lp = { lbSEC_LE_P, lbSEC_RI_P };
            if (typ == 1)
            {
                // side 1 is the left line and 2 the right; side - 1 indexes sec_m and the labels.
                f.sec_m[side - 1] = ret_meas(sHz, sD, sVz);
                InitTE_P3(ref f, f.name);
                return;
            }
            // A check is refused until that side's line point has been measured.
            if (!IsMeas(f.sec_m[side - 1])) { Chyba(ATmessages.AT057); return; }
            Vypocet v = new Vypocet();
            point pb = new point();
            // The line runs from the circle centre through the measured line point, and KdePoz
            // says on which side of it the check point lies.
            GeoCalc.BodDoPrimkyZ(in_pointAT_POINT(f.c_p), in_pointAT_POINT(Rajon(f.sec_m[side - 1], 0)),
                in_pointAT_POINT(Rajon(ret_meas(sHz, sD, sVz), 0)), ref v, ref pb);
            // inside the sector is right of the left line and left of the right line
            bool inside = v.KdePoz == (side == 1 ? 1 : -1);
            // Inside points show their distance with a plus sign, outside points show it negated.
            lp[side - 1].Text = FormatBA(Str(inside ? v.DelBod : -v.DelBod), inside ? "+" : pNUL, " m", 1, 2);
        }

        // the ground height of the three ground points, and their largest difference
        private double Ground(out double diff)
        {
            // Passing the prism height to Rajon makes these ground heights rather than prism
            // heights.
            double[] z = { Rajon(a.P.cr1_m, a.P.prism).z, Rajon(a.P.cr2_m, a.P.prism).z, Rajon(a.P.cr3_m, a.P.prism).z };
            diff = Math.Max(z[0], Math.Max(z[1], z[2])) - Math.Min(z[0], Math.Min(z[1], z[2]));
            return (z[0] + z[1] + z[2]) / 3;
        }

        private void WorkGP_ME(string sHz, string sD, string sVz, int T)
        {
            Label[] lb = { lbPGP_P1, lbPGP_P2, lbPGP_P3 };
            string[] tx = { ATmessages.AT568, ATmessages.AT569, ATmessages.AT570 };
            lb[T - 1].Text = tx[T - 1] + FormatMeas(sHz, sD, sVz);
            if (T == 1) { a.P.cr1_m = ret_meas(sHz, sD, sVz); } else if (T == 2) { a.P.cr2_m = ret_meas(sHz, sD, sVz); } else { a.P.cr3_m = ret_meas(sHz, sD, sVz); }
            btPGP_ST.Enabled = IsMeas(a.P.cr1_m) && IsMeas(a.P.cr2_m) && IsMeas(a.P.cr3_m);
            // Height and spread are shown only once all three points are measured, and are
            // recomputed after each remeasurement.
            if (btPGP_ST.Enabled)
            {
                double diff, g = Ground(out diff);
                lbPGP_RE.Text = ATmessages.AT060 + FormatBA(Str(g), pNUL, " m", 1, 3);
                lbPGP_RE1.Text = ATmessages.AT064 + FormatBA(Str(diff), pNUL, " m", 1, 3);
            }
        }

        private void Store_GP()
        {
            double diff;
            // Only the mean height is kept; the spread is for display alone.
            a.P.ground = Ground(out diff);
        }

        private void SaveLog_GP(ref allevents ev, string name, string section)
        {
            SaveLog(ev, ATmessages.AT017 + pME + PointText(Rajon(ev.cr1_m, ev.prism)) + pMPM + PointText(Rajon(ev.cr2_m, ev.prism))
                + pMPM + PointText(Rajon(ev.cr3_m, ev.prism)) + pMPM + Set_Text(ev, "GP").Replace("\n", pMPM));
            // These register keys are the ones Load_GP reads back, so the last ground can be
            // reused after a restart.
            RegWork.SetRegister(section, "PVGround", Str(ev.ground));
            RegWork.SetRegister(section, "PVOrient", Str(ev.a_o_m));
            RegWork.SetRegister(section, "PVPrism", Str(ev.prism));
        }

        private void Load_GP(allevents f)
        {
            f.ground = GetDbl(f.id, "PVGround");
            f.a_o_m = GetDbl(f.id, "PVOrient");
            f.prism = GetDbl(f.id, "PVPrism");
        }

        private void SaveLog_GPLast(ref allevents ev, string name, string section)
        {
            // The stored values are loaded before Set_Text, so the log entry shows the setup
            // actually being reused.
            Load_GP(ev);
            SaveLog(ev, ATmessages.AT063 + Set_Text(ev, "GP").Replace("\n", pMPM));
        }

        private void Del_BP()
        {
            a.P.c_m = a.P.l_m = m_null;
            a.P.c_p = a.P.l_p = p_null;
            lbPBP_1M.Text = lbPBP_2M.Text = pNUL;
            // Resetting the midpoint bearing and the swap flag with the points makes the next base
            // start fresh.
            uSTRED = 0; BP_Swap = false;
        }

        private void Store_BP()
        {
            SaveLog(a.P, ATmessages.AT019 + pME + PointText(a.P.c_p) + pMPM + PointText(a.P.l_p) + pMPM + ATmessages.AT034
                + FormatOther(Str(a.P.s_offset), pME, 1) + pMPM + FormatAngle(Str(uSTRED), ATmessages.AT006));
        }

        // the sight meets the line of the base points at horizontal distance hd
        private void WorkPV_ME(string sHz, string sD, string sVz, double uSTRED)
        {
            Obecne.meas m = ret_meas(sHz, sD, sVz);
            // Nothing is shown until the reading and both base points are valid, so the label
            // keeps its previous text.
            if (!IsMeas(m) || !IsMeas(a.P.c_m) || !IsMeas(a.P.l_m)) { return; }
            // hz is the reading in radians, and (ex, ey) is the direction of the base from its
            // first point to its second.
            double hz = m.Hz / GeoCalc.Ro, ex = a.P.l_p.x - a.P.c_p.x, ey = a.P.l_p.y - a.P.c_p.y;
            // hd solves ST + hd(cos hz, sin hz) = c_p + t(ex, ey) with a cross product, so the
            // sight must not run parallel to the base; with ST at (1000, 1000) and a base at X
            // 1010, ex is 0 and hd is 10 / cos hz.
            double hd = ((a.P.c_p.x - ST.x) * ey - (a.P.c_p.y - ST.y) * ex) / (Math.Cos(hz) * ey - Math.Sin(hz) * ex);
            // Vz is a zenith angle, so hd / tan(Vz) is the rise of the sight above the station;
            // subtracting the ground leaves the height above the ground points.
            double h = ST.z + hd / Math.Tan(m.Vz / GeoCalc.Ro) - a.P.ground;
            // The second line gives Hz relative to the midpoint bearing, 0 when aiming at the base
            // midpoint.
            lbPV_HEIGHT.Text = FormatBA(Str(h), pNUL, " m", 1, 2) + "\n" + FormatAngle(Str(m.Hz - uSTRED), ATmessages.AT006);
        }

        private void btPV_ST_Click(object sender, EventArgs e)
        {
            if (lbPV_HEIGHT.Text == pNUL || txPV_ATID.Text == pNUL) { Chyba(ATmessages.AT058); return; }
            // Only the height line, the part before the newline, is logged with the athlete ID.
            SaveLog(a.P, txPV_ATID.Text + pMPM + lbPV_HEIGHT.Text.Split('\n')[0]);
        }

        private void WorkALL_OR(string sHz, string sD, string sVz)
        {
            // A reading for which Num returns -9999 leaves the button unchanged; otherwise it
            // shows Hz less the event orientation, e.g. 10 - 7 = 3.
            if (Num(sHz) != -9999) { btPV_OR.Text = FormatAngle(Str(Num(sHz) - AktEvent.a_o_m), pNUL); }
        }

        private void btPV_OR_Click(object sender, EventArgs e)
        {
            // The button toggles: any running simulated measurement is stopped and the text reset
            // first, and a new orientation reading starts only when none was running.
            bool on = KamData == "OR";
            StopMeasSimul();
            KamData = pNUL;
            btPV_OR.Text = ATmessages.ATBOR;
            if (!on) { KamData = "OR"; MerSimul(1); }
        }

        private void btPV_NE_Click(object sender, EventArgs e)
        {
            // The new log name comes from the current time to the second, so the view then shows
            // that file's content, empty for a fresh log.
            a.P.Log_DT = DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log";
            txPV_VIEW.Text = FileWork.ReadLog(a.p_log + a.P.log + a.P.Log_DT);
        }
    }
}
