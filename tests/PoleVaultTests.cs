/*
 * Checks the pole-vault screens through the UI helper: ground points and their ini and log
 * entries, reuse after a restart, the base and the bearing of its midpoint, bar heights from
 * angles, the log viewer with the orientation check, and empty fields. Ground stores a prism of
 * 1.5, an orientation of 7 and three ground points and leaves the form on the base screen; Base
 * measures and stores a base along X 1010, from Y 1003 to 1007, with a given offset.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Athletics;
using Xunit;

public class PoleVaultTests
{
    /// <summary>
    /// Compares doubles within 1e-6; the constant hash keeps values that count as equal from
    /// landing in different buckets.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<double>
    {
        public bool Equals(double x, double y) { return Math.Abs(x - y) < 1e-6; }
        public int GetHashCode(double x) { return 0; }
    }

    // prism 1.5, orientation 7, ground points, Measure on to the base screen
    static frMain Ground()
    {
        UI.Clean();
        frMain f = UI.Start();
        UI.Press(f, "Pole vault"); UI.Press(f, "Ground points");
        UI.Get<TextBox>(f, "txP_PRHE").Text = "1.5";
        UI.Press(f, "OK");
        UI.Measure(f, "btPGP_ORM", "7");
        UI.Measure(f, "btPGP_P1", "0");
        UI.Measure(f, "btPGP_P2", "100");
        Assert.False(UI.On(f, "btPGP_ST"));
        // The third point's zenith angle of 99.9 instead of the default lifts it slightly above
        // the others, which gives the nonzero spread.
        UI.Measure(f, "btPGP_P3", "200", "10", "99.9");
        UI.Click(f, "btPGP_ST");
        UI.Click(f, "btPGP_DO");
        return f;
    }

    // the base from (1010, 1003) to (1010, 1007), offset as given, stored
    static void Base(frMain f, string offset)
    {
        string[] b1 = UI.To(1010, 1003), b2 = UI.To(1010, 1007);
        UI.Get<TextBox>(f, "txPBP_OF").Text = offset;
        UI.Measure(f, "btPBP_1", b1[0], b1[1]);
        UI.Measure(f, "btPBP_2", b2[0], b2[1]);
        UI.Click(f, "btPBP_ST");
    }

    [Fact]
    public void GroundPoints_HeightAndSpread_StoredInIniAndLog()
    {
        using (frMain f = Ground())
        {
            Assert.Equal("Hz  7.0000g", UI.Text(f, "lbPGP_ORM"));
            Assert.Equal("Ground 998.505 m", UI.Text(f, "lbPGP_RE"));
            Assert.Equal("Diff. 0.015 m", UI.Text(f, "lbPGP_RE1"));
            Assert.True(UI.Shows(f, "panP_Base"));
            string ini = File.ReadAllText(UI.Dir + "athletics.ini");
            Assert.Contains("PVGround=998.505", ini);
            Assert.Contains("PVPrism=1.5", ini);
            Assert.Contains("PVOrient=7", ini);
            Assert.Contains("Ground points: Y1000.000m X1010.000m Z 998.500m", UI.Log(a.P));
        }
    }

    [Fact]
    public void LastGround_AfterRestartShownAndUsed()
    {
        // Disposing the first form and starting a new one shows that the ground comes back from
        // the ini file.
        Ground().Dispose();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Pole vault"); UI.Press(f, "Last ground");
            Assert.Equal("Ground  998.505m\nOrient.:   7.0000g\nPrism height: 1.500m", UI.Text(f, "lbPLA_TX"));
            UI.Press(f, "Measure");
            Assert.True(UI.Shows(f, "panP_Base"));
            Assert.Equal(998.505, a.P.ground, 3);
            Assert.Contains("Last setup used: Ground  998.505m", UI.Log(a.P));
        }
    }

    [Fact]
    public void Base_MidpointBearingWithAndWithoutOffset_MeasureNeedsTheGround()
    {
        UI.Clean();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Pole vault"); UI.Press(f, "Base");
            Base(f, "");
            UI.Click(f, "btPBP_DO");
            Assert.True(UI.Shows(f, "panPV_Meas"));
            // Without stored ground points the bar measurement stays off, even with a base.
            Assert.False(UI.On(f, "btPSMC"));
            // the points the other way round, the first measured again
            UI.Press(f, "Up"); UI.Press(f, "Base");
            string[] b1 = UI.To(1010, 1007), b2 = UI.To(1010, 1003);
            // With the ends swapped and the first point measured again, the midpoint and so its
            // bearing stay the same.
            UI.Measure(f, "btPBP_1", b1[0], b1[1]); UI.Measure(f, "btPBP_2", b2[0], b2[1]); UI.Measure(f, "btPBP_1", b1[0], b1[1]);
            // The expected bearing is atan2(5, 10) turned from radians into gon by 200 / π.
            Assert.Equal(Math.Atan2(5, 10) * 200 / Math.PI, UI.Get<double>(f, "uSTRED"), 6);
        }
        using (frMain f = Ground())
        {
            Base(f, "");
            Assert.Equal(Math.Atan2(5, 10) * 200 / Math.PI, UI.Get<double>(f, "uSTRED"), 6);
            UI.Press(f, "Up"); UI.Press(f, "Base");
            // An offset of 1 moves both base points from X 1010 to X 1009, which changes the
            // bearing to atan2(5, 9).
            Base(f, "1");
            Assert.Equal(Math.Atan2(5, 9) * 200 / Math.PI, UI.Get<double>(f, "uSTRED"), 6);
            Assert.Contains("Base: Y1003.000m X1009.000m Z1000.000m - Y1007.000m X1009.000m Z1000.000m - Offset: 1.000m", UI.Log(a.P));
            string[] b1 = UI.To(1010, 1003);
            // A point remeasured after storing is shifted by the same offset, as the coordinates
            // checked next show.
            UI.Measure(f, "btPBP_1", b1[0], b1[1]);
            Assert.Equal(new[] { 1009, 1003, 1009, 1007.0 }, new[] { a.P.c_p.x, a.P.c_p.y, a.P.l_p.x, a.P.l_p.y }, new Near());
            UI.Click(f, "btPBP_ST");
            UI.Click(f, "btPBP_DO");
            // With ground points stored, the bar measurement is available.
            Assert.True(UI.On(f, "btPSMC"));
        }
    }

    [Fact]
    public void BarHeight_FromTheAngles_StoredWithTheAthleteId()
    {
        using (frMain f = Ground())
        {
            Base(f, "");
            UI.Click(f, "btPBP_DO");
            frMeas_Simul_Angle fa = UI.Get<frMeas_Simul_Angle>(f, "frMA");
            fa.txHz.Text = UI.Fmt(UI.Get<double>(f, "uSTRED"));
            // The sight at Hz equal to the midpoint bearing meets the base at its midpoint, √125 m
            // away in plan (10 and 5 m), and this Vz makes it rise 4.505 m above the ground
            // height.
            fa.txVz.Text = UI.Fmt(Math.Atan(Math.Sqrt(125) / (4.505 + a.P.ground - 1000)) * 200 / Math.PI);
            UI.Click(f, "btPV_P1");
            UI.Wait(() => UI.Text(f, "lbPV_HEIGHT") != "");
            // 4.505 is shown with two decimals, and Hz relative to the midpoint is zero.
            Assert.Equal("4.50 m\nHz  0.0000g", UI.Text(f, "lbPV_HEIGHT"));
            // Storing is refused while the athlete ID is empty.
            Assert.Equal("Measure a height and enter the athlete ID first.", UI.Box(() => UI.Click(f, "btPV_ST")));
            UI.Get<TextBox>(f, "txPV_ATID").Text = "A7";
            UI.Click(f, "btPV_ST");
            Assert.Contains("Pole vault - A7 - 4.50 m", UI.Log(a.P));
        }
    }

    [Fact]
    public void LogView_NewLog_OrientationCheck()
    {
        using (frMain f = Ground())
        {
            UI.Click(f, "btPBP_DO");
            UI.Click(f, "btPV_P2");
            Assert.Contains("Ground points", UI.Text(f, "txPV_VIEW"));
            string old = a.P.Log_DT;
            UI.Click(f, "btPV_NE");
            Assert.NotEqual(old, a.P.Log_DT);
            Assert.Equal("", UI.Text(f, "txPV_VIEW"));
            // A simulated Hz of 10 less the orientation of 7 should show as 3.0000g.
            UI.Get<frMeas_Simul_Angle>(f, "frMA").txHz.Text = "10";
            UI.Click(f, "btPV_OR");
            UI.Wait(() => UI.Text(f, "btPV_OR") != "Orient. check");
            Assert.Equal("  3.0000g", UI.Text(f, "btPV_OR"));
            // The second click stops the simulation and restores the button text.
            UI.Click(f, "btPV_OR");
            Assert.Equal("Orient. check", UI.Text(f, "btPV_OR"));
            Assert.False(UI.Get<Timer>(f, "timeSimul").Enabled);
        }
    }

    [Fact]
    public void EmptyFields_PrismRefused_CancelPutsGroundAndBaseLabelsBack()
    {
        using (frMain f = Ground())
        {
            // An empty field clears the first base point's label.
            UI.Measure(f, "btPBP_1", "");
            Assert.Equal("P1 ", UI.Text(f, "lbPBP_1M"));
            UI.Press(f, "Up"); UI.Press(f, "Ground points");
            UI.Get<TextBox>(f, "txP_PRHE").Text = "";
            // An empty prism height is refused and the prism panel stays open.
            Assert.Equal("Enter a number.", UI.Box(() => UI.Press(f, "OK")));
            Assert.True(UI.Shows(f, "panP_PR"));
            UI.Get<TextBox>(f, "txP_PRHE").Text = "1.5"; UI.Press(f, "OK");
            // An empty ground point clears its label and the ground result.
            UI.Measure(f, "btPGP_P1", "");
            Assert.Equal("P1 ", UI.Text(f, "lbPGP_P1"));
            Assert.Equal("", UI.Text(f, "lbPGP_RE"));
        }
    }
}
