/*
 * Gives the presentation layer one object for drawing sweep results: it builds a single
 * Graph.Graph when constructed and forwards each call to it with the same arguments.
 * CreateGraphControl hands over the WinForms panel that will host the graph. The three PlotData
 * overloads are chosen at compile time by the type of result structure passed in.
 */
using Graph;
using Parameters;
using SweepController;
using System.Windows.Forms;
using Presenters;


namespace GraphPresenter
{
    public class GraphPresenter:IGraphPresenter
    {
        #region Members declaration
        public Form mainFormObj;

        // Declaration of internal objects
        private Graph.Graph graphObj;
        #endregion
        
        #region Functions imlpementation

        public GraphPresenter()
        {
            // The presenter keeps this one graph for its whole life and never replaces it, so
            // every call below acts on the same graph state.
            graphObj = new Graph.Graph();
        }

        public void CreateGraphControl(Panel panel)
        {
            graphObj.CreateGraphControl(panel);
        }


        public void PlotData(UncertaintyForFrequnecyStruct plotDataList)
        {
            graphObj.PlotData(plotDataList);
        }

        public void PlotData(UncertaintyForGainStruct plotDataList)
        {
            graphObj.PlotData(plotDataList);
        }

        public void PlotData(GainForFrequnecyStruct plotDataList)
        {
            graphObj.PlotData(plotDataList);
        }

        public void GraphAction(NumericParameterPresenter.GuiActionEnum actionType, PlotType plotType)
        {
            graphObj.GraphAction(actionType, plotType);
        }


        public void ClearPlot()
        {
            graphObj.ClearPlot();
        }

        public void SetAxisName(string XAxisName, string YAxisName, string plotTypeName)
        {
            graphObj.SetAxisName(XAxisName, YAxisName, plotTypeName);
        }

        public void SetYAxisScale(double startPoint, double endpoint, bool isAutoScale)
        {
            graphObj.SetYAxisScale(startPoint, endpoint, isAutoScale);
        }

        public void SetXAxisScale(double minValue, double maxValue)
        {
            graphObj.SetXAxisScale(minValue, maxValue);
        }

        /// <summary>
        /// The divider is passed through untouched; zero or negative values are not checked here.
        /// </summary>
        public void SetFrequencyDivider(double divider)
        {
            graphObj.SetFrequencyDivider(divider);
        }
        #endregion
    }
}
