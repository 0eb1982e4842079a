using Obecne;

namespace Athletics
{
    /// <summary>The program's shared state: paths, the seven events and the five colours.</summary>
    public static class a
    {
        public static string p_log = "";
        public static string p_exe = "";
        public static allevents D = new allevents(), H = new allevents(), J = new allevents(), S = new allevents(),
            L = new allevents(), T = new allevents(), P = new allevents();
        public static colorAT Col1, Col2, Col3, Col4, Col5;
    }

    /// <summary>One event: its INI section (id), name, log, orientation, readings and points.</summary>
    public class allevents
    {
        public string id = "", name = "", log = "", Log_DT = "";
        public double a_o_m, r0, r, prism, s_offset, ground;
        public meas cr1_m, cr2_m, cr3_m, c_m, l_m;
        public pointAT c_p, l_p;
        // r0 is the nominal radius; control points before (1-3) and the sector lines' points (left, right)
        public meas[] cop_m = new meas[3];
        public meas[] sec_m = new meas[2];
    }

    public static class Constants
    {
        public static short DEMO = 1;
        public static int kon;

        public static class AT_ID
        {
            public static string user = "", serialNUM = "", version = "";
        }
    }
}
