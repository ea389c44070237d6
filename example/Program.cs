// The start: does the host's part, as NinjaTrader does when the indicator is added to a chart.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The indicator goes through the host's states in order, SetDefaults then Configure,
            // before any bar is added.
            ABC123siMarketAnalysis indicator = new ABC123siMarketAnalysis();
            // If the licence check run in SetDefaults refuses, its message is printed and the
            // program exits with 1 before any file is read.
            try
            {
                indicator.SetState(State.SetDefaults);
            }
            catch (LicenseException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
            indicator.SetState(State.Configure);

            // Columns: time, open, high, low, close.
            foreach (string row in File.ReadLines(args[0]).Skip(1))
            {
                string[] cells = row.Split(',');
                // The first row is taken as a header and skipped. Only time, high and low reach
                // AddBar; the open and close cells are not used.
                indicator.AddBar(DateTime.Parse(cells[0], CultureInfo.InvariantCulture), double.Parse(cells[2], CultureInfo.InvariantCulture), double.Parse(cells[3], CultureInfo.InvariantCulture));
            }

            // DrawObjects keeps one object per tag, so each object printed is the last one drawn
            // under that tag.
            foreach (DrawingTool tool in indicator.DrawObjects.Values)
            {
                Rectangle rectangle = tool as Rectangle;
                Line line = tool as Line;
                // A Rectangle ends with its area opacity. Anything else is printed as a Line, with
                // its dash style and width.
                Console.WriteLine("{0} {1} {2:yyyy-MM-dd HH:mm} {3} {4:yyyy-MM-dd HH:mm} {5} {6} {7}", tool.GetType().Name, tool.Tag, tool.StartTime, tool.StartY, tool.EndTime, tool.EndY, tool.Brush.Color.Name,
                    rectangle != null ? "opacity " + rectangle.AreaOpacity : line.DashStyle + " width " + line.Width);
            }
            return 0;
        }
    }
}
