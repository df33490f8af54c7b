/*
 * Builds one lofted solid along the straight axis between two input points, and serves fifteen
 * token names with a single drawing routine. The routine combines the axis length, two angles
 * given in degrees and a dimension set from config into closed outlines in the XZ plane. It turns
 * every outline by the same angle, moves each one to its own station on the axis, and then lofts
 * them into two solids: one from two top profiles and one from six body sections. The two solids
 * go to BoolDiff, the outline curves are then deleted, and the result gets every input as XData
 * plus the colour from s["color"].
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;
using Point = Mrx.Plugin.Point;

namespace DrawMethod_YZYYLJZXXL_Y_WBL
{
    /// <summary>
    /// Declares no fields, so each run of the returned lambda depends only on its two dictionaries
    /// and on what config returns.
    /// </summary>
    public class DrawMethod_YZYYLJZXXL_Y_WBL : IDrawMethod
    {
        /// <summary>
        /// Returns the token names with one routine shared by all of them; the routine never reads
        /// the token, so the variant is chosen only through s["族名"] and config.
        /// </summary>
        public (string[] tokenNames, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawMethod) DrawMethod()
        {
            // Fifteen names: five numeric sizes, each in R, D and Z forms, all with the same
            // suffix.
            return (new string[]
            {
                "YZYYLJZXXL_40_R_Y_WBL",
                "YZYYLJZXXL_40_D_Y_WBL",
                "YZYYLJZXXL_40_Z_Y_WBL",
                "YZYYLJZXXL_35_R_Y_WBL",
                "YZYYLJZXXL_35_D_Y_WBL",
                "YZYYLJZXXL_35_Z_Y_WBL",
                "YZYYLJZXXL_30_R_Y_WBL",
                "YZYYLJZXXL_30_D_Y_WBL",
                "YZYYLJZXXL_30_Z_Y_WBL",
                "YZYYLJZXXL_25_R_Y_WBL",
                "YZYYLJZXXL_25_D_Y_WBL",
                "YZYYLJZXXL_25_Z_Y_WBL",
                "YZYYLJZXXL_20_R_Y_WBL",
                "YZYYLJZXXL_20_D_Y_WBL",
                "YZYYLJZXXL_20_Z_Y_WBL"
            },
            (s, d, tempIds) =>
            {
                // The dimension set is looked up by the family name in s, and its d member is cast
                // to Dictionary<string, double> on every read; a missing key there, or in s or d,
                // throws KeyNotFoundException.
                var c = this.config(s["族名"]);


                double x0 = d["X0"];
                double y0 = d["Y0"];
                double z0 = d["Z0"];
                double x1 = d["X1"];
                double y1 = d["Y1"];
                double z1 = d["Z1"];

                // l长 is the straight 3D distance between the endpoints and divides every station
                // fraction below, so coincident endpoints give non-finite positions.
                double l长 = Math.Sqrt((x0 - x1) * (x0 - x1) + (y0 - y1) * (y0 - y1) + (z0 - z1) * (z0 - z1));

                // Both angles arrive in degrees. 纵坡度 (from a) feeds the rotation, L1_ and the
                // width scaling; 横坡度 (from P) tilts the profile tops.
                double 纵坡度 = d["a"] * Math.PI / 180;
                double 横坡度 = d["P"] * Math.PI / 180;
                // Plan angle taken as Atan(dx/dy). When y1 equals y0 the ratio is infinite and
                // Atan returns ±π/2; when both differences are zero the result is NaN.
                double 进洞夹角 = Math.Atan((x1 - x0) / (y1 - y0));
                // Atan only covers (−π/2, π/2), so a positive dx is shifted by −π. Example: dx =
                // dy = 1 gives π/4, which becomes −3π/4.
                if ((x1 - x0) > 0)
                {
                    进洞夹角 -= Math.PI;
                }
                // 进洞夹角 is used only here. Continuing the example with a = 30°: −3π/4 + π/6 − π/2 =
                // −13π/12, and since dx is positive the next branch leaves it as it is.
                double 出洞夹角 = 进洞夹角 + 纵坡度 - Math.PI / 2;
                // A negative dx gets its −π shift here instead, so exactly one of the two branches
                // applies whenever dx is nonzero and neither applies when dx is zero.
                if ((x1 - x0) < 0)
                {
                    出洞夹角 -= Math.PI;
                }

                // BH and BH2 are the z of the bottom edge of the large and small sections, and H
                // is the height where the tilted top crosses x = 0. TH is the top thickness, and
                // H1, H2, H2_ and H3 are further vertical offsets used in the outlines.
                double BH = ((Dictionary<string, double>)c.d)["BH"];
                double BH2 = ((Dictionary<string, double>)c.d)["BH2"];
                double H = ((Dictionary<string, double>)c.d)["H"];
                double H1 = ((Dictionary<string, double>)c.d)["H1"];
                double H2 = ((Dictionary<string, double>)c.d)["H2"];
                double H2_ = ((Dictionary<string, double>)c.d)["H2_"];
                double H3 = ((Dictionary<string, double>)c.d)["H3"];
                double L1 = ((Dictionary<string, double>)c.d)["L1"];
                // L1_ scales L1 by sin of the longitudinal angle and sets the station of the first
                // top profile only; the first small section uses the unscaled L1.
                double L1_ = L1 * Math.Sin(纵坡度);
                double L2 = ((Dictionary<string, double>)c.d)["L2"];
                double L3 = ((Dictionary<string, double>)c.d)["L3"];
                double L5 = ((Dictionary<string, double>)c.d)["L5"];
                double L6 = ((Dictionary<string, double>)c.d)["L6"];
                // L4 takes whatever length remains, so L1 through L6 sum to l长 and the last
                // station lands on (X1,Y1,Z1). An axis that is too short makes L4 negative, which
                // puts the second large section before the first.
                double L4 = l长 - L1 - L2 - L3 - L5 - L6;
                // L7 to L12 all equal the crossfall angle; each outline reads its own copy, and
                // 小断面4 reuses L9.
                double L7 = 横坡度;
                double L8 = 横坡度;
                double L9 = 横坡度;
                double L10 = 横坡度;
                double L11 = 横坡度;
                double L12 = 横坡度;
                double TH = ((Dictionary<string, double>)c.d)["TH"];
                // Every width from the config is divided by sin(纵坡度), so the outlines widen as the
                // angle drops; an angle of 0 makes the divisor zero. In the body sections the
                // values ending in _ give the negative-x side.
                double W1 = ((Dictionary<string, double>)c.d)["__W1"] / Math.Sin(纵坡度);
                double W1_ = ((Dictionary<string, double>)c.d)["__W1_"] / Math.Sin(纵坡度);
                double W2 = ((Dictionary<string, double>)c.d)["__W2"] / Math.Sin(纵坡度);
                double W3 = ((Dictionary<string, double>)c.d)["__W3"] / Math.Sin(纵坡度);
                double W3_ = ((Dictionary<string, double>)c.d)["__W3_"] / Math.Sin(纵坡度);
                double W4 = ((Dictionary<string, double>)c.d)["__W4"] / Math.Sin(纵坡度);
                double W4_ = ((Dictionary<string, double>)c.d)["__W4_"] / Math.Sin(纵坡度);
                double W5 = ((Dictionary<string, double>)c.d)["__W5"] / Math.Sin(纵坡度);
                double W5_ = ((Dictionary<string, double>)c.d)["__W5_"] / Math.Sin(纵坡度);
                double W6 = ((Dictionary<string, double>)c.d)["__W6"] / Math.Sin(纵坡度);
                double W6_ = ((Dictionary<string, double>)c.d)["__W6_"] / Math.Sin(纵坡度);
                double W7 = ((Dictionary<string, double>)c.d)["__W7"] / Math.Sin(纵坡度);
                double W7_ = ((Dictionary<string, double>)c.d)["__W7_"] / Math.Sin(纵坡度);
                double W8 = ((Dictionary<string, double>)c.d)["__W8"] / Math.Sin(纵坡度);
                double W8_ = ((Dictionary<string, double>)c.d)["__W8_"] / Math.Sin(纵坡度);
                double W9 = ((Dictionary<string, double>)c.d)["__W9"] / Math.Sin(纵坡度);
                double W9_ = ((Dictionary<string, double>)c.d)["__W9_"] / Math.Sin(纵坡度);
                double W10 = ((Dictionary<string, double>)c.d)["__W10"] / Math.Sin(纵坡度);
                double W10_ = ((Dictionary<string, double>)c.d)["__W10_"] / Math.Sin(纵坡度);
                double W11 = ((Dictionary<string, double>)c.d)["__W11"] / Math.Sin(纵坡度);
                double W11_ = ((Dictionary<string, double>)c.d)["__W11_"] / Math.Sin(纵坡度);
                double W12 = ((Dictionary<string, double>)c.d)["__W12"] / Math.Sin(纵坡度);
                double W12_ = ((Dictionary<string, double>)c.d)["__W12_"] / Math.Sin(纵坡度);

                // Closed ten-point outline at y = 0. The top edge runs through (0, H) with slope
                // −tan(L7), and the next points sit TH/cos(L7) lower, so TH is measured across the
                // tilted edge. The outline then steps to the H1 offset and down to ±W2 at z = 0.
                // Example: L7 = 0 puts the top at z = H and the lower edge at H − TH.
                Point[] pts出洞拱顶 = new Point[]
                {
                    new Point(-W1, 0, H + W1 * Math.Tan(L7)),
                    new Point(-W1, 0, H + W1 * Math.Tan(L7) - TH / Math.Cos(L7)),
                    new Point(-W1 + W3_, 0, H + (W1 - W3_) * Math.Tan(L7) - TH / Math.Cos(L7)),
                    new Point(-W1 + W4_, 0, H + (W1 - W4_) * Math.Tan(L7) - H1 / Math.Cos(L7)),
                    new Point(-W2, 0, 0),
                    new Point(W2, 0, 0),
                    new Point(W1_ - W4, 0, H - (W1_ - W4) * Math.Tan(L7) - H1 / Math.Cos(L7)),
                    new Point(W1_ - W3, 0, H - (W1_ - W3) * Math.Tan(L7) - TH / Math.Cos(L7)),
                    new Point(W1_, 0, H - W1_ * Math.Tan(L7) - TH / Math.Cos(L7)),
                    new Point(W1_, 0, H - W1_ * Math.Tan(L7))
                };

                // Each outline is built around the local origin first and only then turned and
                // moved to its station.
                ulong id出洞拱顶 = CCreateObject.CreatePline(ref pts出洞拱顶[0], pts出洞拱顶.Length, true);
                // All eight outlines get this same angle, so they share one orientation.
                CCreateObject.ObjectTransform_Z(id出洞拱顶, 出洞夹角);
                // Station at fraction t = L1_/l长, with each coordinate set to x0 + t·(x1 − x0).
                // Example: l长 = 100, L1 = 10 and a = 30° give L1_ = 5, which places this profile
                // 5% along the axis.
                CCreateObject.ObjectMove(id出洞拱顶, new Point(), new Point(x0 + L1_ / l长 * (x1 - x0), y0 + L1_ / l长 * (y1 - y0), z0 + L1_ / l长 * (z1 - z0)));

                // Same outline as 出洞拱顶, since L8 equals L7; lofting the two gives a solid of
                // constant cross-section.
                Point[] pts进洞拱顶 = new Point[]
                {
                    new Point(-W1, 0, H + W1 * Math.Tan(L8)),
                    new Point(-W1, 0, H + W1 * Math.Tan(L8) - TH / Math.Cos(L8)),
                    new Point(-W1 + W3_, 0, H + (W1 - W3_) * Math.Tan(L8) - TH / Math.Cos(L8)),
                    new Point(-W1 + W4_, 0, H + (W1 - W4_) * Math.Tan(L8) - H1 / Math.Cos(L8)),
                    new Point(-W2, 0, 0),
                    new Point(W2, 0, 0),
                    new Point(W1_ - W4, 0, H - (W1_ - W4) * Math.Tan(L8) - H1 / Math.Cos(L8)),
                    new Point(W1_ - W3, 0, H - (W1_ - W3) * Math.Tan(L8) - TH / Math.Cos(L8)),
                    new Point(W1_, 0, H - W1_ * Math.Tan(L8) - TH / Math.Cos(L8)),
                    new Point(W1_, 0, H - W1_ * Math.Tan(L8))
                };

                ulong id进洞拱顶 = CCreateObject.CreatePline(ref pts进洞拱顶[0], pts进洞拱顶.Length, true);
                CCreateObject.ObjectTransform_Z(id进洞拱顶, 出洞夹角);
                // (L1+…+L6)/l长 equals 1, so this profile sits on the end point.
                CCreateObject.ObjectMove(id进洞拱顶, new Point(), new Point(x0 + (L1 + L2 + L3 + L4 + L5 + L6) / l长 * (x1 - x0), y0 + (L1 + L2 + L3 + L4 + L5 + L6) / l长 * (y1 - y0), z0 + (L1 + L2 + L3 + L4 + L5 + L6) / l长 * (z1 - z0)));

                // Small body section: its two upper points follow the same tilted top, lowered by
                // TH and by TH + H2 (H2_ on the left), and its lower four points sit at z = BH2 +
                // H3 and z = BH2.
                Point[] pts小断面 = new Point[]
                {
                    new Point(-W9_, 0, H + W9_ * Math.Tan(L9) - TH / Math.Cos(L9)),
                    new Point(-W10_, 0, H + W10_ * Math.Tan(L9) - (TH + H2_) / Math.Cos(L9)),
                    new Point(-W11_, 0, BH2 + H3),
                    new Point(-W12_, 0, BH2),
                    new Point(W12, 0, BH2),
                    new Point(W11, 0, BH2 + H3),
                    new Point(W10, 0, H - W10 * Math.Tan(L9) - (TH + H2) / Math.Cos(L9)),
                    new Point(W9, 0, H - W9 * Math.Tan(L9) - TH / Math.Cos(L9))
                };

                ulong id小断面 = CCreateObject.CreatePline(ref pts小断面[0], pts小断面.Length, true);
                CCreateObject.ObjectTransform_Z(id小断面, 出洞夹角);
                // The first small section sits at the unscaled L1, not at L1_ like the first top
                // profile.
                CCreateObject.ObjectMove(id小断面, new Point(), new Point(x0 + L1 / l长 * (x1 - x0), y0 + L1 / l长 * (y1 - y0), z0 + L1 / l长 * (z1 - z0)));

                Point[] pts小断面2 = new Point[]
                {
                    new Point(-W9_, 0, H + W9_ * Math.Tan(L9) - TH / Math.Cos(L9)),
                    new Point(-W10_, 0, H + W10_ * Math.Tan(L9) - (TH + H2_) / Math.Cos(L9)),
                    new Point(-W11_, 0, BH2 + H3),
                    new Point(-W12_, 0, BH2),
                    new Point(W12, 0, BH2),
                    new Point(W11, 0, BH2 + H3),
                    new Point(W10, 0, H - W10 * Math.Tan(L9) - (TH + H2) / Math.Cos(L9)),
                    new Point(W9, 0, H - W9 * Math.Tan(L9) - TH / Math.Cos(L9))
                };

                ulong id小断面2 = CCreateObject.CreatePline(ref pts小断面2[0], pts小断面2.Length, true);
                CCreateObject.ObjectTransform_Z(id小断面2, 出洞夹角);
                CCreateObject.ObjectMove(id小断面2, new Point(), new Point(x0 + (L1 + L2) / l长 * (x1 - x0), y0 + (L1 + L2) / l长 * (y1 - y0), z0 + (L1 + L2) / l长 * (z1 - z0)));

                // Large sections use W5 to W8 and BH, and sit at L1+L2+L3 and L1+…+L4. The small
                // ones sit at L1, L1+L2, L1+…+L5 and the end point, so the loft passes from small
                // to large outline and back.
                Point[] pts大断面 = new Point[]
                {
                    new Point(-W5_, 0, H + W5_ * Math.Tan(L10) - TH / Math.Cos(L10)),
                    new Point(-W6_, 0, H + W6_ * Math.Tan(L10) - (TH + H2_) / Math.Cos(L10)),
                    new Point(-W7_, 0, BH + H3),
                    new Point(-W8_, 0, BH),
                    new Point(W8, 0, BH),
                    new Point(W7, 0, BH + H3),
                    new Point(W6, 0, H - W6 * Math.Tan(L10) - (TH + H2) / Math.Cos(L10)),
                    new Point(W5, 0, H - W5 * Math.Tan(L10) - TH / Math.Cos(L10))
                };

                ulong id大断面 = CCreateObject.CreatePline(ref pts大断面[0], pts大断面.Length, true);
                CCreateObject.ObjectTransform_Z(id大断面, 出洞夹角);
                CCreateObject.ObjectMove(id大断面, new Point(), new Point(x0 + (L1 + L2 + L3) / l长 * (x1 - x0), y0 + (L1 + L2 + L3) / l长 * (y1 - y0), z0 + (L1 + L2 + L3) / l长 * (z1 - z0)));

                Point[] pts大断面2 = new Point[]
                {
                    new Point(-W5_, 0, H + W5_ * Math.Tan(L11) - TH / Math.Cos(L11)),
                    new Point(-W6_, 0, H + W6_ * Math.Tan(L11) - (TH + H2_) / Math.Cos(L11)),
                    new Point(-W7_, 0, BH + H3),
                    new Point(-W8_, 0, BH),
                    new Point(W8, 0, BH),
                    new Point(W7, 0, BH + H3),
                    new Point(W6, 0, H - W6 * Math.Tan(L11) - (TH + H2) / Math.Cos(L11)),
                    new Point(W5, 0, H - W5 * Math.Tan(L11) - TH / Math.Cos(L11))
                };

                ulong id大断面2 = CCreateObject.CreatePline(ref pts大断面2[0], pts大断面2.Length, true);
                CCreateObject.ObjectTransform_Z(id大断面2, 出洞夹角);
                CCreateObject.ObjectMove(id大断面2, new Point(), new Point(x0 + (L1 + L2 + L3 + L4) / l长 * (x1 - x0), y0 + (L1 + L2 + L3 + L4) / l长 * (y1 - y0), z0 + (L1 + L2 + L3 + L4) / l长 * (z1 - z0)));

                // Same outline as the other small sections; only the tilt variable differs, and it
                // holds the same value.
                Point[] pts小断面3 = new Point[]
                {
                    new Point(-W9_, 0, H + W9_ * Math.Tan(L12) - TH / Math.Cos(L12)),
                    new Point(-W10_, 0, H + W10_ * Math.Tan(L12) - (TH + H2_) / Math.Cos(L12)),
                    new Point(-W11_, 0, BH2 + H3),
                    new Point(-W12_, 0, BH2),
                    new Point(W12, 0, BH2),
                    new Point(W11, 0, BH2 + H3),
                    new Point(W10, 0, H - W10 * Math.Tan(L12) - (TH + H2) / Math.Cos(L12)),
                    new Point(W9, 0, H - W9 * Math.Tan(L12) - TH / Math.Cos(L12))
                };

                ulong id小断面3 = CCreateObject.CreatePline(ref pts小断面3[0], pts小断面3.Length, true);
                CCreateObject.ObjectTransform_Z(id小断面3, 出洞夹角);
                CCreateObject.ObjectMove(id小断面3, new Point(), new Point(x0 + (L1 + L2 + L3 + L4 + L5) / l长 * (x1 - x0), y0 + (L1 + L2 + L3 + L4 + L5) / l长 * (y1 - y0), z0 + (L1 + L2 + L3 + L4 + L5) / l长 * (z1 - z0)));

                Point[] pts小断面4 = new Point[]
                {
                    new Point(-W9_, 0, H + W9_ * Math.Tan(L9) - TH / Math.Cos(L9)),
                    new Point(-W10_, 0, H + W10_ * Math.Tan(L9) - (TH + H2_) / Math.Cos(L9)),
                    new Point(-W11_, 0, BH2 + H3),
                    new Point(-W12_, 0, BH2),
                    new Point(W12, 0, BH2),
                    new Point(W11, 0, BH2 + H3),
                    new Point(W10, 0, H - W10 * Math.Tan(L9) - (TH + H2) / Math.Cos(L9)),
                    new Point(W9, 0, H - W9 * Math.Tan(L9) - TH / Math.Cos(L9))
                };

                ulong id小断面4 = CCreateObject.CreatePline(ref pts小断面4[0], pts小断面4.Length, true);
                CCreateObject.ObjectTransform_Z(id小断面4, 出洞夹角);
                CCreateObject.ObjectMove(id小断面4, new Point(), new Point(x0 + (L1 + L2 + L3 + L4 + L5 + L6) / l长 * (x1 - x0), y0 + (L1 + L2 + L3 + L4 + L5 + L6) / l长 * (y1 - y0), z0 + (L1 + L2 + L3 + L4 + L5 + L6) / l长 * (z1 - z0)));



                // The order within each array is the loft order along the axis.
                ulong[] ids形状1 = new ulong[]
                {
                    id出洞拱顶,
                    id进洞拱顶
                };
                ulong[] ids形状2 = new ulong[]
                {
                    id小断面,
                    id小断面2,
                    id大断面,
                    id大断面2,
                    id小断面3,
                    id小断面4
                };
                // The two top profiles are lofted into id洞身部 and the six body sections into id洞身.
                ulong id洞身部 = CCreateObject.LoftSolid(ref ids形状1[0], ids形状1.Length);
                ulong id洞身 = CCreateObject.LoftSolid(ref ids形状2[0], ids形状2.Length);

                ulong[] ids洞身部 = new ulong[] { id洞身部, id洞身 };

                // Both solids go to BoolDiff with id洞身部 first, and its result is the only object
                // that receives XData and colour.
                ulong id洞分部 = CCreateObject.BoolDiff(ref ids洞身部[0], ids洞身部.Length);

                // The outline curves are deleted only after LoftSolid has read them by id.
                foreach (var i in ids形状1)
                {
                    CCreateObject.ObjectDelete(i);
                }
                foreach (var i in ids形状2)
                {
                    CCreateObject.ObjectDelete(i);
                }

                // Every string input, including 族名 and color, is stored as XData on the result
                // under its own key.
                foreach (var a in s)
                {
                    Tools.AddXData(id洞分部, a.Key, a.Value);
                }

                foreach (var a in d)
                {
                    // Numbers are stored through double.ToString(), which formats with the current
                    // culture.
                    Tools.AddXData(id洞分部, a.Key, a.Value.ToString());
                }

                // WebColorConverter accepts HTML colour names and #RRGGBB strings; a string it
                // cannot parse throws here, after the solid has already been created.
                var 颜色 = (Color)new WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(id洞分部, 颜色.R, 颜色.G, 颜色.B);
            });
        }
    }
}
