// Stand-in for the NinjaTrader 8 host's indicator base class: the settings and bar series that the
// indicator reads, the licence server that always refuses, and the host's two calls, SetState and
// AddBar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript
{
    public enum State
    {
        SetDefaults,
        Configure
    }

    public enum Calculate
    {
        OnBarClose
    }

    /// <summary>
    /// Values of the closed bars: [0] is the newest, [1] the one before.
    /// </summary>
    public class Series<T>
    {
        private readonly List<T> values = new List<T>();

        public T this[int barsAgo] { get { return values[values.Count - 1 - barsAgo]; } }

        internal int Count { get { return values.Count; } }

        internal void Add(T value)
        {
            values.Add(value);
        }
    }
}

namespace NinjaTrader.NinjaScript.Indicators
{
    public class Indicator
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Calculate Calculate { get; set; }
        public bool IsOverlay { get; set; }
        public bool DisplayInDataBox { get; set; }
        public bool DrawOnPricePanel { get; set; }
        public bool DrawHorizontalGridLines { get; set; }
        public bool DrawVerticalGridLines { get; set; }
        public bool PaintPriceMarkers { get; set; }
        public ScaleJustification ScaleJustification { get; set; }
        public bool IsSuspendedWhileInactive { get; set; }

        [XmlIgnore]
        public State State { get; private set; }

        public Series<DateTime> Time { get; } = new Series<DateTime>();
        public Series<double> High { get; } = new Series<double>();
        public Series<double> Low { get; } = new Series<double>();
        public int CurrentBar { get { return Time.Count - 1; } }

        /// <summary>
        /// The chart's drawn objects by tag.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, DrawingTool> DrawObjects { get; } = new Dictionary<string, DrawingTool>();

        /// <summary>
        /// The host steps the indicator to a new State.
        /// </summary>
        public void SetState(State state)
        {
            State = state;
            OnStateChange();
        }

        /// <summary>
        /// The host hands the indicator a closed bar.
        /// </summary>
        public void AddBar(DateTime time, double high, double low)
        {
            Time.Add(time);
            High.Add(high);
            Low.Add(low);
            OnBarUpdate();
        }

        protected virtual void OnStateChange()
        {
        }

        protected virtual void OnBarUpdate()
        {
        }

        /// <summary>
        /// The vendor's licence server is not reachable here: it always refuses.
        /// </summary>
        protected void VendorLicense(string vendor, string product, string url, string email, object customLicensing)
        {
            throw new LicenseException(GetType(), this, string.Format("Licence refused: {0} by {1} is not licensed on this machine ({2}, {3}).", product, vendor, url, email));
        }
    }
}
