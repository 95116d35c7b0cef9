using System;
using System.Windows.Forms;
using SweepController;
using Parameters;
using Presenters;

namespace Graph
{
    /// <summary>
    /// View-side contract for the plot area. It mirrors IGraphPresenter member for member, so a
    /// change to one signature has to be made in both interfaces, or the presenter can no longer
    /// forward calls to the view. It is internal, so only this assembly can implement it.
    /// </summary>
    interface IGraph
    {
        /// <summary>
        /// Create Graph Control
        /// </summary>
        /// <param name="panel"></param>
        void CreateGraphControl(Panel panel);

        /// <summary>
        /// Plot Data
        /// </summary>
        /// <param name="plotDataList"></param>
        void PlotData(UncertaintyForFrequnecyStruct plotDataList);

        /// <summary>
        /// Plot Data
        /// </summary>
        /// <param name="plotDataList"></param>
        void PlotData(UncertaintyForGainStruct plotDataList);

        /// <summary>
        /// Plot Data
        /// </summary>
        /// <param name="plotDataList"></param>
        void PlotData(GainForFrequnecyStruct plotDataList);

        /// <summary>
        /// Graph Action
        /// </summary>
        /// <param name="actionType"></param>
        void GraphAction(NumericParameterPresenter.GuiActionEnum actionType, PlotType plotType);

        /// <summary>
        /// Clear Plot
        /// </summary>
        void ClearPlot();

        /// <summary>
        /// Set Axis Name
        /// </summary>
        /// <param name="XAxisName"></param>
        /// <param name="YAxisName"></param>
        void SetAxisName(string XAxisName, string YAxisName, string plotTypeName);

        /// <summary>
        /// Set Y Axis Scale
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endpoint"></param>
        void SetYAxisScale(double startPoint, double endpoint, bool isAutoScale);

        /// <summary>
        /// Set X Axis Scale
        /// </summary>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        void SetXAxisScale(double minValue, double maxValue);
        
        /// <summary>
        /// set frequncy divider
        /// </summary>
        /// <param name="divider"></param>
        void SetFrequencyDivider(double divider);
    }
}
