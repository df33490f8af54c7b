// Stand-in for the CAD system's plug-in API (Mrx.Plugin): an in-memory drawing of polylines, lofts and boolean differences, with no solid modelling.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X;
        public double Y;
        public double Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class DrawingObject
    {
        public string Kind;
        public Point[] Points;
        public Point[][] Sections;
        public DrawingObject[] Operands;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public byte[] Color;
    }

    public static class CCreateObject
    {
        private static readonly Dictionary<ulong, DrawingObject> objects = new Dictionary<ulong, DrawingObject>();
        private static ulong lastId;

        public static IReadOnlyDictionary<ulong, DrawingObject> Drawing => objects;

        private static ulong Add(DrawingObject o)
        {
            objects[++lastId] = o;
            return lastId;
        }

        private static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
            {
                for (var i = 0; i < count; i++)
                {
                    items[i] = p[i];
                }
            }
            return items;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(new DrawingObject { Kind = "Pline", Points = Read(ref first, count) });
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            var pts = objects[id].Points;
            for (var i = 0; i < pts.Length; i++)
            {
                pts[i] = new Point(pts[i].X * Math.Cos(angle) + pts[i].Y * Math.Sin(angle), -pts[i].X * Math.Sin(angle) + pts[i].Y * Math.Cos(angle), pts[i].Z);
            }
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            var pts = objects[id].Points;
            for (var i = 0; i < pts.Length; i++)
            {
                pts[i] = new Point(pts[i].X + to.X - from.X, pts[i].Y + to.Y - from.Y, pts[i].Z + to.Z - from.Z);
            }
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add(new DrawingObject { Kind = "Loft", Sections = Read(ref first, count).Select(id => objects[id].Points.ToArray()).ToArray() });
        }

        public static ulong BoolDiff(ref ulong first, int count)
        {
            var ids = Read(ref first, count);
            var operands = ids.Select(id => objects[id]).ToArray();
            foreach (var id in ids)
            {
                objects.Remove(id);
            }
            return Add(new DrawingObject { Kind = "BoolDiff", Operands = operands });
        }

        public static void ObjectDelete(ulong id)
        {
            objects.Remove(id);
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Drawing[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            CCreateObject.Drawing[id].Color = new[] { r, g, b };
        }
    }
}
