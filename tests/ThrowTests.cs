/*
 * Measures throwing events with simulated readings from a station at (1000, 1000), using UI.To to
 * turn target coordinates into Hz and distance. ShotPut starts a fresh program and measures a
 * shot-put centre 10 m away at Hz 0, which gives (1010, 1000); several tests build on it. The
 * tests cover fitting a circle from three points, measuring a centre directly, reusing the last
 * centre after a restart, results, sending and fouls, control points, and sector lines.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Athletics;
using Xunit;

public class ThrowTests
{
    // a shot put whose centre is measured directly at (1010, 1000), nominal radius 1.0675
    static frMain ShotPut()
    {
        UI.Clean();
        frMain f = UI.Start();
        UI.Press(f, "Throws"); UI.Press(f, "Shot put");
        UI.Press(f, "Centre");
        // The orientation reading must come before the centre, which uses the default Vz of 100 so
        // that the 10 m distance is all horizontal.
        UI.Measure(f, "btTC_O", "7");
        UI.Measure(f, "btTC_M", "0", "10");
        return f;
    }

    [Fact]
    public void Circle_ThreePointsGiveCentreAndRadius_StoreEnablesMeasure()
    {
        UI.Clean();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Throws"); UI.Press(f, "Discus");
            Assert.False(UI.On(f, "btTS_DO"));
            UI.Press(f, "Circle");
            UI.Measure(f, "btTF_O", "12.5");
            Assert.Equal("Hz 12.5000g", UI.Text(f, "lbTF_O_M"));
            // The three points lie at 2, 4 and 6 radians on a circle of radius 1.0675 about (1020,
            // 1005), and the store button must stay disabled until the third point is in.
            for (int i = 1; i <= 3; i++)
            {
                double t = i * 2.0;
                string[] r = UI.To(1020 + 1.0675 * Math.Cos(t), 1005 + 1.0675 * Math.Sin(t));
                Assert.False(UI.On(f, "btTF_ST"));
                UI.Measure(f, "btTF_M" + i, r[0], r[1]);
            }
            Assert.Equal("Radius: 1.0675 m", UI.Text(f, "lbTF_R"));
            Assert.Equal(1020, a.D.c_p.x, 6);
            Assert.Equal(1005, a.D.c_p.y, 6);
            UI.Click(f, "btTF_ST");
            // The log rounds the radius to three decimals (1.068), while the INI below keeps the
            // full 1.0675.
            Assert.Contains("Circle: Centre Y1005.000m X1020.000m Z1000.000m - Radius: 1.068m - Orient.:  12.5000g", UI.Log(a.D));
            Assert.Contains("TFR=1.0675", File.ReadAllText(UI.Dir + "athletics.ini"));
            UI.Click(f, "btTF_DO");
            Assert.True(UI.Shows(f, "panTE_Meas"));
            UI.Press(f, "Up");
            Assert.True(UI.On(f, "btTS_DO"));
        }
    }

    [Fact]
    public void Centre_MeasuredCentreAndControlDistance()
    {
        UI.Clean();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Throws"); UI.Press(f, "Hammer");
            UI.Press(f, "Centre");
            UI.Measure(f, "btTC_O", "3");
            Assert.Equal(3, a.H.a_o_m);
            UI.Measure(f, "btTC_M", "0", "10");
            Assert.Equal("Hz  0.0000g d 10.000m Vz100.0000g", UI.Text(f, "lbTC_M_ME"));
            // Both readings share Hz 0, so the control point is 16.0675 − 10 = 6.0675 from the
            // centre; after the radius of 1.0675 is taken off, the expected result is 5.00 m.
            UI.Measure(f, "btTC_C", "0", "16.0675");
            Assert.Equal("Result:  5.00 m", UI.Text(f, "lbTC_C_ED"));
            Assert.True(UI.On(f, "btTS_DO"));
        }
    }

    [Fact]
    public void LastCentre_AfterRestartShownAndUsed()
    {
        // The program is disposed without calling Clean, so the centre saved in the INI is still
        // there for the restart below.
        ShotPut().Dispose();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Throws"); UI.Press(f, "Shot put");
            UI.Press(f, "Last centre");
            Assert.Equal("Centre Y1000.000m X1010.000m Z1000.000m\nRadius: 1.068m\nOrient.:   7.0000g", UI.Text(f, "lbTCL_TX"));
            // The centre keeps the marker value −9999 until Measure accepts the last setup.
            Assert.Equal(-9999, a.S.c_p.x);
            UI.Press(f, "Measure");
            Assert.True(UI.Shows(f, "panTE_Meas"));
            Assert.Equal(1010, a.S.c_p.x, 6);
            Assert.Contains("Last setup used: Centre Y1000.000m", UI.Log(a.S));
        }
    }

    [Fact]
    public void Cancel_EmptyFieldPutsTheLabelBack()
    {
        UI.Clean();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Throws"); UI.Press(f, "Discus"); UI.Press(f, "Circle");
            // An empty Hz answer cancels the reading; the label falls back to its bare caption and
            // the stop button stays disabled.
            UI.Measure(f, "btTF_M1", "");
            Assert.Equal("P1 ", UI.Text(f, "lbTF_M1_M"));
            Assert.False(UI.On(f, "btStopMeas"));
        }
    }

    [Fact]
    public void Result_DistanceFromTheCircleCutToCentimetres()
    {
        using (frMain f = ShotPut())
        {
            UI.Press(f, "Measure");
            // Worked example: the landing point is (1026.7455, 1000), which is 16.7455 from the
            // centre. Taking off the radius of 1.0675 gives 15.678, which is cut to 15.67.
            UI.Measure(f, "btTE_EM", "0", "26.7455");
            Assert.Equal("15.67 m", UI.Text(f, "lbTE_EDM"));
        }
    }

    [Fact]
    public void SendAndFoul_AskThenLog_NothingMeasuredIsAnError()
    {
        using (frMain f = ShotPut())
        {
            UI.Press(f, "Measure");
            // Send before any reading must only show the message and not open the confirmation
            // panel.
            Assert.Equal("Nothing measured yet.", UI.Box(() => UI.Press(f, "Send")));
            UI.Get<System.Windows.Forms.TextBox>(f, "txTE_ATID").Text = "A12";
            UI.Measure(f, "btTE_EM", "0", "26.7455");
            UI.Press(f, "Send");
            Assert.True(UI.Shows(f, "panInfo"));
            UI.Press(f, "Yes");
            Assert.Equal("Result: sent", UI.Text(f, "lbTE_ED"));
            Assert.Contains("Shot put - A12 - 15.67 m", UI.Log(a.S));
            // Answering No to Foul must leave the log without a foul line.
            UI.Press(f, "Foul"); UI.Press(f, "No");
            Assert.DoesNotContain("Foul", UI.Log(a.S));
            UI.Press(f, "Foul"); UI.Press(f, "Yes");
            Assert.Contains("Shot put - A12 - Foul", UI.Log(a.S));
            Assert.Equal("Result: foul sent", UI.Text(f, "lbTE_ED"));
        }
    }

    [Fact]
    public void ControlPoints_AfterShowsTheMoveSinceBefore_CancelPutsThePageBack()
    {
        using (frMain f = ShotPut())
        {
            UI.Press(f, "Measure"); UI.Press(f, "Next page");
            // Index 0 among the parent's children means the second page is the one in front.
            Assert.True(UI.Get<Panel>(f, "panTE_P2").Parent.Controls.GetChildIndex(UI.Get<Panel>(f, "panTE_P2")) == 0);
            UI.Measure(f, "Before 1", "50", "20");
            Assert.Equal(" 50.0000g  20.000m", UI.Text(f, "lbCOP_BE1"));
            // The same Hz with 20.05 m instead of 20 shows the point has moved by 0.050 m.
            UI.Measure(f, "After 1", "50", "20.05");
            Assert.Equal("0.050 m", UI.Text(f, "lbCOP_AF1"));
            Assert.Equal("Measure this point Before first.", UI.Box(() => UI.Measure(f, "After 2", "50", "20")));
            // Cancelling a Before reading keeps the old Before value but clears the After result.
            UI.Measure(f, "Before 1", "");
            Assert.Equal(" 50.0000g  20.000m", UI.Text(f, "lbCOP_BE1"));
            Assert.Equal("", UI.Text(f, "lbCOP_AF1"));
            Assert.Equal("Shot put - Control points", UI.Text(f, "lbTE_P2T"));
        }
    }

    [Fact]
    public void Sector_LineBearingsAndCheckPointsInsideOrOut()
    {
        using (frMain f = ShotPut())
        {
            UI.Press(f, "Measure"); UI.Press(f, "Next page"); UI.Press(f, "Next page");
            Assert.Equal("Measure this sector line first.", UI.Box(() => UI.Measure(f, "Left check", "0", "30")));
            // From the centre (1010, 1000), these points lie at offsets (20, −10), (20, 10) and
            // (20, −15).
            string[] l = UI.To(1030, 990), r = UI.To(1030, 1010), c = UI.To(1030, 985);
            UI.Measure(f, "Left line", l[0], l[1]);
            UI.Measure(f, "Right line", r[0], r[1]);
            // The bearings are taken from the centre: atan2(−10, 20) is −29.5167 gon, which wraps
            // to 370.4833, and the right line mirrors it.
            Assert.Equal("370.4833g", UI.Text(f, "lbSEC_LE_L"));
            Assert.Equal(" 29.5167g", UI.Text(f, "lbSEC_RI_L"));
            UI.Measure(f, "Left check", "0", "30");
            // The check point (1030, 1000) is 20 from the centre along the bisector. Its distance
            // to the left line is 20/√5 = 8.94, and the plus sign marks it as inside.
            Assert.Equal("+8.94 m", UI.Text(f, "lbSEC_LE_P"));
            UI.Measure(f, "Left check", c[0], c[1]);
            // For the offset (20, −15), the cross product with the line direction (2, −1) is −10,
            // and −10/√5 = −4.47, which lies outside.
            Assert.Equal("-4.47 m", UI.Text(f, "lbSEC_LE_P"));
            UI.Measure(f, "Right check", "0", "30");
            Assert.Equal("+8.94 m", UI.Text(f, "lbSEC_RI_P"));
        }
    }
}
