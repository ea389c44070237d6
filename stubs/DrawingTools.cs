// Stand-in for the NinjaTrader 8 host's drawing tools: Draw puts a rectangle or line on the owner's
// chart under its tag, replacing what stood there under that tag. Nothing is rendered.
using System;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript.DrawingTools
{
    public class DrawingTool
    {
        public string Tag { get; set; }
        public DateTime StartTime { get; set; }
        public double StartY { get; set; }
        public DateTime EndTime { get; set; }
        public double EndY { get; set; }
        public Brush Brush { get; set; }
    }

    public class Rectangle : DrawingTool
    {
        public Brush AreaBrush { get; set; }
        public int AreaOpacity { get; set; }
    }

    public class Line : DrawingTool
    {
        public DashStyleHelper DashStyle { get; set; }
        public int Width { get; set; }
    }

    public static class Draw
    {
        /// <summary>
        /// Unlike NinjaTrader, whose Draw methods return the drawn object, these return nothing,
        /// and isAutoScale is ignored.
        /// </summary>
        public static void Rectangle(Indicator owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush, Brush areaBrush, int areaOpacity)
        {
            owner.DrawObjects[tag] = new Rectangle { Tag = tag, StartTime = startTime, StartY = startY, EndTime = endTime, EndY = endY, Brush = brush, AreaBrush = areaBrush, AreaOpacity = areaOpacity };
        }

        public static void Line(Indicator owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush, DashStyleHelper dashStyle, int width)
        {
            owner.DrawObjects[tag] = new Line { Tag = tag, StartTime = startTime, StartY = startY, EndTime = endTime, EndY = endY, Brush = brush, DashStyle = dashStyle, Width = width };
        }
    }
}
