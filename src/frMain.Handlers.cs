/*
 * Handles the buttons and events of the main form's measuring screens. A measure button clears its
 * stored reading and label, locks the later steps, sets the KamData code and starts a reading
 * through MerSimul. Store and done buttons save results and switch panels with BringToFront.
 * KamData is state shared across these handlers: Indikator_Meas picks the label for progress text
 * from it, and btStopMeas_Click passes it to Work_STOP_MEAS. FormatAngle, FormatOther and FormatBA
 * turn numbers into fixed-width text with a "." separator. WorkBP_ME turns two readings of the
 * pole-vault base into points, applies an optional offset and finds the direction from the station
 * to their midpoint.
 */
using System;
using System.IO.Ports;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using ZUCalc;
using System.Globalization;

namespace Athletics
{
	public partial class frMain : System.Windows.Forms.Form
	{
		#region Switch and Set

        /// <summary>
        /// Resets the base steps so that only the first base button is enabled. The second reading
        /// waits for btPBP_1_Click, store waits for WorkBP_ME and done waits for btPBP_ST_Click.
        /// </summary>
        private void btPSBP_Click(object sender, System.EventArgs e)
        {
            Del_BP();
            btPBP_1.Enabled = true;
            btPBP_2.Enabled = false;
            btPBP_ST.Enabled = false;             
            btPBP_DO.Enabled = false;
            panP_Base.BringToFront();
        } //btPSBP_Click

        /// <summary>
        /// Opens the measuring panel with the athlete ID and height cleared. The panel is focused
        /// first and txPV_ATID last, so the cursor ends in the ID box.
        /// </summary>
        private void btPSMC_Click(object sender, System.EventArgs e)
        {
            txPV_ATID.Text = pNUL;
            lbPV_HEIGHT.Text = pNUL;
            btPV_ST.Visible = true;
            panPV_Meas.BringToFront();
            panPV_Meas.Focus();
            txPV_ATID.Focus();
        } //btPSMC_Click
        
		/// <summary>
		/// Returns the angle in A with four decimals after the label C, ending in "g", with the
		/// number right-aligned in 8 characters. A blank A counts as 0. Otherwise A must parse with
		/// the invariant culture, using ".", or Double.Parse throws.
		/// </summary>
		public static string FormatAngle(string A, string C)
		{
            string st;
            int i;
            string s = "        ";
            
            if (A.Trim() == "") { A = "0"; }
			
			double n =  Double.Parse(A,CultureInfo.InvariantCulture);		
			// ToString uses the current culture, so this separator is the locale's one. It is
			// turned into "." at the end.
			st = n.ToString("0.0000");
			
			i = st.Length;
			// Shorter text is padded: Remove(1, i) leaves 8 - i spaces. For A = "12.5", st is
			// "12.5000", which is 7 characters, so one space goes in front, giving " 12.5000".
			if (i < 8)
			{
				s = s.Remove(1,i);
			}
			else if (i > 8)
			{
				// Longer text is cut to 8 characters by removing characters from the second one
				// on, and it gets no padding.
				st = st.Remove(1,i - 8);
				s = pNUL;
			}
			else
			{
				s= pNUL;
			}		
			
            st = C + pNUL + s + st + "g";
			st = st.Replace(Obecne.RegWork.sep, ".");
			return st;
		} //FormatAngle

        /// <summary>
        /// Returns the distance in A with three decimals after the label C, ending in "m", with the
        /// integer part right-aligned in a field of T characters. A T outside 1..10 becomes 10. A T
        /// too small for the integer part is raised to fit it, and st itself is never shortened.
        /// </summary>
        public static string FormatOther(string A, string C, int T)
        {
            string st;
            int i;
            string s = "          ";
            int e = 1;

            if (A.Trim() == "") { A = "0"; }
            
            double n = Double.Parse(A,CultureInfo.InvariantCulture);
            st = n.ToString("0.000");
            
            i = st.Length;
            // "0.000" always adds a separator and three decimals, so e is the count of characters
            // before the separator. For 12.345, the text "12.345" has length 6, so e = 2.
            e = i - 4;
            if (T < 1 || T > 10) { T = 10; }
            if (T < e) { T = e; }

            // s is cut to T spaces here and to T - e below. With A = "5.25" and T = 3, e is 1, so
            // two spaces precede "5.250".
            s = s.Remove(1, 10 - T);

            if (e < T)
            {
                s = s.Remove(1, e);
            }
            else
            {
                s = pNUL;
            }

            st = C + pNUL + s + st + "m";
			st = st.Replace(Obecne.RegWork.sep, ".");			
			return st;
		} //FormatOther

