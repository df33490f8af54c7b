// Stand-in for the host program (MainFormWithIterface): loads the draw method, runs its action on key=value arguments and prints the drawing.
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DrawHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The draw method returns the accepted family names and the action that draws one.
            var (tokenNames, drawMethod) = new DrawMethod_YZYYLJZXXL_Y_WBL.DrawMethod_YZYYLJZXXL_Y_WBL().DrawMethod();
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var arg in args)
            {
                // Each argument must have the form key=value; the limit of 2 keeps any further '='
                // inside the value.
                var kv = arg.Split(new[] { '=' }, 2);
                // Invariant-culture numbers go to d and everything else to s, so X1=30 gives
                // d["X1"]=30 while color=Red stays in s; a repeated key keeps its last value.
                if (double.TryParse(kv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x))
                {
                    d[kv[0]] = x;
                }
                else
                {
                    s[kv[0]] = kv[1];
                }
            }
            // 族名 must be given and must be one of the registered names; otherwise the names go to
            // the error stream and the exit code is 1.
            if (!s.TryGetValue("族名", out var 族名) || !tokenNames.Contains(族名))
            {
                Console.Error.WriteLine("族名 must be one of:");
                Console.Error.WriteLine(string.Join(Environment.NewLine, tokenNames));
                return 1;
            }
            drawMethod(s, d, new List<ulong>());
            foreach (var o in CCreateObject.Drawing)
            {
                Console.WriteLine($"{o.Key}: {o.Value.Kind}, color {string.Join(",", o.Value.Color)}");
                foreach (var x in o.Value.XData)
                {
                    Console.WriteLine($"  {x.Key}={x.Value}");
                }
                foreach (var loft in o.Value.Operands)
                {
                    Console.WriteLine($"  {loft.Kind}:");
                    foreach (var section in loft.Sections)
                    {
                        // The invariant culture keeps '.' as the decimal point in every locale.
                        Console.WriteLine("    " + string.Join(" ", section.Select(p => string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", p.X, p.Y, p.Z))));
                    }
                }
            }
            return 0;
        }
    }
}
