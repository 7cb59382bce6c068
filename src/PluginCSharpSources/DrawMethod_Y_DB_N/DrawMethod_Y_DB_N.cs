/*
 * Builds one sloping, tilted solid for the "Y_DB_N" draw method. Three closed rectangular profiles
 * are computed from the numbers in d, lofted pairwise into two solids and unioned. The result is
 * then rotated about Z, moved to (x, y, z), tagged with every string and numeric parameter as
 * XData, and colored. All d keys are read before any object is created, so a missing key there
 * stops before drawing, while s["color"] is read only at the end.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;
using Point = Mrx.Plugin.Point;
using Color = System.Drawing.Color;

namespace DrawMethod_Y_DB_N
{
    public class DrawMethod_Y_DB_N : IDrawMethod
    {
        /// <summary>
        /// Pairs the single name "Y_DB_N" with the action that draws it.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (new[] { "Y_DB_N" },
            delegate (Dictionary<string, string> s, Dictionary<string, double> d, List<ulong> tempIds)
            {
                double DBH1 = d["DBH1"];
                double DBH2 = d["DBH2"];
                double DBH3 = d["DBH3"];
                double DBL1 = d["DBL1"];
                double DBL2 = d["DBL2"];
                double DBL3 = d["DBL3"];
                double DBW1 = d["DBW1"];
                double DBW2 = d["DBW2"];
                double DBW3 = d["DBW3"];
                // P, a and b arrive in degrees and become radians; with a = 90°, Sin(a) = 1 and
                // Tan(π/2 − a) = 0, so widths stay unscaled and the x offsets reduce to plain
                // width sums.
                double DBP = d["P"] * Math.PI / 180;
                double DBa = d["a"] * Math.PI / 180;
                double DBb = d["b"] * Math.PI / 180;
                double DBDW = d["W"];
                double H = 10;
                double DBL = DBL1 + DBL2;
                // DBFHL and DBFHH are the y distances from the first profile to the middle and
                // last ones; DBL3 = 4 at a = 90° gives 2 and 4.
                double DBFHL = DBL3 * 0.5 * Math.Sin(DBa);
                double DBFHH = DBL3 * Math.Sin(DBa);
                // Dividing by Sin(a) stretches each width along the skewed x direction; a = 0
                // makes these infinite rather than throwing.
                double DBFHW1 = DBW1 / Math.Sin(DBa);
                double DBFHW2 = DBW2 / Math.Sin(DBa);
                double DBFHW3 = DBW3 / Math.Sin(DBa);
                double DBFHWP = (DBFHW2 + DBFHW3) * 0.5;
                // YP1Z and YP1Z1 lower the base height DBH1 by slope b over the distance to the
                // middle and last profiles.
                double YP1Z = DBH1 - DBFHL * Math.Tan(DBb);
                double YP1Z1 = DBH1 - DBFHH * Math.Tan(DBb);
                // Tan(π/2 − a) is cot(a), so each profile's right edge shifts in x by its y
                // distance times cot(a).
                double DB1X1 = DBFHW1 + DBFHW2 + (DBL1 + DBL2) * Math.Tan(Math.PI / 2 - DBa);
                double DB1X1P = DBFHW1 + DBFHWP + (DBL1 + DBL2 + DBFHL) * Math.Tan(Math.PI / 2 - DBa);
                double DB1X1P1 = DBFHW1 + DBFHW3 + (DBL1 + DBL2 + DBFHH) * Math.Tan(Math.PI / 2 - DBa);
                // H is fixed at 10; DBH2X1 and DBHWX1 feed only the tilt term of the z
                // coordinates.
                double DBH2X1 = H / Math.Sin(DBa);
                double DBHWX1 = (H - DBDW) / Math.Sin(DBa);
                double DBH2X1P = DBH2X1 + (DBL1 + DBL2) * Math.Tan(Math.PI / 2 - DBa);
                double DBH2X1P1 = DBH2X1 + (DBL1 + DBL2 + DBFHL) * Math.Tan(Math.PI / 2 - DBa);
                double DBH2X1P2 = DBH2X1 + (DBL1 + DBL2 + DBFHH) * Math.Tan(Math.PI / 2 - DBa);
                double r = DBP;
                double r1 = DBP;
                double r2 = DBP;
                double dBminxe = d["x"];
                double dBminye = d["y"];
                double dBminze = d["z"];
                // The north angle is added as given, without degree conversion, then offset by a −
                // π/2.
                double dBjd = d["北偏角"] + DBa - Math.PI / 2;
                // Each profile is four corners in one y plane; z = height / Cos(P) − x offset ·
                // Tan(P) tilts it by P, so P = 0 gives z = DBH1 and DBH1 + DBH2 here.
                Point[] points1 = new Point[]
                {
                    new Point(DB1X1,DBL,     ((DBH1 + DBH2) / Math.Cos(r) - (DB1X1 - DBH2X1P + DBHWX1) * Math.Tan(r)) ),
                    new Point(DB1X1,DBL,                ((DBH1) / Math.Cos(r) - (DB1X1 - DBH2X1P + DBHWX1) * Math.Tan(r)) ),
                    new Point(DB1X1 - DBFHW2,DBL,       ((DBH1) / Math.Cos(r) - (DB1X1 - DBH2X1P + DBHWX1 - DBFHW2) * Math.Tan(r)) ),
                    new Point(DB1X1 - DBFHW2,DBL,        ((DBH1 + DBH2) / Math.Cos(r) - (DB1X1 - DBH2X1P + DBHWX1 - DBFHW2) * Math.Tan(r)) ),
                };
                Point[] points2 = new Point[]
                {
                    new Point(DB1X1P,DBL+ DBFHL,       ((YP1Z  +DBH2) / Math.Cos(r1) - (DB1X1P - DBH2X1P1 + DBHWX1) * Math.Tan(r1)) ),
                    new Point(DB1X1P,DBL+ DBFHL,                ((YP1Z) / Math.Cos(r1) - (DB1X1P - DBH2X1P1 + DBHWX1) * Math.Tan(r1)) ),
                    new Point(DB1X1P - DBFHWP,DBL+ DBFHL,       ((YP1Z) / Math.Cos(r1) - (DB1X1P - DBH2X1P1 + DBHWX1 - DBFHWP) * Math.Tan(r1)) ),
                    new Point(DB1X1P - DBFHWP,DBL+ DBFHL,        ((YP1Z  +DBH2) / Math.Cos(r1) - (DB1X1P - DBH2X1P1 + DBHWX1 - DBFHWP) * Math.Tan(r1)) ),
                };
                // The last profile's bottom uses DBH2 − DBH3, so its height is DBH3 instead of
                // DBH2.
                Point[] points3 = new Point[]
                {
                    new Point(DB1X1P1,DBL+ DBFHH,             ((YP1Z1  +DBH2) / Math.Cos(r2) - (DB1X1P1 - DBH2X1P2 + DBHWX1) * Math.Tan(r2)) ),
                    new Point(DB1X1P1,DBL+ DBFHH,     ((YP1Z1  +DBH2-DBH3) / Math.Cos(r2) - (DB1X1P1 - DBH2X1P2 + DBHWX1) * Math.Tan(r2)) ),
                    new Point(DB1X1P1 - DBFHW3,DBL+ DBFHH,    ((YP1Z1  +DBH2-DBH3) / Math.Cos(r2) - (DB1X1P1 - DBH2X1P2 + DBHWX1 - DBFHW3) * Math.Tan(r2)) ),
                    new Point(DB1X1P1 - DBFHW3,DBL+ DBFHH,    ((YP1Z1  +DBH2) / Math.Cos(r2) - (DB1X1P1 - DBH2X1P2 + DBHWX1 - DBFHW3) * Math.Tan(r2)) ),
                };
                // Handles stay in profile order so indexes 0–1 and 1–2 pair adjacent profiles for
                // the two lofts.
                ulong[] plineIds = new ulong[]
                {
                        CCreateObject.CreatePline(ref points1[0],4,true),

                        CCreateObject.CreatePline(ref points2[0],4,true),

                        CCreateObject.CreatePline(ref points3[0],4,true),
                };

                ulong[] loftIds1 = new ulong[] { plineIds[0], plineIds[1] };
                ulong[] loftIds2 = new ulong[] { plineIds[1], plineIds[2] };
                // First-to-middle and middle-to-last lofts are merged by the union into one solid.
                ulong[] solidIds = new ulong[] { CCreateObject.LoftSolid(ref loftIds1[0], 2), CCreateObject.LoftSolid(ref loftIds2[0], 2) };

                ulong unionId = CCreateObject.BoolUnion(ref solidIds[0], 2);
                // Profiles are deleted only after the lofts and union built from them exist.
                CCreateObject.ObjectDelete(plineIds[0]);
                CCreateObject.ObjectDelete(plineIds[1]);
                CCreateObject.ObjectDelete(plineIds[2]);

                // Rotation is applied while the solid is still in its build frame, before the move
                // to (x, y, z).
                CCreateObject.ObjectTransform_Z(unionId, dBjd);

                CCreateObject.ObjectMove(unionId, new Point(), new Point(dBminxe, dBminye, dBminze));
                foreach (var x in s)
                {
                    Tools.AddXData(unionId, x.Key, x.Value);
                }
                foreach (var x in d)
                {
                    // Numbers are stored via ToString, so their text follows the current culture's
                    // format.
                    Tools.AddXData(unionId, x.Key, x.Value.ToString());
                }
                // WebColorConverter reads HTML color names or hex text; a missing "color" key
                // throws here, after the solid already exists.
                Color color = (Color)new WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(unionId, color.R, color.G, color.B);
            });
        }
    }
}
