// Stand-in for the host program's types (MainFormWithIterface), not the host itself:
// the interface that draw methods implement and the register of the host's volume difference.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod();
    }

    public static class VolumeDiff
    {
        public static readonly List<(IDrawMethod method, ulong id, double station, string kind, bool flag)> Options =
            new List<(IDrawMethod, ulong, double, string, bool)>();

        public static void SetDiffOption(IDrawMethod method, ulong id, double station, string kind, bool flag)
        {
            Options.Add((method, id, station, kind, flag));
        }
    }
}
