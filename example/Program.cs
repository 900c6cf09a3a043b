// Stand-in for the host's part: draws one MSZk module from key=value arguments and prints the drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using MainFormWithIterface;
using Mrx.Plugin;

static class Program
{
    static void Main(string[] args)
    {
        IDrawMethod drawMethod = new DrawMethod_MSZk.DrawMethod_MSZk();
        // DrawMethod hands back the names of the modules it draws and one delegate that draws
        // them; only the delegate is called below.
        var (names, draw) = drawMethod.DrawMethod();
        Console.WriteLine("draws: " + string.Join(", ", names));

        var s = new Dictionary<string, string>();
        var d = new Dictionary<string, double>();
        foreach (var arg in args)
        {
            // Splitting at the first '=' only keeps any later '=' inside the value.
            var pair = arg.Split(new[] { '=' }, 2);
            // Invariant-culture numbers go to the features, so "h=0.3" parses the same on every
            // machine, while anything else, such as "color=#FF8000", becomes an attribute. A
            // repeated key keeps its last value.
            if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                d[pair[0]] = number;
            else
                s[pair[0]] = pair[1];
        }
        draw(s, d, new List<ulong>());

        foreach (var entry in Tools.Drawing)
        {
            var e = entry.Value;
            Console.WriteLine($"entity {entry.Key}: {e.Kind}, colour {e.R},{e.G},{e.B}");
            foreach (var p in e.Vertices)
                Console.WriteLine($"  vertex ({p.X:0.###}, {p.Y:0.###}, {p.Z:0.###})");
            foreach (var x in e.XData)
                Console.WriteLine($"  {x.Key}={x.Value}");
        }
        foreach (var o in VolumeDiff.Options)
            Console.WriteLine($"volume difference: entity {o.id}, {o.kind} at {o.station}, {o.flag}");
    }
}