        /// <summary>
        /// Works like FormatOther, but the caller sets the units and decimals. B goes before the
        /// number and A after it. The number gets placeA decimals (3 if placeA is outside 1..10),
        /// and its integer part is right-aligned in placeB characters. Unlike the other two
        /// formatters, In may carry the locale's separator, because it is converted to "." before
        /// parsing.
        /// </summary>
        public static string FormatBA(string In, string B, string A, int placeB, int placeA)
        {
            string st;
            int i;
            string s = "          ";
            int e = 1;

            if (In.Trim() == "") { In = "0"; }
            In = In.Replace(Obecne.RegWork.sep, ".");

            if (placeA < 1 || placeA > 10) { placeA = 3; }

            double n = Double.Parse(In, CultureInfo.InvariantCulture);
            // Ten decimals are formatted and then cut to placeA, so the extra digits are dropped,
            // not rounded. For example, 2.999 with placeA = 2 becomes "2.99".
            st = n.ToString("0.0000000000");
            
            // The separator is found in the current-culture text through Obecne.RegWork.sep. The
            // substring keeps the separator plus placeA digits.
            i = st.LastIndexOf(Obecne.RegWork.sep);
            st = st.Substring(0, i + 1 + placeA);

            i = st.Length;
            e = i - placeA - 1;

            // placeB is first widened to fit the integer part and only then held to 1..10. An
            // integer part longer than 10 characters therefore gets a field of 10 and no padding.
            if (placeB < e) { placeB = e; }
            if (placeB < 1 || placeB > 10) { placeB = 10; }
          
            s = s.Remove(1, 10 - placeB);

            if (e < placeB)
            {
                s = s.Remove(1, e);
            }
            else
            {
                s = pNUL;
            }

            st = B + pNUL + s + st + A;
			st = st.Replace(Obecne.RegWork.sep, ".");
			return st;
		} //FormatBA

		/// <summary>
		/// Builds the one-line reading shown in the labels: the horizontal angle, the distance with
		/// a 3-character integer field, and the vertical angle. Each value follows its label from
		/// ATmessages, and the three are joined by spaces.
		/// </summary>
		private string FormatMeas(string A, string B, string C)
		{
			return FormatAngle(A,ATmessages.AT006) + " " + FormatOther(B,ATmessages.AT007,3) + " " +
				FormatAngle(C,ATmessages.AT008);
		}		

		/// <summary>
		/// Starts the straight-line check after clearing both result labels. Code "CC" makes
		/// Indikator_Meas show progress on lbTC_C_ME.
		/// </summary>
		private void btTC_C_Click(object sender, System.EventArgs e)//Control Straight Line - KontrolaPrimky
		{
			lbTC_C_ME.Text = pNUL;
			lbTC_C_ED.Text = pNUL;		
			Work_STOP_START(btTC_C);
            KamData = "CC"; MerSimul(0);
		} //btTC_C_Click

		private void btTCL_HO_Click(object sender, System.EventArgs e)//Measurement Back
		{
            panMain.BringToFront();
		} //btTCL_HO_Click

		private void btTCL_UP_Click(object sender, System.EventArgs e)//Measurement Back
		{
			panT_Set.BringToFront();
		} //btTCL_UP_Click

		/// <summary>
		/// Clears the athlete entry and result labels, saves through SaveLog_TC_Last and opens the
		/// competition panel with the ID box ready.
		/// </summary>
		private void btTCL_DO_Click(object sender, System.EventArgs e)
		{
			txTE_ATID.Text = pNUL;
			lbTE_ME.Text = pNUL;
			lbTE_EDM.Text = pNUL;
			SaveLog_TC_Last(); 
			Meas_COMP_Panel();
			
		} //btTCL_DO_Click		

		private void btTF_HO_Click(object sender, System.EventArgs e)//Measurement Back
		{
			panMain.BringToFront();
		} //btTF_HO_Click

		private void btTF_UP_Click(object sender, System.EventArgs e)//Measurement Back
		{
            // PanSet_TE is told whether done is enabled. Done is enabled only when a circle stored
            // by btTF_ST_Click has not been cleared by a new reading since.
            if (btTF_DO.Enabled) { PanSet_TE(1, true); } else { PanSet_TE(1, false); }
			panT_Set.BringToFront();
		} //btTF_UP_Click

		private void btTF_O_Click(object sender, System.EventArgs e)
		{
			lbTF_O_M.Text = pNUL;
            // The orientation reading uses code "FO". That code has no case in Indikator_Meas, so
            // progress shows on that method's default label, lbTC_C_ME.
            KamData = "FO"; MerSimul(2);			
		} //btTF_O_Click
		
		/// <summary>
		/// First of three circle readings. Each step clears its own value and label plus the result
		/// lbTF_R, locks store and done, and enables the next step button, so the steps open in the
		/// order M1, M2, M3.
		/// </summary>
		private void btTF_M1_Click(object sender, System.EventArgs e)
		{
			allevents f;string nt_id =pNUL;string meno = pNUL;
			Return_Name(out f,ref nt_id,ref meno);

			// Return_Name passes back the current event itself (allevents is a class), so this
			// clears its first circle reading.
			f.cr1_m = m_null;
			lbTF_M1_M.Text = pNUL; lbTF_R.Text = pNUL;
			btTF_ST.Enabled = false;
			btTF_DO.Enabled = false;
			btTF_M2.Enabled = true;
			Work_STOP_START(btTF_M1);
            KamData = "K1"; MerSimul(0);
		} //btTF_M1_Click

		private void btTF_M2_Click(object sender, System.EventArgs e)
		{
			allevents f;string nt_id =pNUL;string meno = pNUL;
			Return_Name(out f,ref nt_id,ref meno);

			f.cr2_m = m_null;
			lbTF_M2_M.Text = pNUL; lbTF_R.Text = pNUL;
			btTF_ST.Enabled = false;
			btTF_DO.Enabled = false;
			// M3 is unlocked only once M2 has been started.
			btTF_M3.Enabled = true;
			Work_STOP_START(btTF_M2);
            KamData = "K2"; MerSimul(0);
		} //btTF_M2_Click

