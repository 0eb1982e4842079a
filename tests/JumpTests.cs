/*
 * Drives the form through the UI helper to check the long-jump take-off line: its setup and log,
 * control and result distances measured square to it, reuse of the stored line after a restart,
 * and clearing a point with an empty field. LongJump builds the shared setup, a stored line from X
 * 1010, Y 995 to X 1010, Y 1005.
 */
using Athletics;
using Xunit;

public class JumpTests
{
    // a long jump with its take-off line from (1010, 995) to (1010, 1005), stored
    static frMain LongJump()
    {
        UI.Clean();
        frMain f = UI.Start();
        UI.Press(f, "Jumps"); UI.Press(f, "Long jump"); UI.Press(f, "Take-off line");
        UI.Measure(f, "btHF_O", "5");
        string[] p1 = UI.To(1010, 995), p2 = UI.To(1010, 1005);
        UI.Measure(f, "btHF_M1", p1[0], p1[1]);
        // Storing stays off while only the first line point exists.
        Assert.False(UI.On(f, "btHF_ST"));
        UI.Measure(f, "btHF_M2", p2[0], p2[1]);
        UI.Click(f, "btHF_ST");
        return f;
    }

    [Fact]
    public void Line_ControlAndResultAreDistancesFromIt()
    {
        using (frMain f = LongJump())
        {
            Assert.Equal("Hz  5.0000g", UI.Text(f, "lbHF_O_M"));
            Assert.Contains("Take-off line: P1 Y 995.000m X1010.000m Z1000.000m - P2 Y1005.000m", UI.Log(a.L));
            // The control point at X 1015 lies 5 m from the line at X 1010, and the result point
            // 2.345 m, shown to two decimals as 2.34.
            string[] c = UI.To(1015, 1000), r = UI.To(1012.345, 1001);
            UI.Measure(f, "btHF_C", c[0], c[1]);
            Assert.Equal(" 5.00 m", UI.Text(f, "lbHF_C_M"));
            UI.Click(f, "btHF_DO");
            Assert.True(UI.Shows(f, "panTE_Meas"));
            UI.Measure(f, "btTE_EM", r[0], r[1]);
            Assert.Equal(" 2.34 m", UI.Text(f, "lbTE_EDM"));
            UI.Press(f, "Up");
            Assert.True(UI.Shows(f, "panH_Set"));
            Assert.True(UI.On(f, "btHS_DO"));
        }
    }

    [Fact]
    public void LastLine_AfterRestartShownAndUsed()
    {
        // Disposing and starting a new form shows that the last line is read from storage, not
        // from the old form.
        LongJump().Dispose();
        using (frMain f = UI.Start())
        {
            UI.Press(f, "Jumps"); UI.Press(f, "Long jump"); UI.Press(f, "Last line");
            Assert.Equal("P1 Y 995.000m X1010.000m Z1000.000m\nP2 Y1005.000m X1010.000m Z1000.000m\nOrient.:   5.0000g", UI.Text(f, "lbHFL_TX"));
            UI.Press(f, "Measure");
            Assert.True(UI.Shows(f, "panTE_Meas"));
            Assert.Equal(1005, a.L.l_p.y, 6);
            Assert.Contains("Last setup used: P1 Y 995.000m", UI.Log(a.L));
        }
    }

    [Fact]
    public void Cancel_EmptyFieldPutsTheLineLabelsBack()
    {
        using (frMain f = LongJump())
        {
            // An empty distance field clears the first line point, so storing and the control
            // measurement turn off.
            UI.Measure(f, "btHF_M1", "0", "");
            Assert.Equal("P1 ", UI.Text(f, "lbHF_M1_M"));
            Assert.False(UI.On(f, "btHF_ST"));
            Assert.False(UI.On(f, "btHF_C"));
        }
    }
}
