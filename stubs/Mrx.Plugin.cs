// Stand-in for the CAD system's plug-in API (Mrx.Plugin), not the CAD system: an in-memory drawing
// of entities with their kind, vertices, extended data and colour. No solid modelling: a loft's or
// a union's vertices are its inputs' vertices.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }
    }

    public class Entity
    {
        public string Kind;
        public List<Point> Vertices;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public byte R, G, B;
    }

    public static class Tools
    {
        public static readonly Dictionary<ulong, Entity> Drawing = new Dictionary<ulong, Entity>();
        static ulong lastId;

        internal static ulong Add(string kind, IEnumerable<Point> vertices)
        {
            Drawing[++lastId] = new Entity { Kind = kind, Vertices = vertices.ToList() };
            return lastId;
        }

        // Reads count elements from the one passed on, as a native API reads an array.
        internal static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
                for (int i = 0; i < count; i++) items[i] = p[i];
            return items;
        }

        public static void AddXData(ulong id, string key, string value)
        {
            Drawing[id].XData[key] = value;
        }
    }

    public static class CCreateObject
    {
        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Tools.Add(closed ? "closed pline" : "pline", Tools.Read(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Tools.Add("solid", Tools.Read(ref first, count).SelectMany(id => Tools.Drawing[id].Vertices));
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            var ids = Tools.Read(ref first, count);
            var id = Tools.Add("solid", ids.SelectMany(i => Tools.Drawing[i].Vertices));
            foreach (var i in ids) Tools.Drawing.Remove(i);
            return id;
        }

        // Turns the entity counter-clockwise about the z axis through the origin, angle in degrees.
        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double a = angle * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            var entity = Tools.Drawing[id];
            entity.Vertices = entity.Vertices.Select(p => new Point(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z)).ToList();
        }
    }

    public static class CCommonCAD
    {
        public static void ObjectDelete(ulong id)
        {
            Tools.Drawing.Remove(id);
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            var entity = Tools.Drawing[id];
            entity.Vertices = entity.Vertices.Select(p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z)).ToList();
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            var entity = Tools.Drawing[id];
            entity.R = r; entity.G = g; entity.B = b;
        }
    }
}