		private void btTF_M3_Click(object sender, System.EventArgs e)
		{
			allevents f;string nt_id =pNUL;string meno = pNUL;
			Return_Name(out f,ref nt_id,ref meno);

			// This is the last circle reading, so no later step button is enabled.
			f.cr3_m = m_null;
			lbTF_M3_M.Text = pNUL; lbTF_R.Text = pNUL;
			btTF_ST.Enabled = false;
			btTF_DO.Enabled = false;
			Work_STOP_START(btTF_M3);
            KamData = "K3"; MerSimul(0);
		}//btTF_M3_Click

		private void btTF_ST_Click(object sender, System.EventArgs e)
		{
			// Done opens only after storing, and any new circle reading locks it again.
			Store_FL(); btTF_DO.Enabled = true;
		} //btTF_ST_Click		

		private void btTF_DO_Click(object sender, System.EventArgs e)
		{
			txTE_ATID.Text = pNUL;
			lbTE_ME.Text = pNUL;
			lbTE_EDM.Text = pNUL;
            if (btTF_DO.Enabled) { PanSet_TE(1, true); } else { PanSet_TE(1, false); }
			Meas_COMP_Panel();			
		} //btTF_DO_Click
		
		private void btTFL_HO_Click(object sender, System.EventArgs e)
		{
			panMain.BringToFront();
		} //btTFL_HO_Click
		
		private void btTFL_UP_Click(object sender, System.EventArgs e)
		{
			panT_Set.BringToFront();
		} //btTFL_UP_Click

		private void btTFL_DO_Click(object sender, System.EventArgs e)
		{
			txTE_ATID.Text = pNUL;
			lbTE_ME.Text = pNUL;
			lbTE_EDM.Text = pNUL;
			SaveLog_TFL_Last(); 
			Meas_COMP_Panel();						
		} //btTFL_DO_Click

		private void btHFL_HO_Click(object sender, System.EventArgs e)
		{
			panMain.BringToFront();
		} //btHFL_HO_Click

		private void btHFL_UP_Click(object sender, System.EventArgs e)
		{
			panH_Set.BringToFront();
		} //btHFL_UP_Click

		private void btHF_O_Click(object sender, System.EventArgs e)
		{
			lbHF_O_M.Text = pNUL;
            KamData = "HO"; MerSimul(2);						
		} //btHF_O_Click

		/// <summary>
		/// First of two line readings. M1 clears the event's c_m and M2 clears its l_m, and both
		/// also clear the check result lbHF_C_M.
		/// </summary>
		private void btHF_M1_Click(object sender, System.EventArgs e)
		{
			allevents f;string nt_id =pNUL;string meno = pNUL;
			Return_Name(out f,ref nt_id,ref meno);

			f.c_m = m_null;
			lbHF_M1_M.Text = pNUL; lbHF_C_M.Text = pNUL;
			btHF_ST.Enabled = false;
			btHF_DO.Enabled = false;
			// The check button is locked together with store and done. btHF_ST_Click unlocks it
			// along with done.
			btHF_C.Enabled = false;
			btHF_M2.Enabled = true;
			Work_STOP_START(btHF_M1);
            KamData = "L1"; MerSimul(0);
		} //btHF_M1_Click

		private void btHF_M2_Click(object sender, System.EventArgs e)
		{
			allevents f;string nt_id =pNUL;string meno = pNUL;
			Return_Name(out f,ref nt_id,ref meno);

			f.l_m = m_null;
			lbHF_M2_M.Text = pNUL; lbHF_C_M.Text = pNUL;
			btHF_ST.Enabled = false;
			btHF_DO.Enabled = false;
			btHF_C.Enabled = false;			
			Work_STOP_START(btHF_M2);
            KamData = "L2"; MerSimul(0);
		}//btHF_M2_Click

		/// <summary>
		/// Check reading under code "HC". It is available only after btHF_ST_Click.
		/// </summary>
		private void btHF_C_Click(object sender, System.EventArgs e)
		{
			lbHF_C_M.Text = pNUL;						
			Work_STOP_START(btHF_C);
            KamData = "HC"; MerSimul(0);
		} //btHF_C_Click
		
		private void btHF_HO_Click(object sender, System.EventArgs e)
		{
			panMain.BringToFront();			
		} //btHF_HO_Click

		private void btHF_ST_Click(object sender, System.EventArgs e)
		{			
			Store_HFL(); btHF_C.Enabled = true; btHF_DO.Enabled = true;
		} //btHF_ST_Click
		
		private void btHF_DO_Click(object sender, System.EventArgs e)
		{
			txTE_ATID.Text = pNUL;
			lbTE_ME.Text = pNUL;
			lbTE_EDM.Text = pNUL;
            // PanSet_HJ is told whether the stored line is still valid, which is shown by whether
            // done is enabled.
            if (btHF_DO.Enabled) { PanSet_HJ(true); } else { PanSet_HJ(false); }
			Meas_COMP_Panel();			
		} //btHF_DO_Click

