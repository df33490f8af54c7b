/*
 * Reads a family's numbers from a CSV file of the same name beside the draw method's assembly. The
 * header row names the columns and the first column holds 族名. Each other cell of the matching row
 * becomes d[heading].
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MainFormWithIterface
{
    public class DrawMethodConfig
    {
        public Dictionary<string, double> d;
    }

    public static class DrawMethodConfigExtensions
    {
        public static DrawMethodConfig config(this IDrawMethod method, string 族名)
        {
            var 表 = Path.ChangeExtension(new Uri(method.GetType().Assembly.CodeBase).LocalPath, "csv");
            var 行 = File.ReadAllLines(表).Select(l => l.Split(',')).ToArray();
            // Skip(1) keeps the header row from matching. The first matching row wins, and no
            // match throws KeyNotFoundException.
            var 值 = 行.Skip(1).FirstOrDefault(v => v[0] == 族名);
            if (值 == null)
            {
                throw new KeyNotFoundException(族名 + " 不在 " + 表);
            }
            var d = new Dictionary<string, double>();
            for (var i = 1; i < 行[0].Length; i++)
            {
                d[行[0][i]] = double.Parse(值[i], CultureInfo.InvariantCulture);
            }
            return new DrawMethodConfig { d = d };
        }
    }
}
