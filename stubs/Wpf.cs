// Stand-in for the little of WPF that the indicator uses (WPF is absent under Mono): a Brush that
// carries a System.Drawing colour, the Brushes that are the boxes' defaults, and the namespaces
// that the indicator's usings name.
using System.Drawing;

namespace System.Windows.Controls
{
}

namespace System.Windows.Media.Animation
{
}

namespace System.Windows.Shapes
{
}

namespace System.Windows.Media
{
    public class Brush
    {
        public Brush(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public static class Brushes
    {
        public static readonly Brush Khaki = new Brush(Color.Khaki);
        public static readonly Brush Orange = new Brush(Color.Orange);
        public static readonly Brush White = new Brush(Color.White);
        public static readonly Brush HotPink = new Brush(Color.HotPink);
        public static readonly Brush Purple = new Brush(Color.Purple);
        public static readonly Brush Goldenrod = new Brush(Color.Goldenrod);
    }
}