		private void btHF_UP_Click(object sender, System.EventArgs e)
		{
            if (btHF_DO.Enabled) { PanSet_HJ(true); } else { PanSet_HJ(false); }
			panH_Set.BringToFront();
		} //btHF_UP_Click

		private void btHFL_DO_Click(object sender, System.EventArgs e)
		{
			txTE_ATID.Text = pNUL;
			lbTE_ME.Text = pNUL;
			lbTE_EDM.Text = pNUL;
			// On this path PanSet_HJ always gets true, and it is called before the last log entry
			// is saved.
			PanSet_HJ(true);
			SaveLog_HFL_Last();				
			Meas_COMP_Panel();	
		} //btHFL_DO_Click

		/// <summary>
		/// Shows the competition measuring panel and leaves the cursor in the athlete ID box with
		/// its text selected.
		/// </summary>
		private void Meas_COMP_Panel()
		{
            panTE_Meas.BringToFront();
			panTE_Meas.Focus();
			Set_ATHLET();
		} //Meas_COMP_Panel

		private void Set_ATHLET()
		{
			// The text is selected before focusing, so the next keystrokes replace the previous
			// athlete ID. txTE_ATID_GotFocus selects again when focus arrives some other way.
			txTE_ATID.SelectAll();
			txTE_ATID.Focus();
		} //Set_ATHLET

        /// <summary>
        /// Confirms the info prompt. The result is saved and lbTE_ED reports either a foul or an
        /// event as sent. When Foul_S and Event_S are both set or both clear, the label keeps its
        /// previous text.
        /// </summary>
        private void btI_YE_Click(object sender, System.EventArgs e)
        {
            panInfo.SendToBack();
            SaveLog_Result();
            if (Foul_S && !Event_S)
            {
                this.lbTE_ED.Text = ATmessages.EventD + ATmessages.FoulSend;
            }
            else if (!Foul_S && Event_S)
            {
                this.lbTE_ED.Text = ATmessages.EventD + ATmessages.EventSend;
            }            
            Set_ATHLET();
        } //btI_YE_Click

		private void txTE_ATID_GotFocus(object sender, System.EventArgs e)
		{
			txTE_ATID.SelectAll();
		} //txTE_ATID_GotFocus

		/// <summary>
		/// Declines the prompt without saving and returns to the athlete ID box.
		/// </summary>
		private void btI_NO_Click(object sender, System.EventArgs e)
		{
			panInfo.SendToBack();
			Set_ATHLET();
		} //btI_NO_Click

		private void frMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		} //frMain_Closing

		private void timeBattery_Tick(object sender, System.EventArgs e)
		{
		} //timeBattery_Tick

		private void timerWait_Tick(object sender, System.EventArgs e)
		{
		}//timerWait_Tick

		/// <summary>
		/// Stops the reading whose code KamData currently holds.
		/// </summary>
		private void btStopMeas_Click(object sender, System.EventArgs e)
		{
			Work_STOP_MEAS(KamData);
		}

		/// <summary>
		/// Writes "Measuring ..." when typ is 1, and clears the label for any other typ, on the
		/// label tied to the current KamData code. Codes with no case, such as "FO", "HO", "GO" or
		/// "PV", fall back to lbTC_C_ME, the initial value of KamInd.
		/// </summary>
		private void Indikator_Meas(int typ)
		{
            Label KamInd = lbTC_C_ME;
            switch (KamData)
            {
                case "CM":
                    KamInd = lbTC_M_ME;
                    break;
                case "CC":
                    KamInd = lbTC_C_ME;
                    break;
                case "K1":
                    KamInd = lbTF_M1_M;
                    break;
                case "K2":
                    KamInd = lbTF_M2_M;
                    break;
                case "K3":
                    KamInd = lbTF_M3_M;
                    break;
                case "L1":
                    KamInd = lbHF_M1_M;
                    break;
                case "L2":
                    KamInd = lbHF_M2_M;
                    break;
                case "HC":
                    KamInd = lbHF_C_M;
                    break;
                case "EM":
                    KamInd = lbTE_ME;
                    break;

                case "TCP1B":
                    KamInd = lbCOP_BE1;
                    break;
                case "TCP1A":
                    KamInd = lbCOP_AF1;
                    break;
                case "TCP2B":
                    KamInd = lbCOP_BE2;
                    break;
                case "TCP2A":
                    KamInd = lbCOP_AF2;
                    break;
                case "TCP3B":
                    KamInd = lbCOP_BE3;
                    break;
                case "TCP3A":
                    KamInd = lbCOP_AF3;
                    break;
                case "SECLL":
                    KamInd = lbSEC_LE_L;
                    break;
                case "SECRL":
                    KamInd = lbSEC_RI_L;
                    break;
                case "SECLP":
                    KamInd = lbSEC_LE_P;
                    break;
                case "SECRP":
                    KamInd = lbSEC_RI_P;
                    break;
                case "G1":
                    KamInd = lbPGP_P1;
                    break;
                case "G2":
                    KamInd = lbPGP_P2;
                    break;
                case "G3":
                    KamInd = lbPGP_P3;
                    break;
                case "B1":
                    KamInd = lbPBP_1M;
                    break;
                case "B2":
                    KamInd = lbPBP_2M;
                    break;
            }

            if (typ == 1) { KamInd.Text = "Measuring ..."; } else { KamInd.Text = ""; }
		} //Indikator_Meas

