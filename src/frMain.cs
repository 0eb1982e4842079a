/*
 * Runs the main window of the measuring program. The constructor works out the program and log
 * folders, loads settings and language texts, and reads and decrypts the key file to choose
 * between licensed and demo mode. It then queues a splash form before the controls are built. The
 * Load handler sets -9999 starting values, sizes the client area to 320 by 240 and builds every
 * screen panel from that size. A simulated measurement starts in MerSimul, which opens an input
 * form and timeSimul; the Tick handler dispatches the typed values by the code in KamData, or
 * cancels through Work_STOP_MEAS, while btStopMeas is laid over the active button and hidden again
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obecne;
using System.Threading;

namespace Athletics
{
    public partial class frMain : Form
    {
        #region '**** Constructors

        public frMain()
        {
            int ii = 0;

            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            _ve = ver.Major.ToString().Trim() + "." + ver.Minor.ToString().Trim();

            //**ulozeni cesty exe a path pro logy
            a.p_log = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase); // return 'file:\'
            //*RETURNS folded without 'file:\'
            a.p_log = a.p_log.Replace("file:\\", "");
            // After the replacements a directory such as file:\C:\app\bin becomes C:\app\bin; the
            // second "file:" pass and the slash swap turn any remaining URI form into a backslash
            // path.
            a.p_log = a.p_log.Replace("file:", "").Replace('/', '\\');
            a.p_exe = a.p_log + "\\";
            // Cutting after the last backslash drops the program's own folder name, so C:\app\bin
            // gives C:\app\ATH_LOGS\, a folder beside the program folder. With no backslash,
            // LastIndexOf returns -1 and the whole path is removed, leaving ATH_LOGS\ alone.
            ii = a.p_log.LastIndexOf("\\");
            a.p_log = a.p_log.Remove(ii + 1, a.p_log.Length - ii - 1) + "ATH_LOGS\\";
            // The log folder is created when it is missing.
            if (!System.IO.Directory.Exists(a.p_log))
            {
                System.IO.Directory.CreateDirectory(a.p_log);
            }
            //**Nacteni INI file**
            string linka = "5D3056";
            // The ini path is assigned before InitSettings is called; InitAthlColor later reads
            // its colours through the same RegWork.
            RegWork.SetFileName = a.p_exe + "athletics.ini";
            RegWork.InitSettings();
            // The licence check below names the demo user, so the texts are read before it.
            ATmessages.ReadLANG(a.p_exe + "athletics.lng");

            //*registry and config-file*
            string sKey = FileWork.ReadKey(a.p_exe + "athletics.key");
            string sWork = "";
            string secretKey = "YOUR_XTEA_KEY";
            // An empty read of the key file goes straight to demo mode without any decryption.
            if ((sKey == pNUL))
            {
                SetDemo();
            }
            else
            {
                var vXTea = new TeaCrypto.XTea();

                // Any decryption exception becomes an empty result, which the next check treats
                // like a missing key.
                try
                {
                    sWork = vXTea.Decrypt(sKey, secretKey);
                }
                catch (Exception err)
                {
                    sWork = pNUL;
                }

                //**obrazovkovy ATID
                if (sWork == pNUL)
                {
                    SetDemo();
                }
                else
                {
                    // The decrypted text must split on '-' into exactly four parts, e.g.
                    // "a-b-c-d". Part 0 is not used, and parts 1 to 3 fill user, serial number and
                    // version; three or five parts fall to demo mode.
                    string[] sPole = sWork.Split('-');
                    if ((sPole.Length == 4))
                    {
                        Constants.AT_ID.user = sPole[1];
                        Constants.AT_ID.serialNUM = sPole[2];
                        Constants.AT_ID.version = sPole[3];
                        // Licensed mode (DEMO 0) is chosen only when the serial part equals linka
                        // exactly. For any other serial, SetDemo replaces the user just stored and
                        // clears the serial, but the version part stays.
                        if ((Constants.AT_ID.serialNUM == linka))
                        {
                            Constants.DEMO = (short)(0);
                        }
                        else
                        {
                            SetDemo();
                        }
                    }
                    else
                    {
                        SetDemo();
                    }
                }
            }

            // DEMO, the user name and _ve are settled before the splash is queued, so it reads
            // their final values. Its ShowDialog blocks only the thread-pool thread, and the
            // constructor carries on creating the form.
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartSples));

            // The main form is kept hidden and pending messages are processed before the controls
            // are created.
            Visible = false;
            Application.DoEvents();

            InitializeComponent();

            Size = new System.Drawing.Size(320, 240);
            // The stop button sits behind the other controls until Work_STOP_START or
            // Work_STOP_START1 places it.
            btStopMeas.SendToBack();
        }
        /// <summary>
        /// Chooses which picture box lies on top from DEMO: pcbObr when licensed (0), pcbDemo
        /// otherwise. It then raises both labels and the progress bar above the pictures before
        /// showing the splash modally on this worker thread.
        /// </summary>
        public void StartSples(object stateInfo)
        {
            frmSplash frSplash = new frmSplash();
            if ((Constants.DEMO == (short)(0)))
            {
                frSplash.pcbDemo.SendToBack();
                frSplash.pcbObr.BringToFront();
            }
            else
            {
                frSplash.pcbObr.SendToBack();
                frSplash.pcbDemo.BringToFront();
            }
            frSplash.lbTop.BringToFront();
            frSplash.lbBottom.BringToFront();
            frSplash.pgbLista.BringToFront();

            // The text reads AT530 + ": " + user; in demo mode the user is AT600, as SetDemo sets
            // it.
            frSplash.lbTop.Text = ATmessages.AT530 + pME + Constants.AT_ID.user;
            frSplash.lbBottom.Text = ATmessages.AT531 + pME + _ve;
            frSplash.ShowDialog();
            frSplash.Update();

        }
        /// <summary>
        /// Switches to demo mode (DEMO 1), shows AT600 as the user and blanks the serial number.
        /// The version is left as it was.
        /// </summary>
        private void SetDemo()
        {
            Constants.DEMO = (short)(1);
            Constants.AT_ID.user = ATmessages.AT600;
            Constants.AT_ID.serialNUM = pNUL;
        }

        /// <summary>
        /// Each value is cast to byte, which in an unchecked context wraps instead of clamping
        /// outside 0..255: 256 gives 0 and 300 gives 44.
        /// </summary>
        private static Color getCOL(int RED, int GREEN, int BLUE)
        {
            return Color.FromArgb((byte)RED, (byte)GREEN, (byte)BLUE);
        }

        /// <summary>
        /// These labels are created in code and not in the designer; the COP ones are passed by ref
        /// to WorkT_COP, as timeSimul_Tick does for the before and after points of CP 2 and 3.
        /// </summary>
        private Label lbCOP_BE2 = new Label();
        private Label lbCOP_AF2 = new Label();
        private Label lbCOP_BE3 = new Label();
        private Label lbCOP_AF3 = new Label();

        private readonly Label lbTE_ATID = new Label();
        private readonly Label lbTE_ATTE = new Label();
        private readonly Label lbTE_ATVA = new Label();
        private readonly Label lbTE_MEC = new Label();

        private readonly Label lbCOP_2 = new Label();
        private readonly Label lbCOP_3 = new Label();

        private readonly Label lbLE_ATID = new Label();
        private readonly Label lbLE_MEC = new Label();

        /// <summary>
        /// One instance of each simulation input form lives as long as frMain and is reused for
        /// every simulated measurement; MerSimul shows them and StopMeasSimul only hides them.
        /// </summary>
        private readonly frMeas_Simul frMS = new frMeas_Simul();
        private readonly frMeas_Simul_Angle frMA = new frMeas_Simul_Angle();

        #endregion

        #region '** Form locale variables

        /// <summary>
        /// Holds the code of the measurement waiting for simulated input, e.g. "K1", "TCP2A" or
        /// "SECLP"; timeSimul_Tick dispatches on it and resets it to empty after a reading or a
        /// cancel.
        /// </summary>
        private string KamData = pNUL;
        private int TE_CO_Page = 1;

        private string _ve = pNUL;
        private string result = "";
        private string Port = "1";

        /// <summary>
        /// Every colour starts as grey 200,200,200 until InitAthlColor runs in Load. The Def*
        /// fields then hold the built-in values, and the other five hold the values after the
        /// settings file is read.
        /// </summary>
        public Color DefRuz = getCOL(200, 200, 200);
        public Color DefZlut = getCOL(200, 200, 200);
        public Color DefZel = getCOL(200, 200, 200);
        public Color DefMod = getCOL(200, 200, 200);
        public Color DefCer = getCOL(200, 200, 200);

        public Color Ruz = getCOL(200, 200, 200);
        public Color Zlut = getCOL(200, 200, 200);
        public Color Zel = getCOL(200, 200, 200);
        public Color Mod = getCOL(200, 200, 200);
        public Color Cer = getCOL(200, 200, 200);
        #endregion

        #region '** Global Constants and vars*****

        /// <summary>
        /// Has three sections for positive, negative and zero values: 12.5 gives "12.5000", 0.5
        /// gives ".5000" because # shows no leading zero, -3.25 gives "-3.2500" and 0 gives
        /// "0.0000".
        /// </summary>
        public String sF = "###.0000;-####.0000;0.0000";
        /// <summary>
        /// This is the same -9999 that Load assigns to the numeric starting values, kept here as
        /// text.
        /// </summary>
        public String s_null = "-9999";
        public String a_null = "1";

        #endregion

        #region ' ***** Messages******

        /// <summary>
        /// Separator between a caption and its value, as in the splash texts.
        /// </summary>
        public static string pME = ": ";
        public static string pNUL = "";
        public static string pMPM = " - ";

        #endregion
        #region '******Private Parts******

        private void frMain_Load(object sender, EventArgs e)
        {
            // Every event's a_o_m and the m_null, p_null, v_null and md_null records start at
            // -9999, the number s_null holds as text; md_null also takes its date and time from
            // d_DATE and d_TIME.
            a.D.a_o_m = -9999;
            a.H.a_o_m = -9999;
            a.J.a_o_m = -9999;
            a.S.a_o_m = -9999;
            a.L.a_o_m = -9999;
            a.T.a_o_m = -9999;
            a.P.a_o_m = -9999;
            init_meas(out m_null);
            init_pointAT(out p_null);
            v_null = -9999;
            md_null.Hz = -9999;
            md_null.d = -9999;
            md_null.Vz = -9999;
            md_null.Date = d_DATE;
            md_null.Cas = d_TIME;
            ST.y = 1000;
            ST.x = 1000;
            ST.z = 1000;
            //******************

            ATmessages.ReadLANG(a.p_exe + "athletics.lng");

            Width = 320;
            Height = 240;

            // The border size is added to reach a client area of the set size: a 320-wide window
            // with a 304-wide client area grows by 16 to 336, making the client area 320.
            s = this.ClientSize;
            this.Width += this.Width - s.Width;
            this.Height += this.Height - s.Height;

            // s is reset to 320 by 240 and passed as the layout size to every Init* call below,
            // whatever the border is.
            s.Width = 320;
            s.Height = 240;

            //Start Render
            InitAthlColor();

            // InitTitulek builds the title and returns the height left for the rest, and s.Height
            // takes that value. If it returns 220, with h_BUTT 30, h_LINE 2 and h_NAME 20, then
            // _dl = 220 - 30 - 2 = 188 and _hap = 188 - 20 - 2 = 166.
            s.Height = InitTitulek(s, out _th);

            _hl = h_NAME;
            _dl = s.Height - (h_BUTT) - (h_LINE);
            _hap = _dl - _hl - (h_LINE);

            // Both Top and Left get the working area's left edge plus 200.
            Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left + (200);
            Left = Top;

            // This line runs after InitAthlColor, so the stop button gets the user colour Cer from
            // COL5.
            btStopMeas.BackColor = this.Cer;
            // Each Init* call builds one screen from s, after the colours and the heights _hl, _dl
            // and _hap are set.
            InitMain(s);
            InitThrow(s);
            InitJump(s);
            InitT_Set(s);
            InitH_Set(s);
            InitP_Set(s);
            InitOptions(s);

            InitTC_Meas(s);
            InitTC_Last(s);

            InitTF_Meas(s);
            InitTF_Last(s);
            //*form_3--HF_Meas & HF_Last
            InitTE_Meas(s);

            InitHF_Meas(s);
            InitHF_Last(s);

            InitGP_Prism(s);
            InitGP_Meas(s);
            InitGP_Last(s);

            InitGP_Base(s);
            //**Incialization of "VP" module
            InitPV_Meas(s);

            InitInfo(s);
            InitEnd(s);

            InitAthletics();
            InitFirstAthletics();
            btTE.Focus();
            btTE.TabIndex = 1;
            btTE.TabStop = true;

            Constants.kon = 30;
            // The main menu panel is brought to the front last, so it is the first screen shown.
            panMain.BringToFront();
        }

        //  - zobrazeni menu preruseni
        private void Work_STOP_START(Button tl)
        {
            // Lays btStopMeas over tl, moved down by the height of lbfrmMain, and enables it so
            // the running measurement can be broken off. Work_STOP_MEAS or Work_STOP_END hides it
            // again.
            btStopMeas.Left = tl.Left;
            btStopMeas.Top = tl.Top + lbfrmMain.Height;
            btStopMeas.Width = tl.Width;
            btStopMeas.Height = tl.Height;
            btStopMeas.Enabled = true;
            btStopMeas.BringToFront();
        }

        //  - zobrazeni menu preruseni
        private void Work_STOP_START1(Button tl)
        {
            btStopMeas.Left = tl.Left;
            // Buttons inside panTE_Meas get a further offset of the panel height left after
            // panTE_P1, btTE_HO and panTEL2, e.g. 200 - 100 - 30 - 20 = 50 pixels more.
            btStopMeas.Top = tl.Top + lbfrmMain.Height + (panTE_Meas.Height - panTE_P1.Height - btTE_HO.Height - panTEL2.Height);
            btStopMeas.Width = tl.Width;
            btStopMeas.Height = tl.Height;
            btStopMeas.Enabled = true;
            btStopMeas.BringToFront();
        }
        //  - funkce preruseni mereni
        private void Work_STOP_MEAS(string Kam)
        {
            // Cancels a measurement by code Kam, using the same codes as timeSimul_Tick. It hides
            // the stop button, then puts back that screen's prompt or clears its result labels; an
            // unknown code only hides the button.
            allevents f;
            string nt_id = pNUL;
            string meno = pNUL;

            // The event and its name are fetched first because the TCP and SEC cases rebuild their
            // screens from them.
            Return_Name(out f, ref nt_id, ref meno);

            btStopMeas.SendToBack();

            // Zero size together with Enabled false leaves the button neither visible nor
            // clickable until it is placed again.
            btStopMeas.Left = 0;
            btStopMeas.Top = 0;
            btStopMeas.Width = 0;
            btStopMeas.Height = 0;
            btStopMeas.Enabled = false;
            switch (Kam)
            {
                case "CC":
                    //* "CP.CO"
                    lbTC_C_ME.Text = pNUL;
                    lbTC_C_ED.Text = pNUL;
                    break;
                case "CM":
                    //* "CP.ME"
                    lbTC_M_ME.Text = pNUL;
                    lbTC_C_ME.Text = pNUL;
                    lbTC_C_ED.Text = pNUL;
                    break;
                case "K1":
                    //* "TF.M1"
                    lbTF_M1_M.Text = ATmessages.AT568;
                    lbTF_R.Text = pNUL;
                    break;
                case "K2":
                    //* "TF.M2"
                    lbTF_M2_M.Text = ATmessages.AT569;
                    lbTF_R.Text = pNUL;
                    break;
                case "K3":
                    //* "TF.M3"
                    lbTF_M3_M.Text = ATmessages.AT570;
                    lbTF_R.Text = pNUL;
                    break;
                case "L1":
                    //* "HF.M1"
                    lbHF_M1_M.Text = ATmessages.AT568;
                    lbHF_C_M.Text = pNUL;
                    break;
                case "L2":
                    //* "HF.M2"
                    lbHF_M2_M.Text = ATmessages.AT569;
                    lbHF_C_M.Text = pNUL;
                    break;
                case "HC":
                    //* "HF.M3"
                    lbHF_C_M.Text = pNUL;
                    break;
                case "G1":
                    //* "GP.P1"
                    lbPGP_P1.Text = ATmessages.AT568;//"First reflector";
                    lbPGP_RE.Text = pNUL;
                    lbPGP_RE1.Text = pNUL;
                    break;
                case "G2":
                    //* "GP.P2
                    lbPGP_P2.Text = ATmessages.AT569;//"Second reflector";
                    lbPGP_RE.Text = pNUL;
                    lbPGP_RE1.Text = pNUL;
                    break;
                case "G3":
                    //* "GP.P3"
                    lbPGP_P3.Text = ATmessages.AT570;
                    lbPGP_RE.Text = pNUL;
                    lbPGP_RE1.Text = pNUL;
                    break;
                case "B1":
                    //* "BP.P1"
                    lbPBP_1M.Text = ATmessages.AT568;
                    break;
                case "B2":
                    //* "BP.P2"
                    lbPBP_2M.Text = ATmessages.AT569;
                    break;
                case "EM":
                    //* "RP.RE"
                    lbTE_ME.Text = pNUL;
                    Set_ATHLET();
                    break;
                case "TCP1B":
                    //* up to CO (2-TV)
                    InitTE_P2(ref f, meno);
                    break;
                case "TCP1A":
                    //* "CO.CP1"
                    InitTE_P2(ref f, meno);
                    break;
                case "TCP2B":
                    //* "CO.CP2B"
                    InitTE_P2(ref f, meno);
                    break;
                case "TCP2A":
                    //* "CO.CP2A"
                    InitTE_P2(ref f, meno);
                    break;
                case "TCP3B":
                    //* "CO.CP3B"
                    InitTE_P2(ref f, meno);
                    break;
                case "TCP3A":
                    //* "CO.CP3A"
                    InitTE_P2(ref f, meno);
                    break;
                case "SECLL":
                    //* "SEC.FL1P"
                    InitTE_P3(ref f, meno);
                    break;
                case "SECRL":
                    //* "SEC.FL2P"
                    InitTE_P3(ref f, meno);

                    break;
                case "SECLP":
                    //* "SEC.CP1P"
                    lbSEC_LE_P.Text = pNUL;
                    InitTE_P3(ref f, meno);
                    break;
                case "SECRP":
                    //* "SEC.CP2P"
                    lbSEC_RI_P.Text = pNUL;
                    InitTE_P3(ref f, meno);
                    break;
            }
            return;
        }
        //  - funkce ukonceni mereni
        private void Work_STOP_END()
        {
            // Hides the stop button the same way Work_STOP_MEAS does but leaves every label
            // untouched, for a measurement that ended with data.
            btStopMeas.SendToBack();
            btStopMeas.Left = 0;
            btStopMeas.Top = 0;
            btStopMeas.Width = 0;
            btStopMeas.Height = 0;
            btStopMeas.Enabled = false;
        }
        private void timeSimul_Tick(object sender, EventArgs e)
        {
            // Mode 1 (frMA, polar) neither stops the timer nor clears KamData, so it passes Hz and
            // Vz again on every 200 ms tick while SimulTyp stays 1.
            if (SimulTyp == 1) //polar
            {
                switch (KamData)
                {
                    case "OR":
                        WorkALL_OR(frMA.txHz.Text, "0", "0");
                        break;
                    case "PV":
                        WorkPV_ME(frMA.txHz.Text, "0", frMA.txVz.Text, uSTRED);
                        break;
                }
                return;
            }

            // Mode 2 needs only Hz and always stops the simulation and clears KamData. It does not
            // call Work_STOP_END or Work_STOP_MEAS.
            if (SimulTyp == 2) //only img
            {
                // An empty Hz ends the simulation without calling any orientation method.
                if (frMS.txHz.Text != "")
                {
                    StopMeasSimul();
                    switch (KamData)
                    {
                        case "CO":
                            WorkCP_OR(frMS.txHz.Text, "0", "0");
                            break;
                        // FO and HO both go to WorkFL_OR.
                        case "FO":
                            WorkFL_OR(frMS.txHz.Text, "0", "0");
                            break;
                        case "HO":
                            WorkFL_OR(frMS.txHz.Text, "0", "0");
                            break;
                        case "GO":
                            WorkGP_OR(frMS.txHz.Text, "0", "0");
                            break;
                    }
                    KamData = pNUL;
                }
                else
                {
                    StopMeasSimul();
                    KamData = pNUL;
                }
                return;
            }

            // Mode 0 needs all three values. With all of them present, the simulation stops, the
            // stop button is hidden and the code is dispatched; with any missing, the measurement
            // is cancelled.
            if (frMS.txHz.Text != "" && frMS.txD.Text != "" && frMS.txVz.Text != "")
            {

                StopMeasSimul();
                Work_STOP_END();
                switch (KamData)
                {
                    case "CM":
                        WorkCP_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text);
                        break;
                    case "CC":
                        WorkCP_CO(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text);
                        break;
                    case "K1":
                        WorkFL_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 1);
                        break;
                    case "K2":
                        WorkFL_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 2);
                        break;
                    case "K3":
                        WorkFL_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 3);
                        break;
                    case "L1":
                        WorkHFL_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 1);
                        break;
                    case "L2":
                        WorkHFL_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 2);
                        break;
                    case "HC":
                        WorkHFL_CO(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text);
                        break;
                    case "EM":
                        WorkEV_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text);
                        break;
                    // For the TCP codes, the number is the point (1 to 3) and B or A becomes 1 or
                    // 2, together with the matching before/after label.
                    case "TCP1B":
                        WorkT_COP(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, ref lbCOP_BE1, 1, 1);
                        break;
                    case "TCP1A":
                        WorkT_COP(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, ref lbCOP_AF1, 1, 2);
                        break;
                    case "TCP2B":
                        WorkT_COP(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, ref lbCOP_BE2, 2, 1);
                        break;
                    case "TCP2A":
                        WorkT_COP(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, ref lbCOP_AF2, 2, 2);
                        break;
                    case "TCP3B":
                        WorkT_COP(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, ref lbCOP_BE3, 3, 1);
                        break;
                    case "TCP3A":
                        WorkT_COP(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, ref lbCOP_AF3, 3, 2);
                        break;
                    // For the SEC codes, L or P as the last letter becomes 1 or 2, and the left or
                    // right side becomes 1 or 2.
                    case "SECLL":
                        WorkT_SEC(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 1, 1);
                        break;
                    case "SECRL":
                        WorkT_SEC(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 1, 2);
                        break;
                    case "SECLP":
                        WorkT_SEC(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 2, 1);
                        break;
                    case "SECRP":
                        WorkT_SEC(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 2, 2);
                        break;
                    case "G1":
                        WorkGP_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 1);
                        break;
                    case "G2":
                        WorkGP_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 2);
                        break;
                    case "G3":
                        WorkGP_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 3);
                        break;
                    case "B1":
                        // uSTRED goes by ref, so WorkBP_ME can change the value that mode 1 later
                        // passes to WorkPV_ME.
                        WorkBP_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 1, ref uSTRED);
                        break;
                    case "B2":
                        WorkBP_ME(frMS.txHz.Text, frMS.txD.Text, frMS.txVz.Text, 2, ref uSTRED);
                        break;
                }
                KamData = pNUL;

            }
            else
            {
                // StopMeasSimul runs before Work_STOP_MEAS, so the timer is off before the labels
                // are reset.
                StopMeasSimul();
                Work_STOP_MEAS(KamData);
                KamData = pNUL;
            }
        }

        /// <summary>
        /// Starts a simulated measurement. When t is 0, frMS opens modally and expects all three
        /// values; when t is 1, frMA opens modeless for polar input; any other t opens frMS for Hz
        /// only (mode 2).
        /// </summary>
        private void MerSimul(int t)
        {
            //mer simulaci
            Indikator_Meas(1);
            if (t == 0)
            {
                // ShowDialog returns only when frMS closes, so the timer starts afterwards and its
                // first tick 200 ms later reads what was typed. frMA.Show returns at once, so the
                // timer ticks while frMA stays open.
                frMS.ShowDialog();
                SimulTyp = 0;
            }
            else if (t == 1)
            {
                frMA.Show();
                SimulTyp = 1;
            }
            else
            {
                frMS.ShowDialog();
                SimulTyp = 2;
            }
            timeSimul.Interval = 200;
            timeSimul.Enabled = true;
        }
        /// <summary>
        /// Ends any simulation: SimulTyp goes to 0, both forms are hidden, the timer and indicator
        /// are switched off, and PocetDoKonce is zeroed. timeSimul_Tick calls it before
        /// dispatching, so in modes 0 and 2 one tick handles one reading.
        /// </summary>
        private void StopMeasSimul()
        {
            SimulTyp = 0;
            if (frMS.Visible)
            {
                frMS.Hide();
            }
            if (frMA.Visible)
            {
                frMA.Hide();
            }
            timeSimul.Enabled = false;
            Indikator_Meas(0);
            PocetDoKonce = 0;
        }

        #endregion

        private void InitAthlColor()
        {
            //**define Color
            a.Col1.DefRed = 255;
            // The default and user parts of each of the five colours start equal here.
            a.Col1.DefGreen = 255;
            a.Col1.DefBlue = 192;
            a.Col1.UserRed = 255;
            a.Col1.UserGreen = 255;
            a.Col1.UserBlue = 192;
            //
            a.Col2.DefRed = 255;
            a.Col2.DefGreen = 192;
            a.Col2.DefBlue = 192;
            a.Col2.UserRed = 255;
            a.Col2.UserGreen = 192;
            a.Col2.UserBlue = 192;
            //
            a.Col3.DefRed = 192;
            a.Col3.DefGreen = 255;
            a.Col3.DefBlue = 192;
            a.Col3.UserRed = 192;
            a.Col3.UserGreen = 255;
            a.Col3.UserBlue = 192;
            //
            a.Col4.DefRed = 192;
            a.Col4.DefGreen = 224;
            a.Col4.DefBlue = 255;
            a.Col4.UserRed = 192;
            a.Col4.UserGreen = 224;
            a.Col4.UserBlue = 255;
            //
            a.Col5.DefRed = 230;
            a.Col5.DefGreen = 30;
            a.Col5.DefBlue = 70;
            a.Col5.UserRed = 230;
            a.Col5.UserGreen = 30;
            a.Col5.UserBlue = 70;

            //yellow
            DefZlut = getCOL(a.Col1.DefRed, a.Col1.DefGreen, a.Col1.DefBlue);
            //pink
            DefRuz = getCOL(a.Col2.DefRed, a.Col2.DefGreen, a.Col2.DefBlue);
            //green
            DefZel = getCOL(a.Col3.DefRed, a.Col3.DefGreen, a.Col3.DefBlue);
            //mod
            DefMod = getCOL(a.Col4.DefRed, a.Col4.DefGreen, a.Col4.DefBlue);
            //cerve
            DefCer = getCOL(a.Col5.DefRed, a.Col5.DefGreen, a.Col5.DefBlue);
            // The Def* colours were taken above, before these reads, so they keep the built-in
            // values. Each COLn of the ForAll section is read with the current colour passed in,
            // and the five user colours are built from the user parts that come back.
            a.Col1 = RegWork.GetRegisterColor("ForAll", "COL1", a.Col1);
            a.Col2 = RegWork.GetRegisterColor("ForAll", "COL2", a.Col2);
            a.Col3 = RegWork.GetRegisterColor("ForAll", "COL3", a.Col3);
            a.Col4 = RegWork.GetRegisterColor("ForAll", "COL4", a.Col4);
            a.Col5 = RegWork.GetRegisterColor("ForAll", "COL5", a.Col5);
            //yellow
            Zlut = getCOL(a.Col1.UserRed, a.Col1.UserGreen, a.Col1.UserBlue);
            //pink
            Ruz = getCOL(a.Col2.UserRed, a.Col2.UserGreen, a.Col2.UserBlue);
            //green
            Zel = getCOL(a.Col3.UserRed, a.Col3.UserGreen, a.Col3.UserBlue);
            //mod
            Mod = getCOL(a.Col4.UserRed, a.Col4.UserGreen, a.Col4.UserBlue);
            //cerve
            Cer = getCOL(a.Col5.UserRed, a.Col5.UserGreen, a.Col5.UserBlue);
        }

    }
}
