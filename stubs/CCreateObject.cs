// Stand-in for the CAD system's plug-in API: it draws nothing, but keeps every object that is
// not deleted, by id, so that a caller can read what the drawing holds.
using System.Collections.Generic;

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

    public class DrawnObject
    {
        public List<Point[]> Outlines = new List<Point[]>();
        public double TurnZ;
        public Point Move;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (byte R, byte G, byte B) Color;
    }

    public static class CCreateObject
    {
        public static readonly Dictionary<ulong, DrawnObject> Objects = new Dictionary<ulong, DrawnObject>();
        private static ulong lastId;

        private static ulong Add(DrawnObject drawnObject)
        {
            Objects[++lastId] = drawnObject;
            return lastId;
        }

        // Reads count items from the one passed by ref onward, as a native call would.
        private static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* pointer = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    items[i] = pointer[i];
                }
            }
            return items;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            var pline = new DrawnObject();
            pline.Outlines.Add(Read(ref first, count));
            return Add(pline);
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            var solid = new DrawnObject();
            foreach (ulong id in Read(ref first, count))
            {
                solid.Outlines.AddRange(Objects[id].Outlines);
            }
            return Add(solid);
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            ulong union = LoftSolid(ref first, count);
            foreach (ulong id in Read(ref first, count))
            {
                Objects.Remove(id);
            }
            return union;
        }

        public static void ObjectDelete(ulong id)
        {
            Objects.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            Objects[id].TurnZ = angle;
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Objects[id].Move = new Point(to.X - from.X, to.Y - from.Y, to.Z - from.Z);
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string name, string value)
        {
            CCreateObject.Objects[id].XData[name] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            CCreateObject.Objects[id].Color = (r, g, b);
        }
    }
}
