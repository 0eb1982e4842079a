using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Athletics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the real frMain: starts it, clicks its buttons, answers the simulation forms.
static class UI
{
    public static string Dir = Path.GetDirectoryName(new Uri(typeof(frMain).Assembly.CodeBase).LocalPath) + "/";
    public static string Logs = Path.GetFullPath(Dir + "../ATH_LOGS") + "/";

    // a fresh start: no INI, key or language file unless the test writes one before
    public static void Clean()
    {
        foreach (string f in new[] { "athletics.ini", "athletics.key", "athletics.lng" }) { File.Delete(Dir + f); }
        if (Directory.Exists(Logs)) { Directory.Delete(Logs, true); }
    }

    public static frmSplash Splash;

    // starts the program and shows it once its splash has come and gone, and its thread has had
    // a moment to end: Mono's WinForms can crash when this thread draws while that one does
    public static frMain Start()
    {
        int n = Application.OpenForms.OfType<frmSplash>().Count();
        frMain f = new frMain();
        Wait(() => Application.OpenForms.OfType<frmSplash>().Count() > n, false);
        Splash = Application.OpenForms.OfType<frmSplash>().Last();
        Wait(() => !Splash.Visible, false);
        Thread.Sleep(200);
        f.Show();
        return f;
    }

    public static T Get<T>(object o, string name)
    {
        Type t = o as Type ?? o.GetType();
        return (T)t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(o is Type ? null : o);
    }

    public static string Text(frMain f, string name) { return Get<Control>(f, name).Text; }

    public static bool On(frMain f, string name) { return Get<Control>(f, name).Enabled; }

    // the button of that field, else the one with that text
    public static void Click(frMain f, string name)
    {
        if (name.StartsWith("bt")) { Get<Button>(f, name).PerformClick(); } else { Press(f, name); }
    }

    // clicks the button with this text on the panel in front
    public static void Press(frMain f, string text)
    {
        Front(f).Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.OfType<Control>()))
            .OfType<Button>().First(b => b.Text == text && b.Visible).PerformClick();
    }

    public static Panel Front(frMain f) { return f.Controls.OfType<Panel>().First(); }

    public static bool Shows(frMain f, string panel) { return Front(f) == Get<Panel>(f, panel); }

    public static void Wait(Func<bool> done, bool pump = true)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 5000) { if (pump) { Application.DoEvents(); } Thread.Sleep(10); }
    }

    // does something that opens a modal window on the form's thread, then runs answer on it
    public static void Modal(Action act, Func<Form, bool> answer)
    {
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
        t.Tick += delegate
        {
            Form m = Application.OpenForms.OfType<Form>().LastOrDefault(x => x.Visible && x.Modal);
            if (m != null && answer(m)) { t.Stop(); }
        };
        t.Start();
        act();
        t.Stop();
    }

    // clicks the button named name and answers the simulation form with a reading ("" cancels)
    public static void Measure(frMain f, string name, string hz, string d = "10", string vz = "100")
    {
        frMeas_Simul ms = Get<frMeas_Simul>(f, "frMS");
        Modal(() => Click(f, name), m =>
        {
            if (m != ms) { return false; }
            ms.txHz.Text = hz; ms.txD.Text = d; ms.txVz.Text = vz;
            ((Button)ms.AcceptButton).PerformClick();
            return true;
        });
        System.Windows.Forms.Timer ts = Get<System.Windows.Forms.Timer>(f, "timeSimul");
        Wait(() => !ts.Enabled);
    }

    // the text of the message box that act shows, which is then closed
    public static string Box(Action act)
    {
        string text = null;
        Modal(act, m =>
        {
            FieldInfo fi = m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi == null) { return false; }
            text = (string)fi.GetValue(m);
            m.Close();
            return true;
        });
        return text;
    }

    public static string Log(allevents e) { return File.ReadAllText(Logs + e.log + e.Log_DT); }

    // calls a private method of the form; ref and out values come back in args
    public static object Call(frMain f, string name, params object[] args)
    {
        return typeof(frMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
    }

    // the reading from the station (1000, 1000) to the point (x, y): Hz in gon and the distance
    public static string[] To(double x, double y)
    {
        double hz = Math.Atan2(y - 1000, x - 1000) * 200 / Math.PI;
        return new[] { Fmt(hz < 0 ? hz + 400 : hz), Fmt(Math.Sqrt((x - 1000) * (x - 1000) + (y - 1000) * (y - 1000))) };
    }

    public static string Fmt(double n) { return n.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
}
