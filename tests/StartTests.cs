using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Athletics;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_DemoWithoutKey_ColoursAndTextsFromFiles()
    {
        UI.Clean();
        File.WriteAllText(UI.Dir + "athletics.ini", "[ForAll]\nCOL1=10,20,30\n");
        File.WriteAllText(UI.Dir + "athletics.lng", "AT600=Trial\n");
        try
        {
            using (frMain f = UI.Start())
            {
                Assert.Equal(1, Constants.DEMO);
                Assert.Equal("Trial", Constants.AT_ID.user);
                Assert.Equal(Color.FromArgb(10, 20, 30), UI.Get<Panel>(f, "panT_Set").BackColor);
                Assert.Equal(new Size(320, 240), f.ClientSize);
                Assert.True(UI.Shows(f, "panMain"));
            }
        }
        finally { ATmessages.AT600 = "DEMO"; }
    }
}
