/*
 * Tests draw one MSZk module into the static in-memory drawing and check its name, solid geometry,
 * tags, colour and volume-difference registration, and that a missing colour or station throws.
 * The constructor empties the shared Drawing and Options before each test, since xUnit builds a
 * fresh instance per test. AssertAt maps module coordinates to drawing coordinates for the 90°
 * north angle and the (500, 200, 10) position given in Features.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;

public class DrawMethodTests
{
    static readonly double c = Math.Sqrt(2); // L1·cos(45°), and the sideways shift L1·tan(45°)

    readonly (string[] name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> draw) method =
        new DrawMethod_MSZk.DrawMethod_MSZk().DrawMethod();

    public DrawMethodTests()
    {
        Tools.Drawing.Clear();
        VolumeDiff.Options.Clear();
    }

    static Dictionary<string, double> Features() => new Dictionary<string, double>
    {
        ["H"] = 100, ["h"] = 0.3, ["H1"] = 1, ["H2"] = 2, ["L1"] = 2, ["L2"] = 3, ["W"] = 4, ["ha"] = 45, ["va"] = 45,
        ["a"] = 0, ["x"] = 500, ["y"] = 200, ["z"] = 10, ["北偏角"] = 90, ["桩号"] = 1250,
    };

    static Dictionary<string, string> Attributes() =>
        new Dictionary<string, string> { ["color"] = "#FF8000", ["name"] = "m1" };

    // p is the module's point (x, y, z), turned 90° counter-clockwise about the centre, then moved to (500, 200, 10).
    static void AssertAt(double x, double y, double z, Point p)
    {
        // Turning (x, y) by 90° counter-clockwise gives (-y, x), so the module point (1, 2, 3)
        // lands at (498, 201, 13).
        Assert.Equal(500 - y, p.X, 9);
        Assert.Equal(200 + x, p.Y, 9);
        Assert.Equal(10 + z, p.Z, 9);
    }

    [Fact]
    public void OffersTheModuleItDraws()
    {
        Assert.Equal(new[] { "MSZk" }, method.name);
    }

    [Fact]
    public void DrawsOneSolidWhereTheFeaturesPutIt()
    {
        method.draw(Attributes(), Features(), new List<ulong>());
        var solid = Assert.Single(Tools.Drawing.Values);
        Assert.Equal("solid", solid.Kind);
        // The stub's solids carry their inputs' vertices in order, so fixed indices pick out
        // particular corners.
        Assert.Equal(16, solid.Vertices.Count);
        double z1 = 101.3 - c, z2 = 101.3 - c - 3; // H + H1 + h, down the slope tan(-45°)
        AssertAt(-c, -c - 2, z1 + 2, solid.Vertices[0]);
        AssertAt(-c - 3, -c - 3 - 2, z2, solid.Vertices[5]);
        AssertAt(-c - 3 + 0.05, -c - 3 + 2 - 0.05, z2 + 2.05, solid.Vertices[15]);
    }

    [Fact]
    public void TagsTheSolidAndRegistersIt()
    {
        var s = Attributes();
        var d = Features();
        method.draw(s, d, new List<ulong>());
        var id = Assert.Single(Tools.Drawing.Keys);
        var solid = Tools.Drawing[id];
        var expected = s.Concat(d.Select(f => new KeyValuePair<string, string>(f.Key, f.Value.ToString())));
        Assert.Equal(expected.OrderBy(p => p.Key), solid.XData.OrderBy(p => p.Key));
        // The attribute #FF8000 is read as hex pairs: FF = 255, 80 = 128, 00 = 0.
        Assert.Equal(new byte[] { 255, 128, 0 }, new[] { solid.R, solid.G, solid.B });
        var option = Assert.Single(VolumeDiff.Options);
        Assert.Equal((id, 1250.0, "路基", false), (option.id, option.station, option.kind, option.flag));
        Assert.IsType<DrawMethod_MSZk.DrawMethod_MSZk>(option.method);
    }

    [Theory]
    [InlineData("color")]
    [InlineData("桩号")]
    public void ThrowsWithoutColourOrStation(string key)
    {
        var s = Attributes();
        var d = Features();
        // Each key lives in only one dictionary, and Remove on the other returns false, so one
        // call per dictionary covers both cases.
        s.Remove(key);
        d.Remove(key);
        Assert.Throws<KeyNotFoundException>(() => method.draw(s, d, new List<ulong>()));
    }
}
