// Stand-in for the NinjaTrader 8 host's attributes, enums, resources and brush serializer that the
// indicator names.
using System;
using System.Windows.Media;

namespace NinjaTrader.Cbi
{
}

namespace NinjaTrader.Custom
{
    public class Resource
    {
    }
}

namespace NinjaTrader.Gui.Chart
{
    /// <summary>
    /// Only Right is defined here, while NinjaTrader's ScaleJustification also has Left and
    /// Overlay.
    /// </summary>
    public enum ScaleJustification
    {
        Right
    }
}

namespace NinjaTrader.Gui
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CategoryOrderAttribute : Attribute
    {
        public CategoryOrderAttribute(string category, int order)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyEditorAttribute : Attribute
    {
        public PropertyEditorAttribute(string editorKey)
        {
        }
    }

    public enum DashStyleHelper
    {
        Dash,
        DashDot,
        DashDotDot,
        Dot,
        Solid
    }

    /// <summary>
    /// Brushes as text for the saved settings.
    /// </summary>
    public static class Serialize
    {
        public static string BrushToString(Brush brush)
        {
            return new System.Drawing.ColorConverter().ConvertToInvariantString(brush.Color);
        }

        public static Brush StringToBrush(string text)
        {
            return new Brush((System.Drawing.Color)new System.Drawing.ColorConverter().ConvertFromInvariantString(text));
        }
    }
}