		/// <summary>
		/// Shows Hlaska in a modal warning box. The caller continues once OK is pressed.
		/// </summary>
		private void Chyba(string Hlaska)
		{          
            MessageBox.Show(Hlaska, "Athletics", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		} //Chyba

		#endregion Switch and Set

		private void txTE_ATID_LostFocus(object sender, System.EventArgs e)
		{
		} //txTE_ATID_LostFocus

		private void btPGP_ORM_Click(object sender, System.EventArgs e)//Orientace Meas
		{
			lbPGP_ORM.Text = pNUL;
            KamData = "GO"; MerSimul(2);			
		} //btPGP_ORM_Click
		
		/// <summary>
		/// First of three point readings kept in a.P as cr1_m, cr2_m and cr3_m. Like the circle
		/// steps, each clears its reading and both result labels, locks store and done, and enables
		/// the next step.
		/// </summary>
		private void btPGP_P1_Click(object sender, System.EventArgs e)
		{
			a.P.cr1_m = m_null;
            lbPGP_P1.Text = pNUL; lbPGP_RE.Text = pNUL; lbPGP_RE1.Text = pNUL;
			btPGP_ST.Enabled = false;
			btPGP_DO.Enabled = false;
			btPGP_P2.Enabled = true;
			Work_STOP_START(btPGP_P1);
            KamData = "G1"; MerSimul(0); 
		} //btPGP_P1_Click

		private void btPGP_P2_Click(object sender, System.EventArgs e)
		{
			a.P.cr2_m = m_null;
            lbPGP_P2.Text = pNUL; lbPGP_RE.Text = pNUL; lbPGP_RE1.Text = pNUL;
			btPGP_ST.Enabled = false;
			btPGP_DO.Enabled = false;
			btPGP_P3.Enabled = true;
			Work_STOP_START(btPGP_P2);
            KamData = "G2"; MerSimul(0); 
		} //btPGP_P2_Click

		private void btPGP_P3_Click(object sender, System.EventArgs e)
		{
			a.P.cr3_m = m_null;
            lbPGP_P3.Text = pNUL; lbPGP_RE.Text = pNUL; lbPGP_RE1.Text = pNUL;
			btPGP_ST.Enabled = false;
			btPGP_DO.Enabled = false;
			Work_STOP_START(btPGP_P3);
            KamData = "G3"; MerSimul(0); 
		}//btPGP_P3_Click

		private void btPGP_HO_Click(object sender, System.EventArgs e)
		{
			panMain.BringToFront();
		} //btPGP_HO_Click

		private void btPGP_ST_Click(object sender, System.EventArgs e)
		{
			// Done opens only after Store_GP.
			Store_GP(); btPGP_DO.Enabled = true;
		} //btPGP_ST_Click
		
		private void btPGP_DO_Click(object sender, System.EventArgs e)
		{
            if (btPGP_DO.Enabled) { PanSet_PV(false); } else { PanSet_PV(false); }			
			// Logs a.P, passed by reference, with ATmessages.AT00P and ATR0P. ATR0P is also the
			// registry section used in btP_PROK_Click.
			SaveLog_GP(ref a.P, ATmessages.AT00P, ATmessages.ATR0P); 
			panP_Base.BringToFront();			
		} //btPGP_DO_Click

		private void btPGP_UP_Click(object sender, System.EventArgs e)
		{
            if (btPGP_DO.Enabled) { PanSet_PV(false); } else { PanSet_PV(false); }			
			panP_Set.BringToFront();
		} //btPGP_UP_Click
		
		private void btPLA_UP_Click(object sender, System.EventArgs e) // OK Measurement Back
		{
			panP_Set.BringToFront();
		} //btPLA_UP_Click

		private void btPLA_HO_Click(object sender, System.EventArgs e)/// Storno Measurement Back
		{
			panMain.BringToFront();
		} //btPLA_HO_Click		

		private void btP_PROK_Click(object sender, System.EventArgs e)
		{
            // The separator is converted to "." so the prism height parses the same way under any
            // culture. The KeyPress filter lets only digits and "." in, but an empty field or two
            // dots is still no number: it is refused with a message and the screen stays.
            double prism;
            if (!Double.TryParse(txP_PRHE.Text.Replace(Obecne.RegWork.sep, "."), NumberStyles.Float, CultureInfo.InvariantCulture, out prism)) { Chyba(ATmessages.AT066); return; }
            a.P.prism = prism;
			// Keeps the prism height under "PVPrism". ToString here writes it in the current
			// culture's format.
			Obecne.RegWork.SetRegister(ATmessages.ATR0P, "PVPrism", a.P.prism.ToString());
			panP_GP.BringToFront();			
		}  //btP_PROK_Click

		private void btP_PRESC_Click(object sender, System.EventArgs e)
		{
			panP_Set.BringToFront();
		} //btP_PRESC_Click		

		#region Connection & Exit

		private void btE_YES_Click(object sender, System.EventArgs e)
		{
			Close();
		} //btE_YES_Click

		private void btE_NO_Click(object sender, System.EventArgs e)
		{
			panMain.BringToFront();
		} //btE_NO_Click

		#endregion Connection & Exit		

		private void btPV_HO_Click(object sender, System.EventArgs e)
		{
			// Stops any running reading and clears KamData. It then resets the PV view to its
			// first page, hides the OR and NE buttons and restores their texts before showing the
			// main panel.
			StopMeasSimul();
			KamData = pNUL;
			btPV_OR.Visible = false; btPV_NE.Visible = false;
			btPV_OR.Text = ATmessages.ATBOR;
			btPV_P2.Text = ATmessages.AT404;
			panPV_P1.BringToFront();
			panMain.BringToFront();
		}

		private void btPV_UP_Click(object sender, System.EventArgs e)
		{
			// Does the same reset as btPV_HO_Click but returns to the settings panel.
			StopMeasSimul();
			KamData = pNUL;
			btPV_OR.Visible = false; btPV_NE.Visible = false;
			btPV_OR.Text = ATmessages.ATBOR;
			btPV_P2.Text = ATmessages.AT404;
			panPV_P1.BringToFront();
			panP_Set.BringToFront();
		}

		private void btPV_P1_Click(object sender, System.EventArgs e)
		{
			try
			{
				StopMeasSimul();
				KamData = pNUL;
				// Code "PV" is set just before MerSimul starts. Any exception from these steps is
				// shown in a message box instead of leaving the handler.
				KamData = "PV"; MerSimul(1);
				btPV_OR.Visible = false; btPV_NE.Visible = false;
				btPV_OR.Text = ATmessages.ATBOR;
				btPV_P2.Text = ATmessages.AT404;
				lbPV_Meas.Text = lbP_Set.Text + pMPM + ATmessages.MeasEV;
				btPV_ST.Visible = true;
				panPV_P1.BringToFront();
				txPV_ATID.Focus();
			}
			catch (Exception Ex1)
			{
				MessageBox.Show(Ex1.Message);
			}
		} //btPV_P1_Click

		private void btPV_P2_Click(object sender, System.EventArgs e)
		{
			StopMeasSimul();
			KamData = pNUL;

			lbPV_Meas.Text = lbP_Set.Text + pMPM + ATmessages.ViewLF;
			btPV_ST.Visible = false;
			btPV_OR.Visible = true; btPV_NE.Visible = true;
			btPV_OR.Text = ATmessages.ATBOR;
			btPV_P2.Text = ATmessages.AT404;
			panPV_P2.BringToFront();
			// Shows the event's log, read from the path built from a.p_log, a.P.log and
			// a.P.Log_DT.
			txPV_VIEW.Text = Obecne.FileWork.ReadLog(a.p_log + a.P.log + a.P.Log_DT);
			// Placing the caret at the end and scrolling to it brings the latest entries into
			// view.
			txPV_VIEW.SelectionStart = txPV_VIEW.TextLength;
			txPV_VIEW.Focus();
			txPV_VIEW.ScrollToCaret();
		} //btPV_P2_Click

		private void txP_PRHE_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Control keys such as Backspace pass. Any other key that is not a digit or "." is
			// dropped by setting Handled, so a comma is refused even where it is the locale's
			// separator.
			if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
			{e.Handled = true;}
		} //txP_PRHE_KeyPress

