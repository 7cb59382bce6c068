// Stand-in for the CAD's plug-in API (Mrx.Plugin): it keeps the drawing in memory, so that a caller can read back what was drawn.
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

    public class CadObject
    {
        public string Kind;
        public List<Point> Points;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public byte R, G, B;
    }

    public static class CCreateObject
    {
        public static readonly SortedDictionary<ulong, CadObject> Objects = new SortedDictionary<ulong, CadObject>();
        static ulong lastId;

        static ulong Add(string kind, IEnumerable<Point> points)
        {
            Objects[++lastId] = new CadObject { Kind = kind, Points = points.ToList() };
            return lastId;
        }

        static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
                for (int i = 0; i < count; i++) items[i] = p[i];
            return items;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed) => Add("pline", Read(ref first, count));

        public static ulong LoftSolid(ref ulong firstId, int count) =>
            Add("solid", Read(ref firstId, count).SelectMany(id => Objects[id].Points));

        public static ulong BoolUnion(ref ulong firstId, int count)
        {
            var ids = Read(ref firstId, count);
            ulong unionId = Add("solid", ids.SelectMany(id => Objects[id].Points));
            foreach (var id in ids) ObjectDelete(id);
            return unionId;
        }

        public static void ObjectDelete(ulong id) => Objects.Remove(id);

        public static void ObjectTransform_Z(ulong id, double angle) =>
            Objects[id].Points = Objects[id].Points.Select(p => new Point(
                p.X * Math.Cos(angle) - p.Y * Math.Sin(angle), p.X * Math.Sin(angle) + p.Y * Math.Cos(angle), p.Z)).ToList();

        public static void ObjectMove(ulong id, Point from, Point to) =>
            Objects[id].Points = Objects[id].Points.Select(p => new Point(
                p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z)).ToList();
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value) => CCreateObject.Objects[id].XData[key] = value;

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            var o = CCreateObject.Objects[id];
            o.R = r; o.G = g; o.B = b;
        }
    }
}
