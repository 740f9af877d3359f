/*
 * Checks the draw method BBT_Y_TS_D_0 against the stub API by calling it through the id it
 * registers, with fixed numbers, and then reading CCreateObject.Objects. The first test empties
 * that shared store, draws, and expects exactly one object. That object's outlines, turn, move, 17
 * XData entries and colour must match values worked out from the numbers. The second test expects
 * a missing colour to raise KeyNotFoundException and an unknown colour name to raise some
 * exception.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DrawMethod_BBT_Y_TS_D_0.Tests
{
    public class DrawMethodTests
    {
        /// <summary>
        /// These 15 numbers plus the two strings of the first test make up the 17 XData entries it
        /// counts.
        /// </summary>
        private static readonly Dictionary<string, double> Numbers = new Dictionary<string, double>
        {
            { "TSL1", 10 }, { "TSL2", 20 }, { "TSL3", 5 }, { "TSW1", 30 }, { "TSW2", 40 }, { "TSW3", 8 }, { "TMH", 3 }, { "TSH", 12 },
            { "P", 45 }, { "W", 70 }, { "a", 30 }, { "x", 100 }, { "y", 200 }, { "z", 7 }, { "北偏角", 30 }
        };

        // Joins the plug-in as the host does: by the id that DrawMethod() registers it under.
        private static void Draw(Dictionary<string, string> s)
        {
            IDrawMethod drawMethod = new DrawMethod_BBT_Y_TS_D_0();
            var (ids, createMethod) = drawMethod.DrawMethod();
            ids.ToDictionary(id => id, id => createMethod)["BBT_Y_TS_D_0"](s, Numbers, new List<ulong>());
        }

        // The four corners of an outline at x whose Y runs from yEnd - length to yEnd and Z from top to -15.
        private static Point[] Outline(double x, double yEnd, double length, double top)
        {
            // The corners go in this order: (yEnd - length, top), (yEnd, top), (yEnd, -15), (yEnd
            // - length, -15).
            return new[] { new Point(x, yEnd - length, top), new Point(x, yEnd, top), new Point(x, yEnd, -15), new Point(x, yEnd - length, -15) };
        }

        private static string Text(Point[] points)
        {
            // F6 rounds to six decimals, so the comparison of text tolerates tiny floating errors
            // in the √3 products.
            return string.Join(" ", points.Select(p => $"{p.X:F6},{p.Y:F6},{p.Z:F6}"));
        }

        [Fact]
        public void DrawsTheTurnedAndMovedSolidWithItsValuesAndColour()
        {
            // The store is static and shared by every call, so leftovers from an earlier draw
            // would break Assert.Single.
            CCreateObject.Objects.Clear();
            Draw(new Dictionary<string, string> { { "color", "Orange" }, { "name", "BBT" } });

            // a = 30 degrees: 1 / sin a = 2 and the Y offsets take tan 60 degrees = √3; P = 45 degrees: tan P = 1.
            double r3 = Math.Sqrt(3);
            var solid = Assert.Single(CCreateObject.Objects).Value;
            // For example, the first outline sits at X 70 with Y from 20 - 70√3 - 50 ≈ -151.24 to
            // 20 - 70√3 ≈ -101.24, and Z from -3 down to -15.
            var outlines = new[] { Outline(70, 20 - 70 * r3, 50, -3), Outline(62, 20 - 62 * r3, 50, 13), Outline(62, 20 - 62 * r3, 40, 13), Outline(30, 20 - 30 * r3, 40, 77) };
            Assert.Equal(outlines.Select(Text), solid.Outlines.Select(Text));
            Assert.Equal(30, solid.TurnZ);
            // The expected move equals x, y and z from Numbers.
            Assert.Equal((100.0, 200.0, 7.0), (solid.Move.X, solid.Move.Y, solid.Move.Z));
            Assert.Equal(17, solid.XData.Count);
            Assert.Equal("BBT", solid.XData["name"]);
            Assert.Equal("Orange", solid.XData["color"]);
            // Numbers come back as text, so 12 is stored as "12".
            Assert.Equal("12", solid.XData["TSH"]);
            Assert.Equal("30", solid.XData["北偏角"]);
            // (255, 165, 0) is the RGB of the standard named colour Orange.
            Assert.Equal(((byte)255, (byte)165, (byte)0), solid.Color);
        }

        [Fact]
        public void ColourMustBeGivenAsAKnownName()
        {
            // With no "color" entry, exactly KeyNotFoundException is required.
            Assert.Throws<KeyNotFoundException>(() => Draw(new Dictionary<string, string>()));
            // ThrowsAny accepts any exception type, including derived ones, for a name that is not
            // known.
            Assert.ThrowsAny<Exception>(() => Draw(new Dictionary<string, string> { { "color", "NoSuchColour" } }));
        }
    }
}