		private void btPLA_DO_Click(object sender, System.EventArgs e)
		{
            SaveLog_GPLast(ref a.P, ATmessages.AT00P, ATmessages.ATR0P); Del_BP();			
			panP_Base.BringToFront();
		}

		private void btPBP_1_Click(object sender, System.EventArgs e)
		{
			// BP_Swap tells which slot holds the first point's reading: normally c_m, and l_m
			// after WorkBP_ME has swapped the points.
			if (BP_Swap) { a.P.l_m = m_null; } else { a.P.c_m = m_null; }
            lbPBP_1M.Text = pNUL;
			btPBP_ST.Enabled = false;
			btPBP_DO.Enabled = false;
			btPBP_2.Enabled = true;
			Work_STOP_START(btPBP_1);
            KamData = "B1"; MerSimul(0); 
		} //btPBP_1_Click

		private void btPBP_2_Click(object sender, System.EventArgs e)
		{
			if (BP_Swap) { a.P.c_m = m_null; } else { a.P.l_m = m_null; }
            lbPBP_2M.Text = pNUL;
            btPBP_ST.Enabled = false;
			btPBP_DO.Enabled = false;
			Work_STOP_START(btPBP_2);
            KamData = "B2"; MerSimul(0); 
		} //btPBP_2_Click

		private void btPBP_HO_Click(object sender, System.EventArgs e)
		{
			panMain.BringToFront();
		} //btPBP_HO_Click
		
		private void btPBP_ST_Click(object sender, System.EventArgs e)
		{
            // A blank offset is written as "0.000" before storing, which is also what WorkBP_ME
            // does with a blank field.
            if (txPBP_OF.Text == pNUL) { txPBP_OF.Text = "0.000"; }
			Store_BP(); btPBP_DO.Enabled = true;
		} //btPBP_ST_Click

		private void btPBP_DO_Click(object sender, System.EventArgs e)
		{
            if (btPGP_DO.Enabled) { PanSet_PV(true); } else { PanSet_PV(false); }
			txPV_ATID.Text = pNUL;
			lbPV_HEIGHT.Text = pNUL;
			btPV_ST.Enabled = true;
			panPV_Meas.BringToFront();
            panPV_Meas.Focus();
			txPV_ATID.Focus(); 
		} //btPBP_DO_Click

