/*
 * xUnit tests that run the draw action through Draw and inspect the single object it leaves in the
 * static drawing. They check that every family has a full config row and draws, the section counts
 * and positions of the outer and void lofts, the tags and colour, and that sections stay square to
 * the axis for several headings.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DrawMethod_YZYYLJZXXL_Y_WBL.Tests
{
    public class DrawMethodTests
    {
        private readonly DrawMethod_YZYYLJZXXL_Y_WBL 绘制 = new DrawMethod_YZYYLJZXXL_Y_WBL();

        private class 左右不同的梁 : DrawMethod_YZYYLJZXXL_Y_WBL
        {
        }

        /// <summary>
        /// Draws along an axis from the origin to (x1, y1, 0) with a=90 and P=p. The drawing is
        /// static and shared between tests, so the new object is found by comparing its keys before
        /// and after, and exactly one new key must remain.
        /// </summary>
        private DrawingObject Draw(string 族名, string color, double x1, double y1, double p, DrawMethod_YZYYLJZXXL_Y_WBL 方法 = null)
        {
            var s = new Dictionary<string, string> { { "族名", 族名 }, { "color", color } };
            var d = new Dictionary<string, double> { { "X0", 0 }, { "Y0", 0 }, { "Z0", 0 }, { "X1", x1 }, { "Y1", y1 }, { "Z1", 0 }, { "a", 90 }, { "P", p } };
            var before = CCreateObject.Drawing.Keys.ToList();
            (方法 ?? 绘制).DrawMethod().drawMethod(s, d, new List<ulong>());
            var left = CCreateObject.Drawing.Keys.Except(before).ToList();
            Assert.Single(left);
            return CCreateObject.Drawing[left[0]];
        }

        [Fact]
        public void Register_GivesEveryFamilyWithItsRow()
        {
            var tokens = 绘制.DrawMethod().tokenNames;
            // There are 15 distinct families, and each row gives 36 numbers, so the header has 37
            // columns including 族名.
            Assert.Equal(15, tokens.Distinct().Count());
            foreach (var t in tokens)
            {
                Assert.Equal(36, 绘制.config(t).d.Count);
                Draw(t, "Red", 30, 0, 0);
            }
            // A family name missing from the table must throw rather than give an empty config.
            Assert.Throws<KeyNotFoundException>(() => 绘制.config("YZYYLJZXXL_50_Z_Y_WBL"));
        }

        [Fact]
        public void Draw_LeavesTheOuterLessTheVoidFromL1ToTheEnd()
        {
            // The axis runs along X from 0 to 30. The outer loft has two sections, at x=L1 and at
            // x=30, each peaking at z=H, and the void loft has six sections.
            var 尺寸 = 绘制.config("YZYYLJZXXL_30_Z_Y_WBL").d;
            var solid = Draw("YZYYLJZXXL_30_Z_Y_WBL", "Red", 30, 0, 0);
            var outer = solid.Operands[0].Sections;
            Assert.Equal(2, outer.Length);
            Assert.Equal(6, solid.Operands[1].Sections.Length);
            Assert.All(outer[0], p => Assert.Equal(尺寸["L1"], p.X, 9));
            Assert.All(outer[1], p => Assert.Equal(30, p.X, 9));
            Assert.All(outer, section => Assert.Equal(尺寸["H"], section.Max(p => p.Z), 9));
        }

        [Fact]
        public void Draw_GivesTheEndSmallSectionsOneShapeWhenTheRightWidthsDiffer()
        {
            // With P=2, void sections 4 and 5 must match point by point in Y and Z, so only their
            // X differs.
            var 空心 = Draw("YZYYLJZXXL_20_Z_Y_WBL", "Red", 20, 0, 2, new 左右不同的梁()).Operands[1].Sections;
            for (var i = 0; i < 空心[5].Length; i++)
            {
                Assert.Equal(空心[5][i].Y, 空心[4][i].Y, 9);
                Assert.Equal(空心[5][i].Z, 空心[4][i].Z, 9);
            }
        }

        [Theory]
        [InlineData("#1E90FF", 30, 144, 255)]
        [InlineData("Red", 255, 0, 0)]
        public void Tag_WritesEveryInputAndTheColour(string color, byte r, byte g, byte b)
        {
            var solid = Draw("YZYYLJZXXL_20_D_Y_WBL", color, 20, 0, 1.5);
            // Every input comes back as a string tag. Numbers use double.ToString in the current
            // culture, so 20.0 gives "20", and P is built the same way to match. "#1E90FF" splits
            // into 0x1E=30, 0x90=144 and 0xFF=255.
            var xdata = new Dictionary<string, string> { { "族名", "YZYYLJZXXL_20_D_Y_WBL" }, { "color", color }, { "X0", "0" }, { "Y0", "0" }, { "Z0", "0" }, { "X1", "20" }, { "Y1", "0" }, { "Z1", "0" }, { "a", "90" }, { "P", 1.5.ToString() } };
            Assert.Equal(xdata, solid.XData);
            Assert.Equal(new[] { r, g, b }, solid.Color);
        }

        [Theory]
        [InlineData(-30, 0)]
        [InlineData(0, -30)]
        [InlineData(20, 20)]
        [InlineData(-20, 20)]
        public void Draw_SetsEverySectionSquareOnTheAxisForAnyHeading(double x1, double y1)
        {
            var solid = Draw("YZYYLJZXXL_25_Z_Y_WBL", "Red", x1, y1, 2);
            foreach (var section in solid.Operands.SelectMany(o => o.Sections))
            {
                // The mid-point of the first and last points of a section must lie on the line
                // through the origin along (x1, y1). For (20, 20) with mid-point (5, 5),
                // 5*20-5*20=0.
                var mx = (section[0].X + section[section.Length - 1].X) / 2;
                var my = (section[0].Y + section[section.Length - 1].Y) / 2;
                Assert.Equal(0, mx * y1 - my * x1, 9);
                // A zero dot product of each point's offset with (x1, y1) puts the whole section
                // in the plane square to the axis.
                Assert.All(section, p => Assert.Equal(0, (p.X - mx) * x1 + (p.Y - my) * y1, 9));
            }
        }
    }
}
