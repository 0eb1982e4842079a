namespace Athletics
{
    partial class frMain
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btStopMeas;
        private System.Windows.Forms.Timer timeSimul;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btStopMeas = new System.Windows.Forms.Button();
            timeSimul = new System.Windows.Forms.Timer(components);
            btStopMeas.Size = new System.Drawing.Size(0, 0);
            btStopMeas.Enabled = false;
            btStopMeas.Text = ATmessages.ATSTOP;
            btStopMeas.Click += new System.EventHandler(btStopMeas_Click);
            timeSimul.Tick += new System.EventHandler(timeSimul_Tick);
            Controls.Add(btStopMeas);
            Text = "Athletics";
            Load += new System.EventHandler(frMain_Load);
        }
    }
}
