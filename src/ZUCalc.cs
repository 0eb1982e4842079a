using System;

// The maker's geodesy library: X north, Y east, bearings clockwise from X.
namespace ZUCalc
{
    /// <summary>A reading: Hz, d, Vz, instrument height Sv, target height Cv, angle unit uj (per radian).</summary>
    public struct t_meas
    {
        public double Hz, d, Vz, Sv, Cv, uj;
    }

    public struct point
    {
        public double X, Y;
    }

    public struct point3D
    {
        public double X, Y, Z;
    }

    /// <summary>JedUhel: angle unit per radian; KdePoz: side of a point (-1 left, 0 on, 1 right);
    /// DelBod: a distance; Smernik: a bearing.</summary>
    public struct Vypocet
    {
        public double JedUhel, DelBod, Smernik;
        public int KdePoz;
    }

    /// <summary>Sides a, b, c and the opposite angles alfa, beta, gama in radians.</summary>
    public struct Trojuhelnik
    {
        public double a, b, c, alfa, beta, gama;
    }

    public static class GeoCalc
    {
        public const double Ro = 200 / Math.PI;

        public static void Init_t_meas(ref t_meas m) { m = new t_meas(); m.uj = Ro; }
        public static void Init_point(ref point p) { p = new point(); }
        public static void Init_point3D(ref point3D p) { p = new point3D(); }
        public static void Init_Vypocet(ref Vypocet v) { v = new Vypocet(); v.JedUhel = Ro; }
        public static void Init_Trojuhelnik(ref Trojuhelnik t) { t = new Trojuhelnik(); }

        /// <summary>The point of reading mer from st, bearing Hz + orient.</summary>
        public static void Rajon3D(point3D st, point3D or, double orient, t_meas mer, ref point3D p, bool flag)
        {
            double b = (mer.Hz + orient) / mer.uj;
            double z = mer.Vz / mer.uj;
            double hd = mer.d * Math.Sin(z);
            p.X = st.X + hd * Math.Cos(b);
            p.Y = st.Y + hd * Math.Sin(b);
            p.Z = st.Z + mer.d * Math.Cos(z) + mer.Sv - mer.Cv;
        }

        /// <summary>Bearing (in v.JedUhel) and distance from p1 to p2.</summary>
        public static void JiznikZ(point p1, point p2, ref Vypocet v)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            v.DelBod = Math.Sqrt(dx * dx + dy * dy);
            v.Smernik = Uhel(Math.Atan2(dy, dx) * v.JedUhel, v.JedUhel);
        }

        /// <summary>Foot pb of the perpendicular from px on the line p1-p2, its length in DelBod and
        /// the side of px as seen along p1-p2 in KdePoz.</summary>
        public static void BodDoPrimkyZ(point p1, point p2, point px, ref Vypocet v, ref point pb)
        {
            double ex = p2.X - p1.X, ey = p2.Y - p1.Y;
            double t = ((px.X - p1.X) * ex + (px.Y - p1.Y) * ey) / (ex * ex + ey * ey);
            pb.X = p1.X + t * ex;
            pb.Y = p1.Y + t * ey;
            double cross = ex * (px.Y - p1.Y) - ey * (px.X - p1.X);
            v.KdePoz = Math.Abs(cross) < 1e-9 ? 0 : Math.Sign(cross);
            v.DelBod = Math.Sqrt((px.X - pb.X) * (px.X - pb.X) + (px.Y - pb.Y) * (px.Y - pb.Y));
        }

        /// <summary>The point at dist from p1, turned by sign * angle (radians when rad, else gon)
        /// clockwise from the direction p1-p2.</summary>
        public static void RajonZ(point p1, point p2, double ff, double angle, double dist, ref point p, bool rad, int sign)
        {
            double b = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X) + sign * (rad ? angle : angle / Ro);
            p.X = p1.X + dist * Math.Cos(b);
            p.Y = p1.Y + dist * Math.Sin(b);
        }

        /// <summary>The angles of a triangle from its three sides.</summary>
        public static void Troj(ref Trojuhelnik t)
        {
            t.alfa = Math.Acos((t.b * t.b + t.c * t.c - t.a * t.a) / (2 * t.b * t.c));
            t.beta = Math.Acos((t.a * t.a + t.c * t.c - t.b * t.b) / (2 * t.a * t.c));
            t.gama = Math.PI - t.alfa - t.beta;
        }

        /// <summary>An angle brought into 0 .. 2π·ro.</summary>
        public static double Uhel(double angle, double ro)
        {
            double full = 2 * Math.PI * ro;
            angle = angle % full;
            return angle < 0 ? angle + full : angle;
        }
    }
}
