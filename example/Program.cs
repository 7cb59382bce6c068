/*
 * Splits each command-line argument of the form key=value into a number map or a string map, runs
 * the plug-in's draw action once with both maps and an empty id list, then prints every object
 * left in the drawing store.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Example
{
    // Does the host program's part: loads the plug-in's draw method and calls it with key=value parameters.
    class Program
    {
        static void Main(string[] args)
        {
            IDrawMethod method = new DrawMethod_Y_DB_N.DrawMethod_Y_DB_N();
            var (names, draw) = method.DrawMethod();
            Console.WriteLine("Draw types: " + string.Join(", ", names));
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var arg in args)
            {
                // Splitting into at most two parts keeps any later '=' in the value, so "t=a=b"
                // gives key "t" and value "a=b"; every argument needs at least one '='.
                var pair = arg.Split(new[] { '=' }, 2);
                // The invariant culture makes "2.5" parse the same on any machine; a value that
                // fails, such as "#00FF80", goes to the string map, and a repeated key keeps its
                // last value.
                if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                    d[pair[0]] = number;
                else
                    s[pair[0]] = pair[1];
            }
            draw(s, d, new List<ulong>());
            foreach (var o in CCreateObject.Objects)
            {
                Console.WriteLine($"#{o.Key} {o.Value.Kind}, colour ({o.Value.R}, {o.Value.G}, {o.Value.B})");
                foreach (var p in o.Value.Points)
                    Console.WriteLine(FormattableString.Invariant($"  point ({p.X:0.###}, {p.Y:0.###}, {p.Z:0.###})"));
                foreach (var x in o.Value.XData)
                    Console.WriteLine($"  {x.Key} = {x.Value}");
            }
        }
    }
}
