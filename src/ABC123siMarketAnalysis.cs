/*
 * Divides each trading day into six back-to-back time windows, A through F, placed relative to the
 * configured open time, and draws a shaded box over the high-low range of the window in progress.
 * On each closed bar, OnBarUpdate runs a chain of start tests that picks which window begins on
 * this bar and seeds its high, low, start time and end time. The first active window whose end has
 * not passed then widens its range and redraws its box, along with horizontal lines marking the
 * ranges of the windows before it. Each window's state lives in its own set of fields (flag, start
 * time, high, low, end as an OLE date) that persist between bars, while nStartBar is shared by
 * whichever window started last. The public Box properties supply only the colour, dash style,
 * width and opacity used by those drawing calls.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
   [CategoryOrder("Template", 1)]
   [CategoryOrder("Start Time", 2)]
   public class ABC123siMarketAnalysis : Indicator
	   { 
		 #region USER PARAMETERS
		 #region RANGE PARAMETERS

		 /// <summary>
		 /// Only the hour and minute of this value are read, and the date part is ignored. Every
		 /// window boundary is derived from it by adding or subtracting hours, so with the default
		 /// 9:30 the windows start at 2:00, 4:30, 7:00, 9:30, 12:00 and 14:30.
		 /// </summary>
		 [Display( ResourceType = typeof(Custom.Resource), Name = "Start Time", GroupName = "Start Time", Order = 2)]
		[PropertyEditorAttribute("NinjaTrader.Gui.Tools.TimeEditorKey")]                                             
		 public DateTime dMarketOpen { get; set; }


		 /// <summary>
		 /// One flag per window. A start branch sets its own window's flag and clears the flags of
		 /// A to E. A true flag also keeps that window's start test from firing again on later bars
		 /// of the same start hour.
		 /// </summary>
		 private bool bAMarketAnalysisOn;
		 private bool bBMarketAnalysisOn;
		 private bool bCMarketAnalysisOn;
		 private bool bDMarketAnalysisOn;
		 private bool bEMarketAnalysisOn;
		 private bool bFMarketAnalysisOn;

		 /// <summary>
		 /// Bar time at which window A began, used as the left edge of A's box and of the
		 /// AHIGH/ALOW lines.
		 /// </summary>
		 private DateTime tAStartTime;

		 /// <summary>
		 /// Overwritten by whichever start branch fired last, so it holds the bar index of the
		 /// current window's first bar. It suffixes the rectangle tag, so each window on each day
		 /// gets its own box, while bars inside one window reuse the tag and stretch that box.
		 /// </summary>
		 private int nStartBar;
		 /// <summary>
		 /// Running high and low of window A, seeded from its first bar and widened bar by bar.
		 /// After A ends they keep their last values and are drawn as lines while later windows
		 /// run.
		 /// </summary>
		 private double dAHigh = 0;
		 private double dALow = 0;
		 /// <summary>
		 /// End of window A as an OLE Automation date, compared with each bar's Time[0].ToOADate()
		 /// to decide whether A is still running.
		 /// </summary>
		 private double dATimeOADate;

		 /// <summary>
		 /// The B to F groups repeat the A layout for each later window: high, low, start bar time
		 /// and end as an OLE date.
		 /// </summary>
		 private double dBHigh = 0;
		 private double dBLow = 0;
		 private DateTime tBStartTime;
		 private double dBTimeOADate;

		 private double dCHigh = 0;
		 private double dCLow = 0;
		 private DateTime tCStartTime;
		 private double dCTimeOADate;

		 private double dDHigh = 0;
		 private double dDLow = 0;
		 private DateTime tDStartTime;
		 private double dDTimeOADate;

		 private double dEHigh = 0;
		 private double dELow = 0;
		 private DateTime tEStartTime;
		 private double dETimeOADate;

		 private double dFHigh = 0;
		 private double dFLow = 0;
		 private DateTime tFStartTime;
		 private double dFTimeOADate;

		 #endregion
		 #region OBJECTA PARAMETERS

		 /// <summary>
		 /// The Brush itself is left out of XML. Box1ColorSerialize carries it through save and
		 /// load as a string and is hidden from the property grid; the other five boxes follow the
		 /// same pattern.
		 /// </summary>
		 [XmlIgnore]
		 [Display(Name = "Box 1 Color", Description = "", GroupName = "Box 1", Order = 1)]
		 public Brush Box1Color { get { return eBox1Color; } set { eBox1Color = value; } }
	 	 // Serialize our Color object
		[Browsable(false)]
    	public string Box1ColorSerialize
    	{
        	get { return Serialize.BrushToString(eBox1Color); }
      	    set { eBox1Color = Serialize.StringToBrush(value); }
    	}
    	/// <summary>
    	/// Box 1 settings style window A: the colour fills its box and, together with the style and
    	/// width, draws the AHIGH/ALOW lines.
    	/// </summary>
    	private Brush eBox1Color = Brushes.Khaki;

		[Display(ResourceType = typeof(Custom.Resource), Name = "Box 1 Line Style", GroupName = "Box 1", Order = 2)]
    	public DashStyleHelper Box1LineStyle { get { return eBox1LineStyle; } set { eBox1LineStyle = value; } }
    	private DashStyleHelper eBox1LineStyle = DashStyleHelper.Dash;

	 	[Display(Name = " Box 1 Line Width", Order = 3, GroupName = "Box 1")]
		 public int Box1LineWidth 
		 { get { return nBox1LineWidth; } 
			 // Widths below 1 are raised to 1, so entering 0 or -5 stores 1 and a line never has
			 // zero width.
			 set { nBox1LineWidth = Math.Max(1, value); } }
		 private int nBox1LineWidth = 3;

		 [Display(Name = "Box 1 Opacity (0 - 100)", Order = 4, GroupName = "Box 1")]
		 public int Box1Opacity
		 { get { return nBox1Opacity; } set { nBox1Opacity = Math.Max(0, value); } }
		 /// <summary>
		 /// Passed as the area opacity of A's rectangle. Negative input is stored as 0.
		 /// </summary>
		 private int nBox1Opacity = 20;                                    

		#endregion
		 #region OBJECTB PARAMETERS

		 [XmlIgnore]
		 [Display(Name = "Box 2 Color", Description = "", GroupName = "Box 2", Order = 1)]
		 public Brush Box2Color { get { return eBox2Color; } set { eBox2Color = value; } }
		 // Serialize our Color object
		 [Browsable(false)]
		 public string Box2ColorSerialize
		 {
			 get { return Serialize.BrushToString(eBox2Color); }
			 set { eBox2Color = Serialize.StringToBrush(value); }
		 }
		 /// <summary>
		 /// Box 2 settings style window B: its box fill and the BHIGH/BLOW lines.
		 /// </summary>
		 private Brush eBox2Color = Brushes.Orange;

		 [Display(ResourceType = typeof(Custom.Resource), Name = "Box 2 Line Style", GroupName = "Box 2", Order = 2)]
		 public DashStyleHelper Box2LineStyle { get { return eBox2LineStyle; } set { eBox2LineStyle = value; } }
		 private DashStyleHelper eBox2LineStyle = DashStyleHelper.Dash;

		 [Display(Name = " Box 2 Line Width", Order = 3, GroupName = "Box 2")]
		 public int Box2LineWidth
		 {
			 get { return nBox2LineWidth; }
			 set { nBox2LineWidth = Math.Max(1, value); }
		 }
		 private int nBox2LineWidth = 3;

		 [Display(Name = "Box 2 Opacity (0 - 100)", Order = 4, GroupName = "Box 2")]
		 public int Box2Opacity
		 { get { return nBox2Opacity; } set { nBox2Opacity = Math.Max(0, value); } }
		 private int nBox2Opacity = 20;

		 #endregion
		 #region OBJECTC PARAMETERS

		 [XmlIgnore]
		 [Display(Name = "Box 3 Color", Description = "", GroupName = "Box 3", Order = 1)]
		 public Brush Box3Color { get { return eBox3Color; } set { eBox3Color = value; } }
		 // Serialize our Color object
		 [Browsable(false)]
		 public string Box3ColorSerialize
		 {
			 get { return Serialize.BrushToString(eBox3Color); }
			 set { eBox3Color = Serialize.StringToBrush(value); }
		 }
		 /// <summary>
		 /// Box 3 settings style window C: its box fill and the CHIGH/CLOW lines.
		 /// </summary>
		 private Brush eBox3Color = Brushes.White;

		 [Display(ResourceType = typeof(Custom.Resource), Name = "Box 3 Line Style", GroupName = "Box 3", Order = 2)]
		 public DashStyleHelper Box3LineStyle { get { return eBox3LineStyle; } set { eBox3LineStyle = value; } }
		 private DashStyleHelper eBox3LineStyle = DashStyleHelper.Dash;

		 [Display(Name = " Box 3 Line Width", Order = 3, GroupName = "Box 3")]
		 public int Box3LineWidth
		 {
			 get { return nBox3LineWidth; }
			 set { nBox3LineWidth = Math.Max(1, value); }
		 }
		 private int nBox3LineWidth = 3;

		 [Display(Name = "Box 3 Opacity (0 - 100)", Order = 4, GroupName = "Box 3")]
		 public int Box3Opacity
		 { get { return nBox3Opacity; } set { nBox3Opacity = Math.Max(0, value); } }
		 private int nBox3Opacity = 20;

		 #endregion
		 #region OBJECTD PARAMETERS

		 [XmlIgnore]
		 [Display(Name = "Box 4 Color", Description = "", GroupName = "Box 4", Order = 1)]
		 public Brush Box4Color { get { return eBox4Color; } set { eBox4Color = value; } }
		 // Serialize our Color object
		 [Browsable(false)]
		 public string Box4ColorSerialize
		 {
			 get { return Serialize.BrushToString(eBox4Color); }
			 set { eBox4Color = Serialize.StringToBrush(value); }
		 }
		 /// <summary>
		 /// Box 4 settings style window D and its DHIGH/DLOW lines. Its default width is 2, while
		 /// the other boxes default to 3.
		 /// </summary>
		 private Brush eBox4Color = Brushes.HotPink;

		 [Display(ResourceType = typeof(Custom.Resource), Name = "Box 4 Line Style", GroupName = "Box 4", Order = 2)]
		 public DashStyleHelper Box4LineStyle { get { return eBox4LineStyle; } set { eBox4LineStyle = value; } }
		 private DashStyleHelper eBox4LineStyle = DashStyleHelper.Dash;

		 [Display(Name = " Box 4 Line Width", Order = 3, GroupName = "Box 4")]
		 public int Box4LineWidth
		 {
			 get { return nBox4LineWidth; }
			 set { nBox4LineWidth = Math.Max(1, value); }
		 }
		 private int nBox4LineWidth = 2;

		 [Display(Name = "Box 4 Opacity (0 - 100)", Order = 4, GroupName = "Box 4")]
		 public int Box4Opacity
		 { get { return nBox4Opacity; } set { nBox4Opacity = Math.Max(0, value); } }
		 private int nBox4Opacity = 20;

		 #endregion
		 #region OBJECTE PARAMETERS

		 [XmlIgnore]
		 [Display(Name = "Box 5 Color", Description = "", GroupName = "Box 5", Order = 1)]
		 public Brush Box5Color { get { return eBox5Color; } set { eBox5Color = value; } }
		 // Serialize our Color object
		 [Browsable(false)]
		 public string Box5ColorSerialize
		 {
			 get { return Serialize.BrushToString(eBox5Color); }
			 set { eBox5Color = Serialize.StringToBrush(value); }
		 }
		 /// <summary>
		 /// Box 5 settings style window E and its EHIGH/ELOW lines.
		 /// </summary>
		 private Brush eBox5Color = Brushes.Purple;

		 [Display(ResourceType = typeof(Custom.Resource), Name = "Box 5 Line Style", GroupName = "Box 5", Order = 2)]
		 public DashStyleHelper Box5LineStyle { get { return eBox5LineStyle; } set { eBox5LineStyle = value; } }
		 private DashStyleHelper eBox5LineStyle = DashStyleHelper.Dash;

		 [Display(Name = " Box 5 Line Width", Order = 3, GroupName = "Box 5")]
		 public int Box5LineWidth
		 {
			 get { return nBox5LineWidth; }
			 set { nBox5LineWidth = Math.Max(1, value); }
		 }
		 private int nBox5LineWidth = 3;

		 [Display(Name = "Box 5 Opacity (0 - 100)", Order = 5, GroupName = "Box 5")]
		 public int Box5Opacity
		 { get { return nBox5Opacity; } set { nBox5Opacity = Math.Max(0, value); } }
		 private int nBox5Opacity = 20;

		 #endregion
		 #region OBJECTF PARAMETERS   

		 [XmlIgnore]
		 [Display(Name = "Box 6 Color", Description = "", GroupName = "Box 6", Order = 1)]
		 public Brush Box6Color { get { return eBox6Color; } set { eBox6Color = value; } }
		 // Serialize our Color object
		 [Browsable(false)]
		 public string Box6ColorSerialize
		 {
			 get { return Serialize.BrushToString(eBox6Color); }
			 set { eBox6Color = Serialize.StringToBrush(value); }
		 }
		
		 /// <summary>
		 /// Box 6 has no line style or width because window F, the last window of the day, is only
		 /// ever drawn as a box and never as high/low lines.
		 /// </summary>
		 private Brush eBox6Color = Brushes.Goldenrod;

		 [Display(Name = "Box 6 Opacity (0 - 100)", Order = 5, GroupName = "Box 6")]
		 public int Box6Opacity
		 { get { return nBox6Opacity; } set { nBox6Opacity = Math.Max(0, value); } }
		 private int nBox6Opacity = 20;

		 #endregion
		#endregion

	   #region NinjaScriptGenerated
		 protected override void OnStateChange()
		 {
			 if (State == NinjaTrader.NinjaScript.State.SetDefaults)
			 {
				 Description = @"Enter the description for your new custom Indicator here.";
				 Name = "ABC123siMarketAnalysis";
				 // OnBarClose means OnBarUpdate sees each bar only after it has closed, so a
				 // window's range includes a bar only once that bar is complete.
				 Calculate = Calculate.OnBarClose;
				 IsOverlay = true;
				 DisplayInDataBox = true;
				 DrawOnPricePanel = true;
				 DrawHorizontalGridLines = true;
				 DrawVerticalGridLines = true;
				 PaintPriceMarkers = true;
				 ScaleJustification = NinjaTrader.Gui.Chart.ScaleJustification.Right;
				 //Disable this property if your indicator requires custom values that cumulate with each new market data event. 
				 //See Help Guide for additional information.
				 IsSuspendedWhileInactive = true;		 
				 // Only the 9:30 time of day matters here; the date in this value is never read.
				 dMarketOpen = new DateTime(2017, 1, 1, 9, 30, 0);
				 #region MasterTemplateConnector
				 // Runs the VendorLicense call with the four strings below during SetDefaults.
				 string thisEnvironmentVendorKeyAssigned = "ABC123SingleIndicator";
				 string productEntity = "ABC123Trader";
				 string responseToEntity = "register@vendor.example";
				 string productAddress = "https://vendor.example";
				 this.VendorLicense(productEntity, thisEnvironmentVendorKeyAssigned, productAddress, responseToEntity, null);
				 #endregion 
			 }
	 		 else if (State == NinjaTrader.NinjaScript.State.Configure)
			 {
		 		 // Configure runs after SetDefaults, so the Name assigned there is replaced with
		 		 // an empty string.
		 		 Name = "";
             }
		 }
		 #endregion



		 /// <summary>
		 /// On each bar, at most one start branch fires, then at most one drawing block runs and
		 /// returns. If no flagged window is still before its end, all flags are cleared. Each
		 /// start test checks the hour exactly and the minute with &gt;=, so if no bar falls on the
		 /// exact minute, a window begins on a later bar in the same hour.
		 /// </summary>
		 protected override void OnBarUpdate()
		 {
			 // With a 9:30 open this matches bars from 14:30 to 14:59. It compares against
			 // dMarketOpen.Minute, which equals the minute of open+5h.
			 if (Time[0].Hour == dMarketOpen.AddHours(5).Hour && Time[0].Minute >= dMarketOpen.Minute && !bFMarketAnalysisOn)
			 {
				 // Starting F clears the A to E flags so the drawing blocks below cannot pick an
				 // earlier window. Their highs, lows and start times stay in place for the lines
				 // drawn during F.
				 bAMarketAnalysisOn = false;
				 bBMarketAnalysisOn = false;
				 bCMarketAnalysisOn = false;
				 bDMarketAnalysisOn = false;
				 bEMarketAnalysisOn = false;

                 bFMarketAnalysisOn = true;
                 tFStartTime = Time[0];
                 nStartBar = CurrentBar;
                 dFHigh = High[0];
                 dFLow = Low[0];
                 // F ends at open+6.5h. For 9:30 that is 16:00 on
                 // the bar's date.
                 dFTimeOADate = new DateTime(Time[0].Year, Time[0].Month, Time[0].Day, dMarketOpen.AddHours(6.5).Hour, dMarketOpen.AddHours(6.5).Minute, 0).ToOADate();

             }
			else if (Time[0].Hour == dMarketOpen.AddHours(2.5).Hour && Time[0].Minute >= dMarketOpen.AddHours(2.5).Minute && !bEMarketAnalysisOn)
			 {
				 // E starts in the open+2.5h hour at or after that minute, so 12:00 to 12:59 for a
				 // 9:30 open. It leaves bFMarketAnalysisOn untouched.
				 bAMarketAnalysisOn = false;
				 bBMarketAnalysisOn = false;
				 bCMarketAnalysisOn = false;
				 bDMarketAnalysisOn = false;
				 bEMarketAnalysisOn = true;

                 tEStartTime = Time[0];
                 nStartBar = CurrentBar;
                 dEHigh = High[0];
                 dELow = Low[0];
                 // E's end combines the hour of open+5h with the open's minute, which is the same
                 // clock time as open+5h. For 9:30 that is 14:30 on the bar's date, the point
                 // where F's start test takes over.
                 dETimeOADate = new DateTime(Time[0].Year, Time[0].Month, Time[0].Day, dMarketOpen.AddHours(5).Hour, dMarketOpen.Minute, 0).ToOADate();

             }
			else if (Time[0].Hour == dMarketOpen.Hour && Time[0].Minute >= dMarketOpen.Minute && !bDMarketAnalysisOn)
			 {
				 // D begins with the first bar in the open hour at or after the open minute, so
				 // 9:30 to 9:59 for the default.
				 bAMarketAnalysisOn = false;
				 bBMarketAnalysisOn = false;
				 bCMarketAnalysisOn = false;
				 bDMarketAnalysisOn = true;
				 bEMarketAnalysisOn = false;

                 tDStartTime = Time[0];
                 nStartBar = CurrentBar;
                 dDHigh = High[0];
                 dDLow = Low[0];
                 // D ends at open+2.5h. For 9:30 that is 12:00.
                 dDTimeOADate = new DateTime(Time[0].Year, Time[0].Month, Time[0].Day, dMarketOpen.AddHours(2.5).Hour, dMarketOpen.AddHours(2.5).Minute, 0).ToOADate();

             }
			else if (Time[0].Hour == dMarketOpen.AddHours(-2.5).Hour && Time[0].Minute >= dMarketOpen.AddHours(-2.5).Minute && !bCMarketAnalysisOn)
			 {
				 // C begins in the open-2.5h hour, 7:00 to 7:59 for a 9:30 open, which is also the
				 // time B ends. AddHours works on the full DateTime, so .Hour still gives the
				 // clock hour when the result wraps past midnight.
				 bAMarketAnalysisOn = false;
				 bBMarketAnalysisOn = false;
				 bCMarketAnalysisOn = true;
				 bDMarketAnalysisOn = false;
				 bEMarketAnalysisOn = false;

                 tCStartTime = Time[0];
                 nStartBar = CurrentBar;
                 dCHigh = High[0];
                 dCLow = Low[0];
                 // C ends one minute before the open. For 9:30 that is 9:29.
                 dCTimeOADate = new DateTime(Time[0].Year, Time[0].Month, Time[0].Day, dMarketOpen.AddMinutes(-1).Hour, dMarketOpen.AddMinutes(-1).Minute, 0).ToOADate();

             }
			else if (Time[0].Hour == dMarketOpen.AddHours(-5).Hour && Time[0].Minute >= dMarketOpen.Minute && !bBMarketAnalysisOn)
			 { 
				 // B begins in the open-5h hour at or after the open minute, 4:30 for the default,
				 // and runs until 7:00.
				 bAMarketAnalysisOn = false;
				 bBMarketAnalysisOn = true;
				 bCMarketAnalysisOn = false;
				 bDMarketAnalysisOn = false;
				 bEMarketAnalysisOn = false;

                 tBStartTime = Time[0];
                 nStartBar = CurrentBar;
                 dBHigh = High[0];
                 dBLow = Low[0];
                 // B ends at open-2.5h. For 9:30 that is 7:00.
                 dBTimeOADate = new DateTime(Time[0].Year, Time[0].Month, Time[0].Day, dMarketOpen.AddHours(-2.5).Hour, dMarketOpen.AddHours(-2.5).Minute, 0).ToOADate();

             }
			else if (Time[0].Hour == dMarketOpen.AddHours(-7.5).Hour && Time[0].Minute >= dMarketOpen.AddHours(-7.5).Minute && !bAMarketAnalysisOn)
				 {
					 // A, the earliest window, begins in the open-7.5h hour at or after that
					 // minute, 2:00 for the default. Its test comes last, so any later window
					 // whose start test also matches this bar takes precedence.
					 bAMarketAnalysisOn = true;
					 bBMarketAnalysisOn = false;
					 bCMarketAnalysisOn = false;
					 bDMarketAnalysisOn = false;
					 bEMarketAnalysisOn = false;

                     tAStartTime = Time[0];
                     nStartBar = CurrentBar;
                     dAHigh = High[0];
                     dALow = Low[0];
                     // A ends at open-5h with the open's minute, 4:30 for a 9:30 open, which is
                     // the same time B's start test accepts.
                     dATimeOADate = new DateTime(Time[0].Year, Time[0].Month, Time[0].Day, dMarketOpen.AddHours(-5).Hour, dMarketOpen.Minute, 0).ToOADate();
				 }

			// The drawing blocks are checked from F down to A, and each returns after drawing.
			// Only one window is extended per bar, and the reset at the end is skipped while a
			// window is live. A window whose flag is set but whose end has passed falls through to
			// the next block.
			if(bFMarketAnalysisOn)
            {
                // Strict < means a bar stamped exactly at the end time is not counted. With 9:30,
                // the bar closing at 16:00 leaves F and, with no other flag set, reaches the
                // reset.
                if (Time[0].ToOADate() < dFTimeOADate)
                {
                    // Widen the running range with this bar. For example, if F was seeded at high
                    // 100 and low 98, a bar with high 101 and low 99 leaves 101 and 98.
                    if (High[0] > dFHigh)
                        dFHigh = High[0];
                    if (Low[0] < dFLow)
                        dFLow = Low[0];

                    // The tag ends with nStartBar, so each call within one F window replaces the
                    // previous rectangle and stretches its right edge to Time[0]. F windows on
                    // other days keep their own boxes.
                    Draw.Rectangle(this, "F" + nStartBar.ToString(), false, tFStartTime, dFLow, Time[0], dFHigh, eBox6Color, eBox6Color, nBox6Opacity);

                    // Fixed tags such as EHIGH mean only one line per level exists on the chart.
                    // Each redraw moves it from its window's start to the current bar, and the
                    // next day's values replace the earlier day's lines under the same tag.
                    Draw.Line(this, "EHIGH", false, tEStartTime, dEHigh, Time[0], dEHigh, eBox5Color, eBox5LineStyle, nBox5LineWidth);
                    Draw.Line(this, "ELOW", false, tEStartTime, dELow, Time[0], dELow, eBox5Color, eBox5LineStyle, nBox5LineWidth);
                    Draw.Line(this, "CHIGH", false, tCStartTime, dCHigh, Time[0], dCHigh, eBox3Color, eBox3LineStyle, nBox3LineWidth);
                    Draw.Line(this, "CLOW", false, tCStartTime, dCLow, Time[0], dCLow, eBox3Color, eBox3LineStyle, nBox3LineWidth);
                    Draw.Line(this, "DHIGH", false, tDStartTime, dDHigh, Time[0], dDHigh, eBox4Color, eBox4LineStyle, nBox4LineWidth);
                    Draw.Line(this, "DLOW", false, tDStartTime, dDLow, Time[0], dDLow, eBox4Color, eBox4LineStyle, nBox4LineWidth);
                    Draw.Line(this, "BHIGH", false, tBStartTime, dBHigh, Time[0], dBHigh, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "BLOW", false, tBStartTime, dBLow, Time[0], dBLow, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "AHIGH", false, tAStartTime, dAHigh, Time[0], dAHigh, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    Draw.Line(this, "ALOW", false, tAStartTime, dALow, Time[0], dALow, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    return;
                }
            }

            // While E runs, it extends lines for D, C, B and A, the windows before it.
            if (bEMarketAnalysisOn)
            {
                if (Time[0].ToOADate() < dETimeOADate)
                {
                    if (High[0] > dEHigh)
                        dEHigh = High[0];
                    if (Low[0] < dELow)
                        dELow = Low[0];

                    Draw.Rectangle(this, "E" + nStartBar.ToString(), false, tEStartTime, dELow, Time[0], dEHigh, eBox5Color, eBox5Color, nBox5Opacity);

                    Draw.Line(this, "CHIGH", false, tCStartTime, dCHigh, Time[0], dCHigh, eBox3Color, eBox3LineStyle, nBox3LineWidth);
                    Draw.Line(this, "CLOW", false, tCStartTime, dCLow, Time[0], dCLow, eBox3Color, eBox3LineStyle, nBox3LineWidth);
                    Draw.Line(this, "DHIGH", false, tDStartTime, dDHigh, Time[0], dDHigh, eBox4Color, eBox4LineStyle, nBox4LineWidth);
                    Draw.Line(this, "DLOW", false, tDStartTime, dDLow, Time[0], dDLow, eBox4Color, eBox4LineStyle, nBox4LineWidth);
                    Draw.Line(this, "BHIGH", false, tBStartTime, dBHigh, Time[0], dBHigh, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "BLOW", false, tBStartTime, dBLow, Time[0], dBLow, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "AHIGH", false, tAStartTime, dAHigh, Time[0], dAHigh, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    Draw.Line(this, "ALOW", false, tAStartTime, dALow, Time[0], dALow, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    return;
                }
            }

            // While D runs, lines for C, B and A extend beside its box.
            if (bDMarketAnalysisOn)
            {
                if (Time[0].ToOADate() < dDTimeOADate)
                {
                    if (High[0] > dDHigh)
                        dDHigh = High[0];
                    if (Low[0] < dDLow)
                        dDLow = Low[0];

                    Draw.Rectangle(this, "D" + nStartBar.ToString(), false, tDStartTime, dDLow, Time[0], dDHigh, eBox4Color, eBox4Color, nBox4Opacity);

                    Draw.Line(this, "CHIGH", false, tCStartTime, dCHigh, Time[0], dCHigh, eBox3Color, eBox3LineStyle, nBox3LineWidth);
                    Draw.Line(this, "CLOW", false, tCStartTime, dCLow, Time[0], dCLow, eBox3Color, eBox3LineStyle, nBox3LineWidth);
                    Draw.Line(this, "BHIGH", false, tBStartTime, dBHigh, Time[0], dBHigh, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "BLOW", false, tBStartTime, dBLow, Time[0], dBLow, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "AHIGH", false, tAStartTime, dAHigh, Time[0], dAHigh, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    Draw.Line(this, "ALOW", false, tAStartTime, dALow, Time[0], dALow, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    return;
                }
            }

            // C extends only the B and A lines.
            if (bCMarketAnalysisOn)
            {
                if (Time[0].ToOADate() < dCTimeOADate)
                {
                    if (High[0] > dCHigh)
                        dCHigh = High[0];
                    if (Low[0] < dCLow)
                        dCLow = Low[0];

                    Draw.Rectangle(this, "C" + nStartBar.ToString(), false, tCStartTime, dCLow, Time[0], dCHigh, eBox3Color, eBox3Color, nBox3Opacity);

                    Draw.Line(this, "BHIGH", false, tBStartTime, dBHigh, Time[0], dBHigh, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "BLOW", false, tBStartTime, dBLow, Time[0], dBLow, eBox2Color, eBox2LineStyle, nBox2LineWidth);
                    Draw.Line(this, "AHIGH", false, tAStartTime, dAHigh, Time[0], dAHigh, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    Draw.Line(this, "ALOW", false, tAStartTime, dALow, Time[0], dALow, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    return;
                }
            }

            // B extends only A's lines.
            if (bBMarketAnalysisOn)
            {
                if (Time[0].ToOADate() < dBTimeOADate)
                {
                    if (High[0] > dBHigh)
                        dBHigh = High[0];
                    if (Low[0] < dBLow)
                        dBLow = Low[0];

                    Draw.Rectangle(this, "B" + nStartBar.ToString(), false, tBStartTime, dBLow, Time[0], dBHigh, eBox2Color, eBox2Color, nBox2Opacity);

                    Draw.Line(this, "AHIGH", false, tAStartTime, dAHigh, Time[0], dAHigh, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    Draw.Line(this, "ALOW", false, tAStartTime, dALow, Time[0], dALow, eBox1Color, eBox1LineStyle, nBox1LineWidth);
                    return;
                }
            }

            // A has no earlier window, so only its box is drawn.
            if(bAMarketAnalysisOn)
            {
                if (Time[0].ToOADate() < dATimeOADate)
                {
                    if (High[0] > dAHigh)
                        dAHigh = High[0];
                    if (Low[0] < dALow)
                        dALow = Low[0];

                    Draw.Rectangle(this, "A" + nStartBar.ToString(), false, tAStartTime, dALow, Time[0], dAHigh, eBox1Color, eBox1Color, nBox1Opacity);
                    return;
                }
            }

            // Reached on bars where no flagged window is still before its end; with the default
            // open, that is bars from 16:00 onward. This is the only place bFMarketAnalysisOn is
            // cleared, and clearing all six flags lets every start test fire again the next day.
            bAMarketAnalysisOn = false;
            bBMarketAnalysisOn = false;
            bCMarketAnalysisOn = false;
            bDMarketAnalysisOn = false;
            bEMarketAnalysisOn = false;
            bFMarketAnalysisOn = false;
		 }
	 }  //public class ABC123siMarketAnalysis : Indicator
}    //namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
