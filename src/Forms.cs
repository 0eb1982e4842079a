/*
 * Three small windows: a borderless start screen that closes itself once its progress bar fills,
 * and two entry windows where the user types instrument readings in place of the instrument. The
 * entry windows expose their text boxes as public fields, so other code can read the typed values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Athletics
{
    /// <summary>The start screen; the pictures are blank placeholders.</summary>
    public class frmSplash : Form
    {
        public PictureBox pcbObr = new PictureBox();
        public PictureBox pcbDemo = new PictureBox();
        public Label lbTop = new Label();
        public Label lbBottom = new Label();
        public ProgressBar pgbLista = new ProgressBar();
        private Timer timeLista = new Timer();

        public frmSplash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 240);
            pcbObr.SetBounds(0, 0, 320, 240);
            pcbObr.BackColor = Color.White;
            pcbDemo.SetBounds(0, 0, 320, 240);
            pcbDemo.BackColor = Color.Silver;
            lbTop.SetBounds(10, 10, 300, 20);
            lbBottom.SetBounds(10, 190, 300, 20);
            pgbLista.SetBounds(10, 215, 300, 15);
            Controls.AddRange(new Control[] { pcbObr, pcbDemo, lbTop, lbBottom, pgbLista });
            // Every 100 ms the bar grows by 5; with the ProgressBar default range of 0 to 100,
            // that is 20 ticks, about two seconds, before the screen closes.
            timeLista.Interval = 100;
            timeLista.Tick += delegate
            {
                pgbLista.Increment(5);
                // The timer is stopped before Close, so no later tick steps a closed form.
                if (pgbLista.Value >= pgbLista.Maximum) { timeLista.Enabled = false; Close(); }
            };
            timeLista.Enabled = true;
        }
    }

    /// <summary>Stands in for the instrument: the user types the reading.</summary>
    public class frMeas_Simul : Form
    {
        public TextBox txHz = new TextBox();
        public TextBox txD = new TextBox();
        public TextBox txVz = new TextBox();

        public frMeas_Simul()
        {
            Text = "Hz, d, Vz";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(200, 130);
            TextBox[] t = { txHz, txD, txVz };
            for (int i = 0; i < 3; i++)
            {
                // Labels and boxes go in rows 28 pixels apart: Hz at y 5, d at 33, Vz at 61, with
                // OK below at 95.
                Controls.Add(new Label { Text = new[] { "Hz", "d", "Vz" }[i], Bounds = new Rectangle(5, 8 + i * 28, 40, 20) });
                t[i].SetBounds(50, 5 + i * 28, 140, 20);
                Controls.Add(t[i]);
            }
            Button btOK = new Button { Text = "OK", Bounds = new Rectangle(50, 95, 140, 28) };
            btOK.Click += delegate { Close(); };
            Controls.Add(btOK);
            // With AcceptButton set, Enter in any box presses OK and closes the window.
            AcceptButton = btOK;
        }
    }

    /// <summary>Stands in for the instrument's running angles: modeless, hides instead of closing.</summary>
    public class frMeas_Simul_Angle : Form
    {
        public TextBox txHz = new TextBox();
        public TextBox txVz = new TextBox();

        public frMeas_Simul_Angle()
        {
            Text = "Hz, Vz";
            ClientSize = new Size(200, 70);
            txHz.SetBounds(5, 5, 190, 20);
            txVz.SetBounds(5, 35, 190, 20);
            Controls.AddRange(new Control[] { txHz, txVz });
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing is cancelled and the form is hidden instead, so the same instance and the
            // angles typed into it survive to be shown again.
            e.Cancel = true;
            Hide();
        }
    }
}
