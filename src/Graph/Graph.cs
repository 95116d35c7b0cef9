/*
 * Draws sweep results on a National Instruments ScatterGraph with three scatter plots: upper
 * uncertainty, noise figure and lower uncertainty. The plots share one X axis and one Y axis, and
 * each has a crosshair cursor that stays hidden until markers are turned on. CreateGraphControl
 * must run first, because every other member uses the controls it builds. Each PlotData overload
 * appends only the newest point of a sweep result, calling itself again on the graph's UI thread
 * when needed. It then reapplies the stored X limits and either fits Y to the data through
 * CenterPlot or applies the fixed Y range. GraphAction sets the zoom and marker flags that the
 * mouse handlers and later PlotData calls read.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace Graph
{
    public class Graph : IGraph
    {
        ScatterGraph ScatterGraph;
        ScatterPlot UpperUncertaintyPlot;
        XAxis GraphXAxis;
        YAxis GraphYAxis;
        ScatterPlot NoiseFigurePlot;
        ScatterPlot LowerUncertaintyPlot;        
        XYCursor MarkerUpperUncertaintyPlot;
        XYCursor MarkerNoiseFigurePlot;
        XYCursor MarkerLowerUncertaintyPlot;

        /// <summary>
        /// These are the initial X limits and fixed Y end, used until SetXAxisScale or
        /// SetYAxisScale supplies others.
        /// </summary>
        private const double XAxisMinValueDefault = 1.0;
        private const double XAxisMaxValueDefault = 10.0;
        private const double YAxisEndValueDefault = 10.0;

        /// <summary>
        /// PlotData reapplies these X limits to the axis on every call, and ScatterGraph_MouseDown
        /// enforces them after each zoom.
        /// </summary>
        private double XAxisMinValue = XAxisMinValueDefault;
        private double XAxisMaxValue = XAxisMaxValueDefault;
        /// <summary>
        /// Together with YAxisStartValue, this is the fixed Y range, used only while isAutoScale is
        /// false. YAxisStartValue is 0 until SetYAxisScale sets it.
        /// </summary>
        private double YAxisEndValue = YAxisEndValueDefault;
        private bool isAutoScale = true;

        /// <summary>
        /// Frequency values are multiplied by 1e9 and divided by this before plotting, so the
        /// default of 1e9 plots them unchanged. With 1e6, a value of 2.4 is drawn at 2400. This
        /// value also chooses the decimals of the marker X labels.
        /// </summary>
        private double FrequencyDivider = 1e9;
        /// <summary>
        /// Pan state. MouseClicked holds between mouse down and mouse up. MouseFirstMove suppresses
        /// panning on the first move after a press. PreviousX and PreviousY hold the last pointer
        /// position in virtual coordinates.
        /// </summary>
        private bool MouseClicked = false;
        private bool MouseFirstMove = false;
        private float PreviousX = 0.0F;
        private float PreviousY = 0.0F;

        private bool isZoomIn = false;
        private bool isZoomOut = false;
        private bool isPan = false;
        private bool isMarkerOn = false;
        /// <summary>
        /// Holds the plot type from the last GraphAction, used to choose marker label formats.
        /// </summary>
        private Parameters.PlotType plotType = Parameters.PlotType.UncVsFreq;
        private double YAxisStartValue;
       
        public void CreateGraphControl(Panel panel)
        {
            // The plot type is reset to UncVsFreq each time the control is built.
            plotType = Parameters.PlotType.UncVsFreq;
         
            ScatterGraph = new ScatterGraph();
            GraphXAxis = new XAxis();
            GraphYAxis = new YAxis();
            UpperUncertaintyPlot = new ScatterPlot();
            NoiseFigurePlot = new ScatterPlot();
            LowerUncertaintyPlot = new ScatterPlot();            
            MarkerUpperUncertaintyPlot = new XYCursor();
            MarkerNoiseFigurePlot = new XYCursor();
            MarkerLowerUncertaintyPlot = new XYCursor();

            // 
            // ScatterGraph
            // 
            this.ScatterGraph.InteractionMode = NationalInstruments.UI.GraphInteractionModes.DragCursor;
            this.ScatterGraph.Border = NationalInstruments.UI.Border.None;
            this.ScatterGraph.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ScatterGraph.CaptionBackColor = System.Drawing.SystemColors.Control;
            this.ScatterGraph.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.ScatterGraph.Cursors.AddRange(new NationalInstruments.UI.XYCursor[] {
            this.MarkerUpperUncertaintyPlot,
            this.MarkerNoiseFigurePlot,
            this.MarkerLowerUncertaintyPlot});
            this.ScatterGraph.Location = new System.Drawing.Point(1, 1);
            this.ScatterGraph.Name = "scatterGraph1";
            this.ScatterGraph.PlotAreaColor = System.Drawing.Color.White;
            this.ScatterGraph.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] {
            this.UpperUncertaintyPlot,
            this.NoiseFigurePlot,
            this.LowerUncertaintyPlot});
            // The graph sits at (1,1) and is 2 pixels smaller than the panel, leaving a one-pixel
            // margin on each side. Its size is set only here.
            this.ScatterGraph.Size = new System.Drawing.Size(panel.Size.Width - 2, panel.Size.Height - 2);
            this.ScatterGraph.TabIndex = 0;
            this.ScatterGraph.UseColorGenerator = true;
            this.ScatterGraph.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.GraphXAxis});
            this.ScatterGraph.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.GraphYAxis});
            // These handlers add click zoom and drag pan on top of the graph's cursor dragging.
            this.ScatterGraph.MouseDown += new MouseEventHandler(this.ScatterGraph_MouseDown);
            this.ScatterGraph.MouseMove += new MouseEventHandler(this.ScatterGraph_MouseMove);
            this.ScatterGraph.MouseUp += new MouseEventHandler(this.ScatterGraph_MouseUp);
            // 
            // GraphXAxis
            // 
            this.GraphXAxis.MajorDivisions.GridColor = System.Drawing.Color.LightGray;
            this.GraphXAxis.MajorDivisions.GridVisible = true;
            this.GraphXAxis.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            // 
            // GraphYAxis
            // 
            this.GraphYAxis.MajorDivisions.GridColor = System.Drawing.Color.LightGray;
            this.GraphYAxis.MajorDivisions.GridVisible = true;
            this.GraphYAxis.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            // 
            // UpperUncertaintyPlot
            // 
            this.UpperUncertaintyPlot.XAxis = this.GraphXAxis;
            this.UpperUncertaintyPlot.YAxis = this.GraphYAxis;
            // Limits how many points each plot keeps; all three plots use the same capacity.
            this.UpperUncertaintyPlot.HistoryCapacity = 25000;
            // 
            // NoiseFigurePlot
            // 
            this.NoiseFigurePlot.XAxis = this.GraphXAxis;
            this.NoiseFigurePlot.YAxis = this.GraphYAxis;
            this.NoiseFigurePlot.HistoryCapacity = 25000;
            // 
            // LowerUncertaintyPlot
            // 
            this.LowerUncertaintyPlot.XAxis = this.GraphXAxis;
            this.LowerUncertaintyPlot.YAxis = this.GraphYAxis;
            this.LowerUncertaintyPlot.HistoryCapacity = 25000;            
            // 
            // MarkerUpperUncertaintyPlot
            // 
            this.MarkerUpperUncertaintyPlot.HorizontalCrosshairMode = NationalInstruments.UI.CursorCrosshairMode.Full;
            this.MarkerUpperUncertaintyPlot.LabelVisible = true;
            // Ties each cursor to its own plot, so the three markers read the upper, noise figure
            // and lower curves separately.
            this.MarkerUpperUncertaintyPlot.Plot = this.UpperUncertaintyPlot;
            this.MarkerUpperUncertaintyPlot.VerticalCrosshairMode = NationalInstruments.UI.CursorCrosshairMode.Full;
            this.MarkerUpperUncertaintyPlot.Visible = false;
            // 
            // MarkerNoiseFigurePlot
            // 
            this.MarkerNoiseFigurePlot.HorizontalCrosshairMode = NationalInstruments.UI.CursorCrosshairMode.Full;
            this.MarkerNoiseFigurePlot.LabelVisible = true;
            this.MarkerNoiseFigurePlot.Plot = this.NoiseFigurePlot;
            this.MarkerNoiseFigurePlot.VerticalCrosshairMode = NationalInstruments.UI.CursorCrosshairMode.Full;
            this.MarkerNoiseFigurePlot.Visible = false;
            // 
            // MarkerLowerUncertaintyPlot
            // 
            this.MarkerLowerUncertaintyPlot.HorizontalCrosshairMode = NationalInstruments.UI.CursorCrosshairMode.Full;
            this.MarkerLowerUncertaintyPlot.LabelVisible = true;
            this.MarkerLowerUncertaintyPlot.Plot = this.LowerUncertaintyPlot;
            this.MarkerLowerUncertaintyPlot.VerticalCrosshairMode = NationalInstruments.UI.CursorCrosshairMode.Full;
            this.MarkerLowerUncertaintyPlot.Visible = false;
            panel.Controls.Add(this.ScatterGraph);
        }

        private void ScatterGraph_MouseUp(object sender, MouseEventArgs e)
        {           
            // Releasing the button ends a drag pan; zooming happens only on press.
            MouseClicked = false;
        }

        private void ScatterGraph_MouseMove(object sender, MouseEventArgs e)
        {
            // Virtual coordinates give the pointer position as a fraction of the plot area, the
            // same units PanXY takes.
            PointF point = this.ScatterGraph.PointToVirtual(new Point(e.X, e.Y));

            if (isPan && MouseClicked)
            {
                // On the first move after a press, PreviousX and PreviousY still hold the position
                // from before the press, so the pan step is skipped.
                if (!MouseFirstMove)
                {
                    // Pans by the pointer's change since the last move, in virtual units.
                    this.ScatterGraph.PanXY(PreviousX - point.X, PreviousY - point.Y);

                }

            }
            // The position is stored on every move, pressed or not, so the next move always has a
            // baseline.
            PreviousX = point.X;
            PreviousY = point.Y;


            MouseFirstMove = false;

        }

        private void ScatterGraph_MouseDown(object sender, MouseEventArgs e)
        {
            PointF point = this.ScatterGraph.PointToVirtual(new Point(e.X, e.Y));
            // Converts the virtual fraction to axis units. For example, with an X range of 1 to 10
            // and point.X of 0.5, the zoom centre is 0.5 * 9 + 1 = 5.5.
            double XAxislLabelScalePoint = point.X * (this.ScatterGraph.XAxes[0].Range.Maximum - this.ScatterGraph.XAxes[0].Range.Minimum) + this.ScatterGraph.XAxes[0].Range.Minimum;
            double YAxislLabelScalePoint = point.Y * (this.ScatterGraph.YAxes[0].Range.Maximum - this.ScatterGraph.YAxes[0].Range.Minimum) + this.ScatterGraph.YAxes[0].Range.Minimum;
            if (isZoomIn)
            {
                // Zooms by a factor of 1.5 around the clicked point, once for each plot.
                this.ScatterGraph.ZoomAroundPoint(1.5F, this.UpperUncertaintyPlot, XAxislLabelScalePoint, YAxislLabelScalePoint);
                this.ScatterGraph.ZoomAroundPoint(1.5F, this.NoiseFigurePlot, XAxislLabelScalePoint, YAxislLabelScalePoint);
                this.ScatterGraph.ZoomAroundPoint(1.5F, this.LowerUncertaintyPlot, XAxislLabelScalePoint, YAxislLabelScalePoint);
                
            }
            if (isZoomOut)
            {
                // 0.666 is about the reciprocal of 1.5, so a zoom-out roughly undoes a zoom-in.
                this.ScatterGraph.ZoomAroundPoint(0.666F, this.UpperUncertaintyPlot, XAxislLabelScalePoint, YAxislLabelScalePoint);
                this.ScatterGraph.ZoomAroundPoint(0.666F, this.NoiseFigurePlot, XAxislLabelScalePoint, YAxislLabelScalePoint);
                this.ScatterGraph.ZoomAroundPoint(0.666F, this.LowerUncertaintyPlot, XAxislLabelScalePoint, YAxislLabelScalePoint);
            }
            
            // After every press, steps the view by 0.01 virtual units until the X minimum is no
            // longer below XAxisMinValue. The next loop steps by -0.1 until the maximum is no
            // longer above XAxisMaxValue.
            while (this.ScatterGraph.XAxes[0].Range.Minimum < this.XAxisMinValue)
            {
                this.ScatterGraph.PanXY(0.01F, 0.0F);
            }

            while (this.ScatterGraph.XAxes[0].Range.Maximum > this.XAxisMaxValue)
            {
                this.ScatterGraph.PanXY(-0.1F, 0.0F);
            }

            // Arms the drag pan for the following moves and marks the next move as the first.
            MouseClicked = true;
            MouseFirstMove = true;

        }

        /// <summary>
        /// These delegates match each PlotData overload and are used to run it again through
        /// Control.Invoke on the graph's thread.
        /// </summary>
        private delegate void RefreshUncertaintyForFrequnecyPlotData(SweepController.UncertaintyForFrequnecyStruct plotDataList);

        private delegate void RefreshUncertaintyForGainPlotData(SweepController.UncertaintyForGainStruct plotDataList);

        private delegate void RefreshGainForFrequnecyPlotData(SweepController.GainForFrequnecyStruct plotDataList);

        /// <summary>
        /// Only the last element of each list is plotted, so callers pass the whole sweep so far,
        /// once per new point. The lists must not be empty, because both the Count - 1 index and
        /// Min/Max would throw.
        /// </summary>
        public void PlotData(SweepController.UncertaintyForFrequnecyStruct plotDataList)
        {
            if (this.ScatterGraph.InvokeRequired)
            {
                RefreshUncertaintyForFrequnecyPlotData UData = new RefreshUncertaintyForFrequnecyPlotData(PlotData);
                // Invoke blocks until the UI thread has run this same overload, which then takes
                // the else branch.
                this.ScatterGraph.Invoke(UData, new object[] { plotDataList });
            }
            else
            {
                // The frequency is rescaled by 1e9 / FrequencyDivider before it becomes X; the Y
                // values are plotted as given.
                UpperUncertaintyPlot.PlotXYAppend(plotDataList.FrequencyDataList[plotDataList.FrequencyDataList.Count - 1] * 1e9 / FrequencyDivider, plotDataList.UpperUncertaintyDataList[plotDataList.UpperUncertaintyDataList.Count - 1]);
                NoiseFigurePlot.PlotXYAppend(plotDataList.FrequencyDataList[plotDataList.FrequencyDataList.Count - 1] * 1e9 / FrequencyDivider, plotDataList.NoiseFigureDataList[plotDataList.NoiseFigureDataList.Count - 1]);
                LowerUncertaintyPlot.PlotXYAppend(plotDataList.FrequencyDataList[plotDataList.FrequencyDataList.Count - 1] * 1e9 / FrequencyDivider, plotDataList.LowerUncertaintyDataList[plotDataList.LowerUncertaintyDataList.Count - 1]);

                try
                {
                    // Any exception from setting the range is swallowed, so the axis keeps its
                    // previous range and plotting continues.
                    this.GraphXAxis.Range = new Range(this.XAxisMinValue, this.XAxisMaxValue);

                }
                catch (Exception ex)
                {
                }

                // Uses the minimum of all lower values and the maximum of all upper values, so the
                // Y fit covers the whole sweep so far. It has no effect unless auto-scale is on.
                CenterPlot(plotDataList.LowerUncertaintyDataList.Min(), plotDataList.UpperUncertaintyDataList.Max());
               
                // With auto-scale off, the stored fixed Y range is applied instead.
                if (!isAutoScale)
                {
                    try
                    {
                        this.GraphYAxis.Range = new Range(this.YAxisStartValue, this.YAxisEndValue);

                    }
                    catch (Exception ex)
                    {
                    }
                }

                if (isMarkerOn)
                {
                    MarkerUpperUncertaintyPlot.Visible = true;
                    MarkerNoiseFigurePlot.Visible = true;
                    MarkerLowerUncertaintyPlot.Visible = true;
                    // A count of 1 marks the first point of a sweep, so label formats are
                    // refreshed once per sweep rather than on every point.
                    if (plotDataList.UpperUncertaintyDataList.Count == 1)
                    {
                        SetMarkerDecimalPoints(Parameters.PlotType.UncVsFreq); 
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same flow as the frequency overload, except gain is the X value with no
        /// frequency scaling, and CenterPlot runs after the marker update.
        /// </summary>
        public void PlotData(SweepController.UncertaintyForGainStruct plotDataList)
        {
            if (this.ScatterGraph.InvokeRequired)
            {
                RefreshUncertaintyForGainPlotData UData = new RefreshUncertaintyForGainPlotData(PlotData);
                this.ScatterGraph.Invoke(UData, new object[] { plotDataList });
            }
            else
            {
                UpperUncertaintyPlot.PlotXYAppend(plotDataList.GainDataList[plotDataList.GainDataList.Count - 1], plotDataList.UpperUncertaintyDataList[plotDataList.UpperUncertaintyDataList.Count - 1]);
                NoiseFigurePlot.PlotXYAppend(plotDataList.GainDataList[plotDataList.GainDataList.Count - 1], plotDataList.NoiseFigureDataList[plotDataList.NoiseFigureDataList.Count - 1]);
                LowerUncertaintyPlot.PlotXYAppend(plotDataList.GainDataList[plotDataList.GainDataList.Count - 1], plotDataList.LowerUncertaintyDataList[plotDataList.LowerUncertaintyDataList.Count - 1]);

                try
                {
                    this.GraphXAxis.Range = new Range(this.XAxisMinValue, this.XAxisMaxValue);

                }
                catch (Exception ex)
                {
                }

                if (!isAutoScale)
                {
                    try
                    {
                        this.GraphYAxis.Range = new Range(this.YAxisStartValue, this.YAxisEndValue);

                    }
                    catch (Exception ex)
                    {
                    }
                }

                if (isMarkerOn)
                {
                    MarkerUpperUncertaintyPlot.Visible = true;
                    MarkerNoiseFigurePlot.Visible = true;
                    MarkerLowerUncertaintyPlot.Visible = true;
                    if (plotDataList.UpperUncertaintyDataList.Count == 1)
                    {
                        SetMarkerDecimalPoints(Parameters.PlotType.UncVsDUTGain); 
                    }
                }

                CenterPlot(plotDataList.LowerUncertaintyDataList.Min(), plotDataList.UpperUncertaintyDataList.Max());
            }
        }
        
        /// <summary>
        /// Gain against frequency uses only the noise figure plot. Gain is the Y value, and
        /// frequency is rescaled as in the first overload.
        /// </summary>
        public void PlotData(SweepController.GainForFrequnecyStruct plotDataList)
        {
            if (this.ScatterGraph.InvokeRequired)
            {
                RefreshGainForFrequnecyPlotData Data = new RefreshGainForFrequnecyPlotData(PlotData);
                this.ScatterGraph.Invoke(Data, new object[] { plotDataList });
            }
            else
            {
                NoiseFigurePlot.PlotXYAppend(plotDataList.FrequnecyDataList[plotDataList.FrequnecyDataList.Count - 1] * 1e9 / FrequencyDivider,plotDataList.GainDataList[plotDataList.GainDataList.Count - 1]);

                try
                {
                    this.GraphXAxis.Range = new Range(this.XAxisMinValue, this.XAxisMaxValue);

                }
                catch (Exception ex)
                {
                }
                
                if (!isAutoScale)
                {
                    try
                    {
                        this.GraphYAxis.Range = new Range(this.YAxisStartValue, this.YAxisEndValue);

                    }
                    catch (Exception ex)
                    {
                    }
                }

                // The upper and lower plots receive no data here, so their markers are hidden even
                // when markers are on.
                MarkerUpperUncertaintyPlot.Visible = false;
                MarkerLowerUncertaintyPlot.Visible = false;
                if (isMarkerOn)
                {
                    MarkerNoiseFigurePlot.Visible = true;
                    if (plotDataList.GainDataList.Count == 1)
                    {
                        SetMarkerDecimalPoints(Parameters.PlotType.RCVRGainForUNVVsFreq); 
                    }
                }
                

                // Fits Y to the lowest and highest gain so far.
                CenterPlot(plotDataList.GainDataList.Min(), plotDataList.GainDataList.Max());
            }
        }

        /// <summary>
        /// Only one mode is active at a time. Each call sets the flag that matches actionType and
        /// clears the others, so turning markers on ends zooming, and choosing a zoom hides all
        /// markers. Any other action clears every flag.
        /// </summary>
        public void GraphAction(Presenters.NumericParameterPresenter.GuiActionEnum actionType, Parameters.PlotType plotType)
        {
            this.plotType = plotType;
            if (actionType == Presenters.NumericParameterPresenter.GuiActionEnum.ZoomInON)
            {
                isZoomIn = true;
            }
            else
            {
                isZoomIn = false;
            }

            if (actionType == Presenters.NumericParameterPresenter.GuiActionEnum.ZoomOutON)
            {
                isZoomOut = true;
            }
            else
            {
                isZoomOut = false;
            }

            if (actionType == Presenters.NumericParameterPresenter.GuiActionEnum.MarkerON)
            {
                isMarkerOn = true;
                MarkerNoiseFigurePlot.Visible = true;
                // For gain against frequency only the noise figure plot has data, so its upper and
                // lower markers stay hidden.
                if (plotType != Parameters.PlotType.RCVRGainForUNVVsFreq)
                {
                    MarkerUpperUncertaintyPlot.Visible = true;
                    MarkerLowerUncertaintyPlot.Visible = true;
                }
                
                // Formats follow the plotType just stored, not the one from the last PlotData
                // call.
                SetMarkerDecimalPoints(this.plotType);
            }
            else
            {
                isMarkerOn = false;
                MarkerUpperUncertaintyPlot.Visible = false;
                MarkerNoiseFigurePlot.Visible = false;
                MarkerLowerUncertaintyPlot.Visible = false;
            }
        }

        /// <summary>
        /// Clears the points and hides the markers but leaves isMarkerOn set, so the next PlotData
        /// call shows the markers again.
        /// </summary>
        public void ClearPlot()
        {
            UpperUncertaintyPlot.ClearData();
            LowerUncertaintyPlot.ClearData();
            NoiseFigurePlot.ClearData();
            MarkerUpperUncertaintyPlot.Visible = false;
            MarkerLowerUncertaintyPlot.Visible = false;
            MarkerNoiseFigurePlot.Visible = false;
        }

        public void SetAxisName(string XAxisName, string YAxisName, string plotTypeName)
        {
            this.GraphXAxis.Caption = XAxisName;
            this.GraphYAxis.Caption = YAxisName;
            this.ScatterGraph.Caption = plotTypeName;
        }
        
        /// <summary>
        /// The values are stored only for a fixed scale. With auto-scale on, the earlier fixed
        /// values are still applied to the axis here, and later CenterPlot calls replace them.
        /// </summary>
        public void SetYAxisScale(double startPoint, double endpoint, bool isAutoScale)
        {
            if (!isAutoScale)
            {
                this.YAxisEndValue = endpoint;
                this.YAxisStartValue = startPoint;
            }

            this.isAutoScale = isAutoScale;

            try
            {
                this.GraphYAxis.Range = new Range(this.YAxisStartValue, this.YAxisEndValue);

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only stores the limits. They reach the axis on the next PlotData call and bound the
        /// pull-back after a mouse-down zoom.
        /// </summary>
        public void SetXAxisScale(double minValue, double maxValue)
        {
            this.XAxisMaxValue = maxValue;
            this.XAxisMinValue = minValue;
        }

        /// <summary>
        /// Pads the data bounds by a tenth of the current Y span on each side and rounds to 2
        /// decimals. For example, a range of 0 to 10 and data from 2.3 to 7.5 give 1.3 to 8.5.
        /// Because the padding comes from the current range, it changes as the axis changes.
        /// </summary>
        private void CenterPlot(double startPoint, double endpoint)
        {
            if (isAutoScale)
            {
                double offsetRange = (this.GraphYAxis.Range.Maximum - this.GraphYAxis.Range.Minimum) / 10;

                startPoint = Math.Round(startPoint - offsetRange, 2);
                endpoint = Math.Round(endpoint + offsetRange, 2);

                // The auto-fitted range never starts below 0.
                if (startPoint < 0)
                {
                    startPoint = 0;
                }
                // If the end is not above the start, for example when all data is well below zero
                // and the start is clamped to 0, the axis is left as it was.
                if (startPoint < endpoint)
                {
                    try
                    {
                        this.GraphYAxis.Range = new Range(startPoint, endpoint);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Affects only points appended afterwards and the next marker format refresh; points
        /// already plotted keep their X values.
        /// </summary>
        public void SetFrequencyDivider(double divider)
        {
            FrequencyDivider = divider;
        }

        /// <summary>
        /// Chooses X label decimals from FrequencyDivider: 1e12 or more gives F12, 1e9 up to 1e12
        /// gives F9, 1e6 up to 1e9 gives F6, and 1 up to 1e6 gives F3. A divider below 1 keeps the
        /// F9 default. The gain-on-X plot always uses F3.
        /// </summary>
        private void SetMarkerDecimalPoints(Parameters.PlotType plotType)
        {
            if (plotType == Parameters.PlotType.UncVsDUTGain)
            {
                MarkerUpperUncertaintyPlot.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F3");
                MarkerNoiseFigurePlot.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F3");
                MarkerLowerUncertaintyPlot.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F3");
            }
            else
            {
                string markerFormat = "F9";
                if (FrequencyDivider >= 1e12)
                {
                    markerFormat = "F12";

                }
                else if (FrequencyDivider >= 1e9)
                {
                    markerFormat = "F9";
                }
                else if (FrequencyDivider >= 1e6)
                {
                    markerFormat = "F6";
                }
                else if (FrequencyDivider >= 1e3)
                {
                    markerFormat = "F3";
                }
                else if (FrequencyDivider >= 1)
                {
                    markerFormat = "F3";
                }

                MarkerUpperUncertaintyPlot.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, markerFormat);
                MarkerNoiseFigurePlot.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, markerFormat);
                MarkerLowerUncertaintyPlot.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, markerFormat);
            }

            // Y labels show three decimals for every plot type.
            MarkerUpperUncertaintyPlot.LabelYFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F3");
            MarkerNoiseFigurePlot.LabelYFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F3");
            MarkerLowerUncertaintyPlot.LabelYFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F3");
        }
    }
}
