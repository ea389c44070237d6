/*
 * Drives the indicator through the stub host and checks what it draws against values worked out
 * again from the same bars. Start gives a fresh indicator its market-open time and moves it to
 * Configure; FeedDay then adds one day of generated bars and records each one in the bars list.
 * AssertWindows reads that list back to rebuild each window's box and lines, then compares them
 * with DrawObjects by tag. Because bars grows across FeedDay calls, a bar's index in it matches
 * the indicator's bar index, which the box tags carry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;
using Xunit;

namespace Tests
{
    public class IndicatorTests
    {
        private static readonly DateTime Day1 = new DateTime(2026, 3, 2);

        // The windows A..F with the 9:30 start time, each end excluded.
        private static readonly TimeSpan[] Starts = { new TimeSpan(2, 0, 0), new TimeSpan(4, 30, 0), new TimeSpan(7, 0, 0), new TimeSpan(9, 30, 0), new TimeSpan(12, 0, 0), new TimeSpan(14, 30, 0) };
        /// <summary>
        /// Each window n covers bar times from Starts[n] up to, but not including, Ends[n]. The
        /// theory test shifts all of them by one offset from 9:30.
        /// </summary>
        private static readonly TimeSpan[] Ends = { new TimeSpan(4, 30, 0), new TimeSpan(7, 0, 0), new TimeSpan(9, 29, 0), new TimeSpan(12, 0, 0), new TimeSpan(14, 30, 0), new TimeSpan(16, 0, 0) };

        /// <summary>
        /// Every bar given to the indicator in this test, in order, so FindIndex on it gives the
        /// bar number used in a box's tag.
        /// </summary>
        private readonly List<(DateTime Time, double High, double Low)> bars = new List<(DateTime Time, double High, double Low)>();

        // Behind the licence: what a user sets, then Configure.
        private static ABC123siMarketAnalysis Start(int hour, int minute)
        {
            // SetDefaults is skipped because the licence check throws there (first test). Only the
            // hour and minute are varied by the tests.
            ABC123siMarketAnalysis indicator = new ABC123siMarketAnalysis { dMarketOpen = new DateTime(2017, 1, 1, hour, minute, 0) };
            indicator.SetState(State.Configure);
            return indicator;
        }

        // 30-minute bars closing 01:30 to 17:30. Odd bars reach further out, so a window's end bar
        // (16:00 for F) would widen it if it were taken in.
        private void FeedDay(ABC123siMarketAnalysis indicator, DateTime day)
        {
            // Closing times 01:30 to 17:30 every 30 minutes give 33 bars a day.
            for (DateTime time = day.AddHours(1.5); time <= day.AddHours(17.5); time = time.AddMinutes(30))
            {
                int i = bars.Count;
                // For i = 5 this gives high 110 and low 90; for i = 4, high 104 and low 96. Since
                // both extremes grow with i, a window's range is set mostly by its last odd bar.
                bars.Add((time, 100 + i + 5 * (i % 2), 100 - i - 5 * (i % 2)));
                indicator.AddBar(time, bars[i].High, bars[i].Low);
            }
        }

        private void AssertWindows(ABC123siMarketAnalysis indicator, DateTime day, bool lines)
        {
            Brush[] colours = { indicator.Box1Color, indicator.Box2Color, indicator.Box3Color, indicator.Box4Color, indicator.Box5Color, indicator.Box6Color };
            // Only five styles and widths, because window F has no lines.
            DashStyleHelper[] styles = { indicator.Box1LineStyle, indicator.Box2LineStyle, indicator.Box3LineStyle, indicator.Box4LineStyle, indicator.Box5LineStyle };
            int[] widths = { indicator.Box1LineWidth, indicator.Box2LineWidth, indicator.Box3LineWidth, indicator.Box4LineWidth, indicator.Box5LineWidth };
            // The HIGH and LOW lines run to the last bar before F ends, 15:30 here, not to the end
            // of the day.
            DateTime lastOfF = bars.Last(b => b.Time < day + Ends[5]).Time;
            for (int n = 0; n < 6; n++)
            {
                DateTime start = day + Starts[n];
                var window = bars.Where(b => b.Time >= start && b.Time < day + Ends[n]).ToList();
                // The tag is the window's letter plus the index of the bar at its start, so a
                // start time with no bar exactly on it gives index -1 and the lookup fails. Day
                // 1's A box is "A1" and spans bars 1 to 5, 90 to 110.
                Rectangle box = (Rectangle)indicator.DrawObjects["ABCDEF"[n] + bars.FindIndex(b => b.Time == start).ToString()];
                Assert.Equal(new object[] { start, window.Last().Time, window.Min(b => b.Low), window.Max(b => b.High), colours[n] }, new object[] { box.StartTime, box.EndTime, box.StartY, box.EndY, box.Brush });
                // Lines are checked only on the day given with lines true, since their tags carry
                // no bar index and each new day replaces them.
                if (lines && n < 5)
                {
                    Line high = (Line)indicator.DrawObjects["ABCDE"[n] + "HIGH"];
                    Line low = (Line)indicator.DrawObjects["ABCDE"[n] + "LOW"];
                    Assert.Equal(new object[] { start, lastOfF, box.EndY, box.EndY, colours[n], styles[n], widths[n] }, new object[] { high.StartTime, high.EndTime, high.StartY, high.EndY, high.Brush, high.DashStyle, high.Width });
                    Assert.Equal(new object[] { start, lastOfF, box.StartY, box.StartY, colours[n], styles[n], widths[n] }, new object[] { low.StartTime, low.EndTime, low.StartY, low.EndY, low.Brush, low.DashStyle, low.Width });
                }
            }
        }

        [Fact]
        public void AddingTheIndicatorIsRefusedByTheLicenceCheck()
        {
            // The stub's VendorLicense puts product and vendor into the refusal message, which is
            // what these two checks look for.
            LicenseException refusal = Assert.Throws<LicenseException>(() => new ABC123siMarketAnalysis().SetState(State.SetDefaults));
            Assert.Contains("ABC123SingleIndicator", refusal.Message);
            Assert.Contains("ABC123Trader", refusal.Message);
        }

        [Fact]
        public void OneDayShadesSixWindowsAndExtendsTheEarlierLinesToTheLastBarOfF()
        {
            ABC123siMarketAnalysis indicator = Start(9, 30);
            // Settings differ between boxes, so a line that took another box's style or width
            // would fail the check.
            indicator.Box1LineStyle = DashStyleHelper.Solid;
            indicator.Box3LineStyle = DashStyleHelper.Dot;
            indicator.Box1LineWidth = 1;
            indicator.Box2LineWidth = 2;
            indicator.Box5LineWidth = 5;
            FeedDay(indicator, Day1);
            AssertWindows(indicator, Day1, true);
            // Six boxes plus a HIGH and a LOW line for each of A to E: 6 + 10 = 16.
            Assert.Equal(16, indicator.DrawObjects.Count);
        }

        [Fact]
        public void ASecondDayAddsNewBoxesAndMovesTheLines()
        {
            ABC123siMarketAnalysis indicator = Start(9, 30);
            FeedDay(indicator, Day1);
            FeedDay(indicator, Day1.AddDays(1));
            AssertWindows(indicator, Day1, false);
            AssertWindows(indicator, Day1.AddDays(1), true);
            // The second day adds six boxes under new tags, while its ten lines replace the first
            // day's: 16 + 6 = 22.
            Assert.Equal(22, indicator.DrawObjects.Count);
        }

        [Theory]
        [InlineData(10, 30)]
        [InlineData(10, 0)]
        public void TheWindowsMoveWithTheStartTimeAndWidthAndOpacityKeepTheirBounds(int hour, int minute)
        {
            ABC123siMarketAnalysis indicator = Start(hour, minute);
            indicator.Box1LineWidth = 0;
            indicator.Box2Opacity = -5;
            FeedDay(indicator, Day1);
            // A start of 10:30 moves every window one hour later, and a start of 10:00 moves it
            // half an hour; both still land on bar times.
            AssertWindows(indicator, Day1.AddHours(hour - 9).AddMinutes(minute - 30), true);
            Assert.Equal(1, ((Line)indicator.DrawObjects["AHIGH"]).Width);
            Assert.Equal(0, indicator.DrawObjects.Values.OfType<Rectangle>().Single(box => box.Tag.StartsWith("B")).AreaOpacity);
        }

        [Fact]
        public void SavedSettingsComeBackInANewIndicatorWithTheColoursAsText()
        {
            // Alpha 128 checks that the brush's full ARGB colour survives being written out as
            // text.
            ABC123siMarketAnalysis saved = new ABC123siMarketAnalysis { dMarketOpen = new DateTime(2017, 1, 1, 8, 15, 0), Box3Color = new Brush(System.Drawing.Color.FromArgb(128, 10, 20, 30)), Box4LineStyle = DashStyleHelper.Solid, Box2LineWidth = 7, Box6Opacity = 55 };
            XmlSerializer serializer = new XmlSerializer(typeof(ABC123siMarketAnalysis));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, saved);
            ABC123siMarketAnalysis restored = (ABC123siMarketAnalysis)serializer.Deserialize(new StringReader(xml.ToString()));
            // Brushes are compared by ARGB value because a restored Brush is a new object.
            Assert.Equal(new object[] { saved.dMarketOpen, saved.Box3Color.Color.ToArgb(), DashStyleHelper.Solid, 7, 55 }, new object[] { restored.dMarketOpen, restored.Box3Color.Color.ToArgb(), restored.Box4LineStyle, restored.Box2LineWidth, restored.Box6Opacity });
            // State is marked XmlIgnore, so it must not appear in the saved settings.
            Assert.DoesNotContain("<State>", xml.ToString());
        }
    }
}
