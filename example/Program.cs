// Does the host program's part: loads the draw method BBT_Y_TS_D_0, calls it with the part's
// values given as name=value and prints what the drawing holds.
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrawMethod_BBT_Y_TS_D_0.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var arg in args)
            {
                // Each argument must hold '='. A split count of 2 cuts only at the first '=', so
                // "name=a=b" gives the name "name" and the value "a=b".
                var pair = arg.Split(new[] { '=' }, 2);
                // A value that parses as a double goes to d, and any other value goes to s. For
                // example, "TSH=12" lands in d as 12 and "color=Orange" in s. If a name comes
                // twice, the later value wins.
                if (double.TryParse(pair[1], out double number))
                {
                    d[pair[0]] = number;
                }
                else
                {
                    s[pair[0]] = pair[1];
                }
            }

            IDrawMethod drawMethod = new DrawMethod_BBT_Y_TS_D_0();
            var (ids, createMethod) = drawMethod.DrawMethod();
            // ToDictionary throws if DrawMethod lists an id twice, and the indexer throws
            // KeyNotFoundException if "BBT_Y_TS_D_0" is not among the ids.
            ids.ToDictionary(id => id, id => createMethod)["BBT_Y_TS_D_0"](s, d, new List<ulong>());

            // Objects is static, so it holds whatever the draw call left undeleted.
            foreach (var item in CCreateObject.Objects)
            {
                var drawn = item.Value;
                Console.WriteLine("object " + item.Key);
                foreach (var outline in drawn.Outlines)
                {
                    Console.WriteLine("  outline " + string.Join(" ", outline.Select(p => $"({p.X:0.###}, {p.Y:0.###}, {p.Z:0.###})")));
                }
                Console.WriteLine($"  turn about Z {drawn.TurnZ}, move ({drawn.Move.X}, {drawn.Move.Y}, {drawn.Move.Z})");
                Console.WriteLine("  XData " + string.Join(", ", drawn.XData.Select(x => x.Key + "=" + x.Value)));
                Console.WriteLine($"  colour {drawn.Color}");
            }
        }
    }
}
