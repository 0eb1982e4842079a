/*
 * Exercises the program through the UI helpers: start-up colours and texts taken from the INI and
 * language files, demo mode when the key is missing or damaged, choosing events, exiting and
 * restoring the default colours. The form is always started with UI.Start after UI.Clean has
 * removed the files, and some tests write those files in between. The last two tests call the
 * static formatting and GeoCalc routines directly with hand-worked numbers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Athletics;
using Xunit;
using ZUCalc;

public class StartTests
{
    [Fact]
    public void Start_DemoWithoutKey_ColoursAndTextsFromFiles()
    {
        // Clean deletes the INI, key and language files and the log folder, so only what the test
        // writes next is read at start-up.
        UI.Clean();
        File.WriteAllText(UI.Dir + "athletics.ini", "[ForAll]\nCOL1=10,20,30\n");
        File.WriteAllText(UI.Dir + "athletics.lng", "AT600=Trial\n");
        // The finally block puts the static AT600 text back to "DEMO" so that "Trial" does not
        // carry over into later tests, which share that static value.
        try
        {
            using (frMain f = UI.Start())
            {
                frmSplash sp = UI.Splash;
                // In WinForms a lower child index lies nearer the front, so the demo picture must
                // cover the other picture.
                Assert.True(sp.Controls.GetChildIndex(sp.pcbDemo) < sp.Controls.GetChildIndex(sp.pcbObr));
                Assert.Equal("User: Trial", sp.lbTop.Text);
                // Start waits for the splash to hide, so by now its progress bar must already be
                // full.
                Assert.False(sp.Visible);
                Assert.Equal(sp.pgbLista.Maximum, sp.pgbLista.Value);
                Assert.Equal(1, Constants.DEMO);
                // The COL1 value 10,20,30 from the INI file must reach this panel's background.
                Assert.Equal(Color.FromArgb(10, 20, 30), UI.Get<Panel>(f, "panT_Set").BackColor);
                Assert.Equal(new Size(320, 240), f.ClientSize);
                Assert.True(UI.Shows(f, "panMain"));
            }
        }
        finally { ATmessages.AT600 = "DEMO"; }
    }

    [Fact]
    public void Start_DamagedKey_Demo()
    {
        UI.Clean();
        File.WriteAllText(UI.Dir + "athletics.key", "not a key");
        // DEMO is cleared first, so the value 1 asserted below can only come from the damaged key
        // being rejected during Start.
        Constants.DEMO = 0;
        using (UI.Start()) { Assert.Equal(1, Constants.DEMO); Assert.Equal("DEMO", Constants.AT_ID.user); }
    }

    [Fact]
    public void MainScreen_ChosenEventBecomesCurrentAndItsSetupOpens()
    {
        UI.Clean();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Throws"); UI.Press(f, "Hammer");
            Assert.True(UI.Shows(f, "panT_Set"));
            // Return_Name is private and is called by reflection; its by-reference results are
            // written back into this array.
            object[] args = { null, "", "" };
            UI.Call(f, "Return_Name", args);
            Assert.Same(a.H, args[0]);
            Assert.Equal("Hammer", args[1]);
            Assert.Equal("Hammer", args[2]);
            UI.Press(f, "Home");
            UI.Press(f, "Jumps"); UI.Press(f, "Triple jump");
            Assert.True(UI.Shows(f, "panH_Set"));
            UI.Press(f, "Home");
            // Pole vault is pressed on the main screen directly, without first choosing a group as
            // the other events need.
            UI.Press(f, "Pole vault");
            Assert.True(UI.Shows(f, "panP_Set"));
            Assert.Equal("Pole vault", UI.Text(f, "lbP_Set"));
        }
    }

    [Fact]
    public void Exit_NoReturnsYesCloses()
    {
        UI.Clean();
        // There is no using block because answering Yes is expected to dispose the form itself.
        frMain f = UI.Start();
        UI.Press(f, "Exit"); UI.Press(f, "No");
        Assert.True(UI.Shows(f, "panMain"));
        UI.Press(f, "Exit"); UI.Press(f, "Yes");
        Assert.True(f.IsDisposed);
    }

    [Fact]
    public void Options_DefaultColoursGoToTheIni()
    {
        UI.Clean();
        File.WriteAllText(UI.Dir + "athletics.ini", "[ForAll]\nCOL1=10,20,30\n");
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Options"); UI.Press(f, "Default colours");
        }
        // The INI is read after the form has been disposed, and the test expects the default
        // colours to have replaced the 10,20,30 written before start.
        string ini = File.ReadAllText(UI.Dir + "athletics.ini");
        Assert.Contains("COL1=255,255,192", ini);
        Assert.Contains("COL5=230,30,70", ini);
        Assert.DoesNotContain("10,20,30", ini);
    }

    [Fact]
    public void Formats_RightAlignedPointAndTruncated()
    {
        Assert.Equal("Hz 12.3456g", frMain.FormatAngle("12.3456", "Hz"));
        Assert.Equal("Hz123.4567g", frMain.FormatAngle("123.4567", "Hz"));
        // The value 12345.1234 is expected to keep only its last three integer digits (145), so
        // the field width stays fixed.
        Assert.Equal("Hz145.1234g", frMain.FormatAngle("12345.1234", "Hz"));
        Assert.Equal("Hz  0.0000g", frMain.FormatAngle(" ", "Hz"));
        Assert.Equal("d  1.500m", frMain.FormatOther("1.5", "d", 3));
        Assert.Equal("d12345.600m", frMain.FormatOther("12345.6", "d", 3));
        Assert.Equal("d         0.000m", frMain.FormatOther("", "d", 0));
        // 15.679999 is expected as 15.67, which means digits are cut rather than rounded.
        Assert.Equal("15.67 m", frMain.FormatBA("15.679999", "", " m", 2, 2));
        Assert.Equal("  -0.500", frMain.FormatBA("-0.5", "", "", 4, 0));
        Assert.Equal(" 0.00m", frMain.FormatBA("", "", "m", 2, 2));
    }

    [Fact]
    public void Geometry_ReadingsBearingsPerpendicularTriangleAngles()
    {
        point3D p = new point3D();
        // Worked example: with Hz 100 and Vz 50 (both in the units GeoCalc.Ro converts to) and a
        // slope distance of 10, the horizontal part is 10·sin 45° = √50 and lies wholly on Y. The
        // height is 100 + √50 + 1.5 − 2.
        t_meas m = new t_meas { Hz = 100, d = 10, Vz = 50, Sv = 1.5, Cv = 2, uj = GeoCalc.Ro };
        GeoCalc.Rajon3D(new point3D { Z = 100 }, p, 0, m, ref p, false);
        Assert.Equal(0, p.X, 9);
        Assert.Equal(Math.Sqrt(50), p.Y, 9);
        Assert.Equal(100 + Math.Sqrt(50) - 0.5, p.Z, 9);

        Vypocet v = new Vypocet { JedUhel = GeoCalc.Ro };
        // The point (−3, −4) lies 5 away. Its bearing is expected to be a half turn (200) plus
        // atan2(4, 3) converted by Ro.
        GeoCalc.JiznikZ(new point(), new point { X = -3, Y = -4 }, ref v);
        Assert.Equal(5, v.DelBod, 9);
        Assert.Equal(200 + Math.Atan2(4, 3) * GeoCalc.Ro, v.Smernik, 9);

        point pb = new point();
        point p1 = new point(), p2 = new point { X = 10 };
        // The line runs from (0,0) to (10,0). For (5,3) the foot is (5,0) at distance 3 and the
        // side is +1. For (5,−3) the side is −1, and for (12,0), on the line beyond its end, it is
        // 0.
        GeoCalc.BodDoPrimkyZ(p1, p2, new point { X = 5, Y = 3 }, ref v, ref pb);
        Assert.Equal(new[] { 1, 5, 0, 3.0 }, new[] { v.KdePoz, pb.X, pb.Y, v.DelBod });
        GeoCalc.BodDoPrimkyZ(p1, p2, new point { X = 5, Y = -3 }, ref v, ref pb);
        Assert.Equal(-1, v.KdePoz);
        GeoCalc.BodDoPrimkyZ(p1, p2, new point { X = 12 }, ref v, ref pb);
        Assert.Equal(0, v.KdePoz);

        Trojuhelnik t = new Trojuhelnik { a = 3, b = 4, c = 5 };
        // For a 3-4-5 triangle, gama opposite c is a right angle and alfa is asin(3/5). Unlike the
        // bearings, these are given in radians.
        GeoCalc.Troj(ref t);
        Assert.Equal(Math.PI / 2, t.gama, 9);
        Assert.Equal(Math.Asin(0.6), t.alfa, 9);

        // Uhel wraps angles into the range 0 to 400: 405 becomes 5 and −5 becomes 395.
        Assert.Equal(5, GeoCalc.Uhel(405, GeoCalc.Ro), 9);
        Assert.Equal(395, GeoCalc.Uhel(-5, GeoCalc.Ro), 9);
    }
}
