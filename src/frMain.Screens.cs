/*
 * Builds the form's screens in code: a title label across the top, and under it one panel per
 * screen, all at the same place, so showing a screen means calling BringToFront on its panel. Pan,
 * Rows, Row and ButtonRow give every screen the same pattern: a title row, stacked rows that pair
 * a button with its reading label, and a row of buttons along the bottom edge. Buttons are wired
 * as they are laid out, either to a lambda that moves between panels or to a named handler, and
 * several start disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obecne;

namespace Athletics
{
    // The screens: every one is a panel under the title label, shown with BringToFront.
    public partial class frMain
    {
        /// <summary>
        /// Heights in pixels: h_NAME for a screen's title row, h_BUTT for each button row and
        /// h_LINE for the divider on the measuring screen.
        /// </summary>
        private const int h_NAME = 24, h_BUTT = 30, h_LINE = 4;
        private Size s;
        /// <summary>
        /// _th is the y under the title where every screen starts; _dl and _hap place the measuring
        /// pages and their divider in InitTE_Meas.
        /// </summary>
        private int _th, _hl, _dl, _hap;
        private Label lbfrmMain = new Label();

        private Panel panMain = new Panel(), panThrow = new Panel(), panJump = new Panel(), panOptions = new Panel(),
            panT_Set = new Panel(), panH_Set = new Panel(), panP_Set = new Panel(), panInfo = new Panel(), panEnd = new Panel(),
            panTC_Meas = new Panel(), panTC_Last = new Panel(), panTF_Meas = new Panel(), panTF_Last = new Panel(),
            panHF_Meas = new Panel(), panHF_Last = new Panel(), panTE_Meas = new Panel(), panTE_P1 = new Panel(),
            panTE_P2 = new Panel(), panTE_P3 = new Panel(), panTEL2 = new Panel(), panP_PR = new Panel(),
            panP_GP = new Panel(), panP_Last = new Panel(), panP_Base = new Panel(), panPV_Meas = new Panel(),
            panPV_P1 = new Panel(), panPV_P2 = new Panel();

        private Button btTE = new Button(), btTS_DO = new Button(), btHS_DO = new Button(), btPSBP = new Button(),
            btPSMC = new Button(), btTC_O = new Button(), btTC_M = new Button(), btTC_C = new Button(), btTC_DO = new Button(),
            btTF_O = new Button(), btTF_M1 = new Button(), btTF_M2 = new Button(), btTF_M3 = new Button(),
            btTF_ST = new Button(), btTF_DO = new Button(), btHF_O = new Button(), btHF_M1 = new Button(),
            btHF_M2 = new Button(), btHF_C = new Button(), btHF_ST = new Button(), btHF_DO = new Button(),
            btPGP_ORM = new Button(), btPGP_P1 = new Button(), btPGP_P2 = new Button(), btPGP_P3 = new Button(),
            btPGP_ST = new Button(), btPGP_DO = new Button(), btPBP_1 = new Button(), btPBP_2 = new Button(),
            btPBP_ST = new Button(), btPBP_DO = new Button(), btPV_P1 = new Button(), btPV_P2 = new Button(),
            btPV_ST = new Button(), btPV_OR = new Button(), btPV_NE = new Button(), btTE_HO = new Button(),
            btTE_EM = new Button();

        private Label lbTC_O_M = new Label(), lbTC_M_ME = new Label(), lbTC_C_ME = new Label(), lbTC_C_ED = new Label(),
            lbTF_O_M = new Label(), lbTF_M1_M = new Label(), lbTF_M2_M = new Label(), lbTF_M3_M = new Label(),
            lbTF_R = new Label(), lbHF_O_M = new Label(), lbHF_M1_M = new Label(), lbHF_M2_M = new Label(),
            lbHF_C_M = new Label(), lbPGP_ORM = new Label(), lbPGP_P1 = new Label(), lbPGP_P2 = new Label(),
            lbPGP_P3 = new Label(), lbPGP_RE = new Label(), lbPGP_RE1 = new Label(), lbPBP_1M = new Label(),
            lbPBP_2M = new Label(), lbTE_ME = new Label(), lbTE_EDM = new Label(), lbTE_ED = new Label(),
            lbCOP_BE1 = new Label(), lbCOP_AF1 = new Label(), lbSEC_LE_L = new Label(), lbSEC_RI_L = new Label(),
            lbSEC_LE_P = new Label(), lbSEC_RI_P = new Label(), lbP_Set = new Label(), lbPV_Meas = new Label(),
            lbPV_HEIGHT = new Label(), lbI_TX = new Label(), lbTCL_TX = new Label(), lbTFL_TX = new Label(),
            lbHFL_TX = new Label(), lbPLA_TX = new Label(), lbTE_P2T = new Label(), lbTE_P3T = new Label();

        private TextBox txTE_ATID = new TextBox(), txPV_ATID = new TextBox(), txPV_VIEW = new TextBox(),
            txP_PRHE = new TextBox(), txPBP_OF = new TextBox();

        #region Layout helpers

        /// <summary>
        /// The title is 20 pixels high and spans the width; the returned height is what is left for
        /// the screens, 220 for a 240-pixel size, and th receives the 20.
        /// </summary>
        private int InitTitulek(Size s, out int th)
        {
            lbfrmMain.SetBounds(0, 0, s.Width, 20);
            lbfrmMain.Text = ATmessages.AT000;
            lbfrmMain.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lbfrmMain);
            th = lbfrmMain.Height;
            return s.Height - th;
        }

        // a screen under the title, with its own title row
        private void Pan(Panel p, Color c, Label title, string text)
        {
            // The panel sits at y _th and takes its size from the s field rather than from a
            // parameter; the title label fills its top h_NAME pixels.
            p.SetBounds(0, _th, s.Width, s.Height);
            p.BackColor = c;
            Controls.Add(p);
            Row(p, 0, h_NAME, Lb(title, text));
            title.TextAlign = ContentAlignment.MiddleCenter;
        }

        private static Button Bt(Button b, string text, EventHandler ev)
        {
            b.Text = text;
            // The handler is added with +=, so wiring the same button twice makes one click run
            // both handlers.
            b.Click += ev;
            return b;
        }

        private static Label Lb(Label l, string text)
        {
            l.Text = text;
            return l;
        }

        // the controls side by side, sharing the row's width
        private static void Row(Control p, int y, int h, params Control[] c)
        {
            // Integer division shares out the width: 240 pixels over 3 controls gives 80 each, and
            // over 7 gives 34 each, with 2 pixels left at the right; at least one control is
            // needed.
            int w = p.Width / c.Length;
            for (int i = 0; i < c.Length; i++)
            {
                c[i].SetBounds(i * w, y, w, h);
                p.Controls.Add(c[i]);
            }
        }

        // the rows of a screen under its title: one control, or a button and the label of its reading
        private void Rows(Control p, params Control[] c)
        {
            // Rows start just under the title row at y 26 and step by 32: 26, 58, 90, 122.
            int y = h_NAME + 2;
            for (int i = 0; i < c.Length; i++, y += h_BUTT + 2)
            {
                // A button followed by a label shares one row; any other control, including a
                // label with no button before it, gets a row to itself.
                if (c[i] is Button && i + 1 < c.Length && c[i + 1] is Label)
                {
                    Row(p, y, h_BUTT, c[i]);
                    // Row first gives the button the full width; it is then narrowed to 84, the
                    // label takes x 86 to the right edge, and ++i stops the loop from placing the
                    // label again.
                    c[i].Width = 84;
                    c[++i].SetBounds(86, y, p.Width - 86, h_BUTT);
                    p.Controls.Add(c[i]);
                }
                else
                {
                    Row(p, y, h_BUTT, c[i]);
                }
            }
        }

        private void ButtonRow(Control p, params Control[] c)
        {
            Row(p, p.Height - h_BUTT, h_BUTT, c);
        }

        /// <summary>
        /// Each call makes a new button, so every screen that uses it gets its own.
        /// </summary>
        private Button BtHome() { return Bt(new Button(), ATmessages.ATHOME, (o, e) => panMain.BringToFront()); }

        private Button BtUp(Panel up) { return Bt(new Button(), ATmessages.ATUP, (o, e) => up.BringToFront()); }

        // a button that starts a reading, from a page of the measuring screen
        private Button BtPage(Button b, string text, string kam)
        {
            // Each page button stores its own kam code in KamData before MerSimul(0) runs, so one
            // pattern serves every reading on the measuring pages.
            return Bt(b, text, (o, e) => { Work_STOP_START1(b); KamData = kam; MerSimul(0); });
        }

        #endregion

        private void InitMain(Size s)
        {
            Pan(panMain, Zlut, new Label(), ATmessages.AT000);
            // Pole vault has no choice screen of its own and goes straight to SetEvent with its
            // setup screen.
            Rows(panMain, Bt(btTE, ATmessages.AT001, (o, e) => panThrow.BringToFront()),
                Bt(new Button(), ATmessages.AT002, (o, e) => panJump.BringToFront()),
                Bt(new Button(), ATmessages.AT00P, (o, e) => SetEvent(a.P, panP_Set)),
                Bt(new Button(), ATmessages.AT003, (o, e) => panOptions.BringToFront()),
                Bt(new Button(), ATmessages.AT004, (o, e) => panEnd.BringToFront()));
        }

        private void InitThrow(Size s)
        {
            Pan(panThrow, Zlut, new Label(), ATmessages.AT001);
            // All four throws share panT_Set, and SetEvent makes the pressed event the current
            // one.
            Rows(panThrow, Bt(new Button(), ATmessages.AT00D, (o, e) => SetEvent(a.D, panT_Set)),
                Bt(new Button(), ATmessages.AT00H, (o, e) => SetEvent(a.H, panT_Set)),
                Bt(new Button(), ATmessages.AT00J, (o, e) => SetEvent(a.J, panT_Set)),
                Bt(new Button(), ATmessages.AT00S, (o, e) => SetEvent(a.S, panT_Set)));
            ButtonRow(panThrow, BtHome());
        }

        private void InitJump(Size s)
        {
            Pan(panJump, Zlut, new Label(), ATmessages.AT002);
            Rows(panJump, Bt(new Button(), ATmessages.AT00L, (o, e) => SetEvent(a.L, panH_Set)),
                Bt(new Button(), ATmessages.AT00T, (o, e) => SetEvent(a.T, panH_Set)));
            ButtonRow(panJump, BtHome());
        }

        private void InitT_Set(Size s)
        {
            Pan(panT_Set, Zlut, new Label(), ATmessages.AT010);
            // Last centre and Last circle show the setup stored under TC or TF for the current
            // event; btTS_DO leads on, and SetEvent switches it off through PanSet_TE.
            Rows(panT_Set, Bt(new Button(), ATmessages.AT011, (o, e) => panTC_Meas.BringToFront()),
                Bt(new Button(), ATmessages.AT012, (o, e) => panTF_Meas.BringToFront()),
                Bt(new Button(), ATmessages.AT013, (o, e) => Show_Last(panTC_Last, lbTCL_TX, "TC")),
                Bt(new Button(), ATmessages.AT014, (o, e) => Show_Last(panTF_Last, lbTFL_TX, "TF")),
                Bt(btTS_DO, ATmessages.AT020, btTE_DO_Click));
            ButtonRow(panT_Set, BtHome());
        }

        private void InitH_Set(Size s)
        {
            Pan(panH_Set, Zlut, new Label(), ATmessages.AT010);
            // Last line shows the setup stored under HF; btHS_DO is switched off by PanSet_HJ when
            // an event is chosen.
            Rows(panH_Set, Bt(new Button(), ATmessages.AT015, (o, e) => panHF_Meas.BringToFront()),
                Bt(new Button(), ATmessages.AT016, (o, e) => Show_Last(panHF_Last, lbHFL_TX, "HF")),
                Bt(btHS_DO, ATmessages.AT020, btTE_DO_Click));
            ButtonRow(panH_Set, BtHome());
        }

        private void InitP_Set(Size s)
        {
            Pan(panP_Set, Zlut, lbP_Set, ATmessages.AT00P);
            // The prism box is refilled from a.P.prism each time this screen opens, formatted in
            // the current culture.
            Rows(panP_Set, Bt(new Button(), ATmessages.AT017, (o, e) => { txP_PRHE.Text = a.P.prism.ToString(); panP_PR.BringToFront(); }),
                Bt(new Button(), ATmessages.AT018, (o, e) => Show_Last(panP_Last, lbPLA_TX, "GP")),
                Bt(btPSBP, ATmessages.AT019, btPSBP_Click),
                Bt(btPSMC, ATmessages.AT020, btPSMC_Click));
            ButtonRow(panP_Set, BtHome());
            // Measure stays off until PanSet_PV turns it on.
            btPSMC.Enabled = false;
        }

        private void InitOptions(Size s)
        {
            Pan(panOptions, Zlut, new Label(), ATmessages.AT003);
            // This only writes the default colours into the INI file; Up returns to the main
            // screen.
            Rows(panOptions, Bt(new Button(), ATmessages.AT030, (o, e) => Set_DefColors()));
            ButtonRow(panOptions, BtUp(panMain));
        }

        private void InitTC_Meas(Size s)
        {
            Pan(panTC_Meas, Zlut, new Label(), ATmessages.AT011);
            // The orientation reading clears its label, stores CO and calls MerSimul(2); the
            // centre reading passes btTC_M to Work_STOP_START and stores CM before MerSimul(0);
            // lbTC_C_ED follows a label, so it gets its own row.
            Rows(panTC_Meas, Bt(btTC_O, ATmessages.AT021, (o, e) => { lbTC_O_M.Text = pNUL; KamData = "CO"; MerSimul(2); }), lbTC_O_M,
                Bt(btTC_M, ATmessages.AT022, (o, e) => { lbTC_M_ME.Text = pNUL; Work_STOP_START(btTC_M); KamData = "CM"; MerSimul(0); }), lbTC_M_ME,
                Bt(btTC_C, ATmessages.AT023, btTC_C_Click), lbTC_C_ME, lbTC_C_ED);
            ButtonRow(panTC_Meas, Bt(btTC_DO, ATmessages.AT020, btTE_DO_Click), BtUp(panT_Set), BtHome());
            btTC_C.Enabled = btTC_DO.Enabled = false;
        }

        private void InitTF_Meas(Size s)
        {
            Pan(panTF_Meas, Zlut, new Label(), ATmessages.AT012);
            Rows(panTF_Meas, Bt(btTF_O, ATmessages.AT021, btTF_O_Click), lbTF_O_M,
                Bt(btTF_M1, ATmessages.AT024 + "1", btTF_M1_Click), lbTF_M1_M,
                Bt(btTF_M2, ATmessages.AT024 + "2", btTF_M2_Click), lbTF_M2_M,
                Bt(btTF_M3, ATmessages.AT024 + "3", btTF_M3_Click), lbTF_M3_M, lbTF_R);
            ButtonRow(panTF_Meas, Bt(btTF_ST, ATmessages.AT025, btTF_ST_Click), Bt(btTF_DO, ATmessages.AT020, btTF_DO_Click),
                Bt(new Button(), ATmessages.ATUP, btTF_UP_Click), Bt(new Button(), ATmessages.ATHOME, btTF_HO_Click));
            // Point 2, Point 3, Store and Measure start disabled, leaving only Orient. and Point 1
            // usable at first.
            btTF_M2.Enabled = btTF_M3.Enabled = btTF_ST.Enabled = btTF_DO.Enabled = false;
        }

        private void InitHF_Meas(Size s)
        {
            Pan(panHF_Meas, Zlut, new Label(), ATmessages.AT015);
            Rows(panHF_Meas, Bt(btHF_O, ATmessages.AT021, btHF_O_Click), lbHF_O_M,
                Bt(btHF_M1, ATmessages.AT024 + "1", btHF_M1_Click), lbHF_M1_M,
                Bt(btHF_M2, ATmessages.AT024 + "2", btHF_M2_Click), lbHF_M2_M,
                Bt(btHF_C, ATmessages.AT023, btHF_C_Click), lbHF_C_M);
            ButtonRow(panHF_Meas, Bt(btHF_ST, ATmessages.AT025, btHF_ST_Click), Bt(btHF_DO, ATmessages.AT020, btHF_DO_Click),
                Bt(new Button(), ATmessages.ATUP, btHF_UP_Click), Bt(new Button(), ATmessages.ATHOME, btHF_HO_Click));
            // Point 2, Control, Store and Measure start disabled, leaving only Orient. and Point 1
            // usable at first.
            btHF_M2.Enabled = btHF_C.Enabled = btHF_ST.Enabled = btHF_DO.Enabled = false;
        }

        // a screen that shows the last stored setup; Measure takes it over
        private void InitLast(Panel p, Label l, string title, EventHandler doE, EventHandler upE, EventHandler hoE)
        {
            Pan(p, Zel, new Label(), title);
            // The text label fills the space between the title row and the button row, so its
            // height is p.Height − 24 − 30 − 4.
            l.SetBounds(4, h_NAME + 2, p.Width - 8, p.Height - h_NAME - h_BUTT - 4);
            p.Controls.Add(l);
            ButtonRow(p, Bt(new Button(), ATmessages.AT020, doE), Bt(new Button(), ATmessages.ATUP, upE), Bt(new Button(), ATmessages.ATHOME, hoE));
        }

        /// <summary>
        /// Each stored-setup screen gets its own label and its own Measure, Up and Home handlers.
        /// </summary>
        private void InitTC_Last(Size s) { InitLast(panTC_Last, lbTCL_TX, ATmessages.AT013, btTCL_DO_Click, btTCL_UP_Click, btTCL_HO_Click); }

        private void InitTF_Last(Size s) { InitLast(panTF_Last, lbTFL_TX, ATmessages.AT014, btTFL_DO_Click, btTFL_UP_Click, btTFL_HO_Click); }

        private void InitHF_Last(Size s) { InitLast(panHF_Last, lbHFL_TX, ATmessages.AT016, btHFL_DO_Click, btHFL_UP_Click, btHFL_HO_Click); }

        private void InitGP_Last(Size s) { InitLast(panP_Last, lbPLA_TX, ATmessages.AT018, btPLA_DO_Click, btPLA_UP_Click, btPLA_HO_Click); }

        private void InitTE_Meas(Size s)
        {
            Pan(panTE_Meas, Mod, lbTE_ATID, ATmessages.AT040);
            // The title row is split between a 100-pixel label and the athlete ID box beside it.
            lbTE_ATID.Width = 100;
            txTE_ATID.SetBounds(100, 2, s.Width - 104, h_NAME);
            txTE_ATID.GotFocus += txTE_ATID_GotFocus;
            panTE_Meas.Controls.Add(txTE_ATID);
            Panel[] pg = { panTE_P1, panTE_P2, panTE_P3 };
            foreach (Panel p in pg)
            {
                // The three pages share the same bounds, _hap high and ending at _dl, so only the
                // one in front is visible.
                p.SetBounds(0, _dl - _hap, s.Width, _hap);
                p.BackColor = Mod;
                panTE_Meas.Controls.Add(p);
            }
            // Page 1 holds a 70-pixel Measure button with its reading label, the result in bold,
            // Send and Foul, and a last row for lbTE_ED, each row 32 pixels below the one before.
            Row(panTE_P1, 0, h_BUTT, BtPage(btTE_EM, ATmessages.AT020, "EM"), lbTE_ME);
            btTE_EM.Width = 70;
            lbTE_ME.SetBounds(72, 0, s.Width - 72, h_BUTT);
            Row(panTE_P1, h_BUTT + 2, h_BUTT, Lb(lbTE_MEC, ATmessages.AT041), lbTE_EDM);
            lbTE_EDM.Font = new Font(Font.FontFamily, 14, FontStyle.Bold);
            Row(panTE_P1, 2 * h_BUTT + 4, h_BUTT, Bt(new Button(), ATmessages.AT042, btTE_SE_Click), Bt(new Button(), ATmessages.AT043, btTE_FO_Click));
            Row(panTE_P1, 3 * h_BUTT + 6, h_BUTT, lbTE_ED);

            Label[] be = { lbCOP_BE1, lbCOP_BE2, lbCOP_BE3 }, af = { lbCOP_AF1, lbCOP_AF2, lbCOP_AF3 };
            Row(panTE_P2, 0, 18, lbTE_P2T);
            for (int i = 0; i < 3; i++)
            {
                // For control point i, the Before and After buttons sit at y 18 + 46i and their
                // labels 24 pixels lower, so the three pairs fill y 18 to 156; their kam codes run
                // TCP1B, TCP1A, TCP2B and so on.
                Row(panTE_P2, 18 + i * 46, 24, BtPage(new Button(), ATmessages.AT044 + (i + 1), "TCP" + (i + 1) + "B"),
                    BtPage(new Button(), ATmessages.AT045 + (i + 1), "TCP" + (i + 1) + "A"));
                Row(panTE_P2, 42 + i * 46, 22, be[i], af[i]);
            }
            Row(panTE_P3, 0, 18, lbTE_P3T);
            // The sector page holds the left and right lines, then the left and right checks, each
            // a button with its reading label; Rows starts at 26, under the 18-pixel page title.
            Rows(panTE_P3, BtPage(new Button(), ATmessages.AT046, "SECLL"), lbSEC_LE_L, BtPage(new Button(), ATmessages.AT047, "SECRL"), lbSEC_RI_L,
                BtPage(new Button(), ATmessages.AT048, "SECLP"), lbSEC_LE_P, BtPage(new Button(), ATmessages.AT049, "SECRP"), lbSEC_RI_P);

            // A 4-pixel black line sits at y _dl, right under the pages.
            panTEL2.SetBounds(0, _dl, s.Width, h_LINE);
            panTEL2.BackColor = Color.Black;
            panTE_Meas.Controls.Add(panTEL2);
            // Up returns to the jumps or throws setup, depending on IsJump; Next page cycles
            // TE_CO_Page 1, 2, 3, 1 through % 3 + 1, and pg is indexed from 0, so page 3 is
            // followed by pg[0].
            ButtonRow(panTE_Meas, Bt(btTE_HO, ATmessages.ATHOME, (o, e) => panMain.BringToFront()),
                Bt(new Button(), ATmessages.ATUP, (o, e) => (IsJump() ? panH_Set : panT_Set).BringToFront()),
                Bt(new Button(), ATmessages.AT050, (o, e) => { TE_CO_Page = TE_CO_Page % 3 + 1; pg[TE_CO_Page - 1].BringToFront(); }));
            // Page 1 is in front when the screen is first built.
            panTE_P1.BringToFront();
        }

        private void InitGP_Prism(Size s)
        {
            Pan(panP_PR, Zlut, new Label(), ATmessages.AT017);
            // A label followed by a text box, not a button, so each gets a row of its own.
            Rows(panP_PR, new Label { Text = ATmessages.AT031 }, txP_PRHE);
            txP_PRHE.KeyPress += txP_PRHE_KeyPress;
            ButtonRow(panP_PR, Bt(new Button(), ATmessages.AT032, btP_PROK_Click), Bt(new Button(), ATmessages.AT033, btP_PRESC_Click));
        }

        private void InitGP_Meas(Size s)
        {
            Pan(panP_GP, Zlut, new Label(), ATmessages.AT017);
            Rows(panP_GP, Bt(btPGP_ORM, ATmessages.AT021, btPGP_ORM_Click), lbPGP_ORM,
                Bt(btPGP_P1, ATmessages.AT024 + "1", btPGP_P1_Click), lbPGP_P1,
                Bt(btPGP_P2, ATmessages.AT024 + "2", btPGP_P2_Click), lbPGP_P2,
                Bt(btPGP_P3, ATmessages.AT024 + "3", btPGP_P3_Click), lbPGP_P3);
            // The result labels sit at y 24 + 4·32 = 152, exactly where the fourth pair's 30-pixel
            // row, starting at 122, ends.
            Row(panP_GP, h_NAME + 4 * (h_BUTT + 2), h_NAME, lbPGP_RE, lbPGP_RE1);
            ButtonRow(panP_GP, Bt(btPGP_ST, ATmessages.AT025, btPGP_ST_Click), Bt(btPGP_DO, ATmessages.AT020, btPGP_DO_Click),
                Bt(new Button(), ATmessages.ATUP, btPGP_UP_Click), Bt(new Button(), ATmessages.ATHOME, btPGP_HO_Click));
            // Only Orient. and Point 1 are usable at first.
            btPGP_P2.Enabled = btPGP_P3.Enabled = btPGP_ST.Enabled = btPGP_DO.Enabled = false;
        }

        private void InitGP_Base(Size s)
        {
            Pan(panP_Base, Zlut, new Label(), ATmessages.AT019);
            // The offset label and its box each take their own row under the two point pairs.
            Rows(panP_Base, Bt(btPBP_1, ATmessages.AT024 + "1", btPBP_1_Click), lbPBP_1M,
                Bt(btPBP_2, ATmessages.AT024 + "2", btPBP_2_Click), lbPBP_2M, new Label { Text = ATmessages.AT034 }, txPBP_OF);
            ButtonRow(panP_Base, Bt(btPBP_ST, ATmessages.AT025, btPBP_ST_Click), Bt(btPBP_DO, ATmessages.AT020, btPBP_DO_Click),
                Bt(new Button(), ATmessages.ATUP, btPBP_UP_Click), Bt(new Button(), ATmessages.ATHOME, btPBP_HO_Click));
            // Only Point 1 is usable at first.
            btPBP_2.Enabled = btPBP_ST.Enabled = btPBP_DO.Enabled = false;
        }

        private void InitPV_Meas(Size s)
        {
            // The title reuses lbP_Set's text, which InitP_Set sets through Pan, so InitP_Set must
            // run before this.
            Pan(panPV_Meas, Mod, lbPV_Meas, lbP_Set.Text + pMPM + ATmessages.MeasEV);
            foreach (Panel p in new[] { panPV_P1, panPV_P2 })
            {
                // Both pages fill the space between the title row and the button row and overlap,
                // so only the one in front is visible.
                p.SetBounds(0, h_NAME, s.Width, s.Height - h_NAME - h_BUTT);
                p.BackColor = Mod;
                panPV_Meas.Controls.Add(p);
            }
            // The athlete ID label and box share the first row, and the large height label fills
            // the rest of page 1.
            Row(panPV_P1, 0, h_NAME, Lb(lbLE_ATID, ATmessages.AT040), txPV_ATID);
            lbPV_HEIGHT.SetBounds(0, h_NAME + 4, s.Width, panPV_P1.Height - h_NAME - 4);
            lbPV_HEIGHT.Font = new Font(Font.FontFamily, 16, FontStyle.Bold);
            panPV_P1.Controls.Add(lbPV_HEIGHT);
            txPV_VIEW.Multiline = true;
            txPV_VIEW.ScrollBars = ScrollBars.Vertical;
            // The log view reaches down to the page's own bottom row of Orient. check and New log.
            txPV_VIEW.SetBounds(0, 0, s.Width, panPV_P2.Height - h_BUTT);
            panPV_P2.Controls.Add(txPV_VIEW);
            Row(panPV_P2, panPV_P2.Height - h_BUTT, h_BUTT, Bt(btPV_OR, ATmessages.ATBOR, btPV_OR_Click), Bt(btPV_NE, ATmessages.AT035, btPV_NE_Click));
            // Five buttons share the bottom row, each a fifth of the width.
            ButtonRow(panPV_Meas, Bt(btPV_P1, ATmessages.AT020, btPV_P1_Click), Bt(btPV_P2, ATmessages.AT404, btPV_P2_Click),
                Bt(btPV_ST, ATmessages.AT025, btPV_ST_Click), Bt(new Button(), ATmessages.ATUP, btPV_UP_Click), Bt(new Button(), ATmessages.ATHOME, btPV_HO_Click));
            // Page 1 starts in front.
            panPV_P1.BringToFront();
        }

        private void InitInfo(Size s)
        {
            Pan(panInfo, Ruz, new Label(), ATmessages.AT000);
            lbI_TX.SetBounds(4, h_NAME + 4, s.Width - 8, s.Height - h_NAME - h_BUTT - 8);
            panInfo.Controls.Add(lbI_TX);
            // Yes and No share the bottom row under the message label.
            ButtonRow(panInfo, Bt(new Button(), ATmessages.AT036, btI_YE_Click), Bt(new Button(), ATmessages.AT037, btI_NO_Click));
        }

        private void InitEnd(Size s)
        {
            Pan(panEnd, Ruz, new Label(), ATmessages.AT038);
            // The exit question is the screen's title row, and Yes and No answer it.
            ButtonRow(panEnd, Bt(new Button(), ATmessages.AT036, btE_YES_Click), Bt(new Button(), ATmessages.AT037, btE_NO_Click));
        }
    }
}
