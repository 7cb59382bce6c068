/*
 * One xUnit fact runs the Y_DB_N draw with fixed dimensions, a quarter-turn angle and an insertion
 * point at (100, 200, 0). It then checks that the shared in-memory store holds a single solid,
 * that a known corner ended up where turning first and moving second would put it, that every
 * input key became extended data, and that the hex colour was applied.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class DrawMethod_Y_DB_NTests
    {
        [Fact]
        public void DrawsOneColouredSolidTurnedAndMovedIntoPlace()
        {
            IDrawMethod method = new DrawMethod_Y_DB_N.DrawMethod_Y_DB_N();
            var (names, draw) = method.DrawMethod();
            Assert.Equal(new[] { "Y_DB_N" }, names);
            var s = new Dictionary<string, string> { ["color"] = "#00FF80" };
            var d = new Dictionary<string, double>
            {
                ["DBH1"] = 2, ["DBH2"] = 3, ["DBH3"] = 1, ["DBL1"] = 4, ["DBL2"] = 3, ["DBL3"] = 6,
                ["DBW1"] = 1, ["DBW2"] = 5, ["DBW3"] = 4, ["P"] = 0, ["a"] = 90, ["b"] = 10, ["W"] = 2,
                ["x"] = 100, ["y"] = 200, ["z"] = 0, ["北偏角"] = Math.PI / 2,
            };

            draw(s, d, new List<ulong>());

            // Assert.Single needs the static store to be empty before the draw, because objects
            // from any earlier draw in the same process would stay in it.
            var solid = Assert.Single(CCreateObject.Objects).Value;
            Assert.Equal("solid", solid.Kind);
            // First profile's top corner (DBW1 + DBW2, DBL1 + DBL2, DBH1 + DBH2) = (6, 7, 5), turned by 90° to (-7, 6, 5), moved by (100, 200, 0).
            Assert.Contains(solid.Points, p => Math.Abs(p.X - 93) < 1e-9 && Math.Abs(p.Y - 206) < 1e-9 && Math.Abs(p.Z - 5) < 1e-9);
            // Sorting both key lists makes the check ignore order, and the expected keys cover the
            // string parameters as well as the numeric ones.
            Assert.Equal(s.Keys.Concat(d.Keys).OrderBy(k => k), solid.XData.Keys.OrderBy(k => k));
            // "#00FF80" splits into the bytes 00, FF and 80, which are 0, 255 and 128.
            Assert.Equal((0, 255, 128), (solid.R, solid.G, solid.B));
        }
    }
}