		private void btPBP_UP_Click(object sender, System.EventArgs e)
		{
            // PanSet_PV is told whether the stored base is still valid, which is shown by whether
            // done is enabled.
            if (btPBP_DO.Enabled) { PanSet_PV(true); } else { PanSet_PV(false); }
			panP_Set.BringToFront();
		} //btPBP_UP_Click

        /// <summary>
        /// Computes the pole-vault base from two readings: T selects which one is being recorded (1
        /// sets c_m/c_p, 2 sets l_m/l_p, the other way round once they are swapped; anything else
        /// is treated as 1). Once both are present, uSTRED receives the horizontal direction from
        /// the station to the midpoint of the two points; otherwise it is set to 0.
        /// </summary>
        private void WorkBP_ME(string sHz, string sD, string sVz, int T, ref double uSTRED)
		{
            ZUCalc.t_meas Mer = new t_meas(); GeoCalc.Init_t_meas(ref Mer); 
			Obecne.meas m = m_null;
            point3D ST3D = new point3D();  GeoCalc.Init_point3D(ref ST3D);
            point3D P1_1 = new point3D();  GeoCalc.Init_point3D(ref P1_1);
            point3D P1_2 = new point3D();  GeoCalc.Init_point3D(ref P1_2);
            point P1 = new point(); GeoCalc.Init_point(ref P1);
            point P2 = new point(); GeoCalc.Init_point(ref P2);
            point PX = new point(); GeoCalc.Init_point(ref PX);
            point PB = new point(); GeoCalc.Init_point(ref PB);
            point PBP = new point(); GeoCalc.Init_point(ref PBP);
            point PCP = new point(); GeoCalc.Init_point(ref PCP);

            Obecne.pointAT PATT; init_pointAT(out PATT);
            double ff = 0;
            double uGama;
            Vypocet Vys31 = new Vypocet(); GeoCalc.Init_Vypocet(ref Vys31);
            Vypocet Vys12 = new Vypocet(); GeoCalc.Init_Vypocet(ref Vys12);
            Vypocet Vys32 = new Vypocet(); GeoCalc.Init_Vypocet(ref Vys32);
            Vypocet Vys23 = new Vypocet(); GeoCalc.Init_Vypocet(ref Vys23);
            Trojuhelnik Troj123 = new Trojuhelnik();  GeoCalc.Init_Trojuhelnik(ref Troj123);
         
            // GeoCalc.Ro is 200/π, the number of gon in one radian, so these results are
            // worked in gon, matching the "g" suffix that FormatAngle appends.
            Vys31.JedUhel = GeoCalc.Ro; Vys12.JedUhel = GeoCalc.Ro; Vys32.JedUhel = GeoCalc.Ro; Vys23.JedUhel = GeoCalc.Ro;
			// The station ST becomes a 3D point. Each reading is projected from it by Rajon3D with
			// orientation 0 into P1_2.
			ST3D = in_pointAT_3D(ST);

            // Any T other than 1 or 2 is handled as 1.
            if (T < 1 || T > 2) { T = 1; }

            // The label follows the button that was pressed, not the slot, so it is written before
            // T is remapped through BP_Swap.
            if (T == 1)
			{
                lbPBP_1M.Text = ATmessages.AT568 +  FormatMeas(sHz, sD, sVz);
			}
            else if (T == 2)
			{
                lbPBP_2M.Text = ATmessages.AT569 +  FormatMeas(sHz, sD, sVz);
			}

            // After a swap below, the first point's reading stands in l_m and the second's in c_m.
            if (BP_Swap) { T = 3 - T; }
            // Sv and Cv are set to 0 and the unit to gon before any projection.
            Mer.Sv = 0; Mer.Cv = 0; Mer.uj = GeoCalc.Ro; 
			// Only the slot for this reading is parsed and projected here. The other slot keeps
			// its earlier reading and point.
			if (T == 1)
			{
                a.P.c_m = ret_meas(sHz, sD, sVz);
				Mer.Hz = a.P.c_m.Hz; Mer.d = a.P.c_m.d; Mer.Vz = a.P.c_m.Vz;
			    GeoCalc.Rajon3D(ST3D, P1_1, 0, Mer, ref P1_2, false);
                a.P.c_p = in_point3D_AT(P1_2);
			}
            else if (T == 2)
			{
                a.P.l_m = ret_meas(sHz, sD, sVz);
				Mer.Hz = a.P.l_m.Hz; Mer.d = a.P.l_m.d; Mer.Vz = a.P.l_m.Vz;
				GeoCalc.Rajon3D(ST3D, P1_1, 0, Mer, ref P1_2, false);
                a.P.l_p = in_point3D_AT(P1_2);
			}

            // -9999 marks a missing value. All three components of both readings must be present
            // before the base is computed.
            if (a.P.c_m.Hz != -9999 && a.P.c_m.d != -9999 && a.P.c_m.Vz != -9999 &&
                a.P.l_m.Hz != -9999 && a.P.l_m.d != -9999 && a.P.l_m.Vz != -9999)
			{
                // Both points are projected again from their readings, so the offset of an earlier
                // pass is not applied a second time when one point is measured again.
                Mer.Hz = a.P.c_m.Hz; Mer.d = a.P.c_m.d; Mer.Vz = a.P.c_m.Vz;
                GeoCalc.Rajon3D(ST3D, P1_1, 0, Mer, ref P1_2, false); a.P.c_p = in_point3D_AT(P1_2);
                Mer.Hz = a.P.l_m.Hz; Mer.d = a.P.l_m.d; Mer.Vz = a.P.l_m.Vz;
                GeoCalc.Rajon3D(ST3D, P1_1, 0, Mer, ref P1_2, false); a.P.l_p = in_point3D_AT(P1_2);
				P1 = in_pointAT_POINT(a.P.c_p);
				P2 = in_pointAT_POINT(a.P.l_p);
				PX = in_pointAT_POINT(ST);

                // BodDoPrimkyZ relates the station PX to the line P1–P2. When it reports KdePoz as
                // -1, the two points and their readings are exchanged, and PB, just filled by the
                // call, is reused as scratch for the swap.
                GeoCalc.BodDoPrimkyZ(P1, P2, PX, ref Vys31, ref PB);

				if (Vys31.KdePoz == -1)
				{
                    GeoCalc.Init_point(ref PB);
					PB = P1; 
                    P1 = P2;
					P2 = PB; 
                    PATT = a.P.c_p;
					a.P.c_p = a.P.l_p; 
                    a.P.l_p = PATT;
					m = a.P.c_m; 
                    a.P.c_m = a.P.l_m; 
                    a.P.l_m = m;
                    // Flipping BP_Swap keeps later T values, and the clears in btPBP_1_Click and
                    // btPBP_2_Click, pointed at the slots the points now occupy.
                    BP_Swap = !BP_Swap;
				}

                // The locale's separator is read as ".". Text that is still no number is reported,
                // and s_offset falls back to 0, shown as "0.000". A blank field is both treated as
                // 0 and rewritten as "0.000".
                if (txPBP_OF.Text != pNUL)
				{
					try
					{
                        a.P.s_offset = Double.Parse(txPBP_OF.Text.Replace(Obecne.RegWork.sep, "."), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					catch
					{
						a.P.s_offset = 0;
                        txPBP_OF.Text = "0.000"; Chyba(ATmessages.AT066);
					}
				}
				else
				{
					a.P.s_offset = 0;
                    txPBP_OF.Text = "0.000";
				}
                // Both ends are moved by s_offset with RajonZ, each taken from the other end with
                // angles π/2 and 1.5π. Only x and y are replaced, so the heights from the readings
                // stay.
                if (a.P.s_offset != 0)
				{
                    GeoCalc.RajonZ(P1, P2, ff,Math.PI/2, a.P.s_offset,ref PB, true, 1);
					a.P.c_p.y =PB.Y; a.P.c_p.x =PB.X;

                    GeoCalc.Init_point(ref PB);
                    GeoCalc.RajonZ(P2, P1, ff, Math.PI*1.5, a.P.s_offset, ref PB, true, 1);
					a.P.l_p.y =PB.Y; a.P.l_p.x =PB.X;
				}
				
				P1 = in_pointAT_POINT(ST);
				P2 = in_pointAT_POINT(a.P.c_p);
				PX = in_pointAT_POINT(a.P.l_p);
				

                // Midpoint of the base: with c_p at (0, 0) and l_p at (4, 2), PBP is (2, 1).
                PBP.Y = a.P.c_p.y + (a.P.l_p.y - a.P.c_p.y) / 2;
				PBP.X = a.P.c_p.x + (a.P.l_p.x - a.P.c_p.x) / 2;

                // Three distances form the triangle of station, c_p and midpoint: a runs from the
                // station to c_p, b from the station to the midpoint, and c from c_p to the
                // midpoint. Troj returns gama in radians, and Ro converts it to gon.
                GeoCalc.JiznikZ(P1, P2, ref Vys12);
                GeoCalc.JiznikZ(P1, PBP, ref Vys32);
                GeoCalc.JiznikZ(P2, PBP, ref Vys23);

				Troj123.a = Vys12.DelBod; Troj123.b = Vys32.DelBod; Troj123.c = Vys23.DelBod;
                GeoCalc.Troj(ref Troj123);
				uGama = Troj123.gama * GeoCalc.Ro;

                m = a.P.c_m;
				// Adding that angle to the bearing of c_p, after any offset shift, turns it toward
				// the midpoint. Uhel then brings the sum back into one full-circle range; for
				// example, 390 + 15 becomes 5 gon.
				m.Hz = Vys12.Smernik +uGama;
                m.Hz = GeoCalc.Uhel(m.Hz, GeoCalc.Ro);
				uSTRED = m.Hz;
			}
			else
			{
				// With any reading component missing, the direction is reported as 0.
				uSTRED = 0;
			}

            // Store opens only when IsMeas accepts both readings, whichever branch ran above.
            if (IsMeas(a.P.c_m) && IsMeas(a.P.l_m))
            {
                btPBP_ST.Enabled = true;
            }
            else
            {
                btPBP_ST.Enabled = false; 
            }
		}  //WorkBP_ME
	} //frMain
}
