/*
 * Sits between the user interface and the sweep controller, graph presenter, parameter set and
 * three file loaders, and turns each user action into calls on them. The constructor subscribes to
 * the sweep controller's progress and error events and re-raises both as this object's own events,
 * with progress converted to a percentage of the configured point count. Calculate validates
 * coupled parameters, clears the plot, sets axis names and ranges from the frequency range and
 * plot type, then starts the sweep and applies the Y scale. File loads and setup recall wrap any
 * failure in InvalidOperationException with the LoadedFileCurreptedError code.
 */
using System;
using System.Windows.Forms;
using Parameters;
using SweepController;
using GraphPresenter;
using FileOperations;
using Presenters;
using System.Data;
using static Presenters.NumericParameterPresenter;
namespace Presenters
{
    public class UserActionPresenter:IUserActionPresenter
    {
        SweepControllerManager sweepControllerManagerObj;
        IGraphPresenter graphPresenterObj;
        ParameterInstances parameterInstanceObj;
        /// <summary>
        /// These are the same loader objects whose tables and file names are read back through
        /// GetLoadFileData and FileName.
        /// </summary>
        S2PFile s2pFileObj;
        GainTXTFile gainTXTFileObj;
        NFFile nFTXTFileObj;
        public event PercentageCompleteEventDelegate PercentageCompleteEvent;
        public event ErrorEventDelegate ErrorEvent;
        public UserActionPresenter(SweepControllerManager sweepControllerManagerObj, IGraphPresenter graphPresenterObj, ParameterInstances parameterInstanceObj, S2PFile s2pFileObj, GainTXTFile gainTXTFileObj, NFFile nFTXTFileObj)
        {
            this.sweepControllerManagerObj = sweepControllerManagerObj;
            this.graphPresenterObj = graphPresenterObj;
            this.parameterInstanceObj = parameterInstanceObj;
            this.s2pFileObj = s2pFileObj;
            this.nFTXTFileObj = nFTXTFileObj;
            this.gainTXTFileObj = gainTXTFileObj;

            // The GUI can subscribe to this object rather than to the sweep controller; both
            // handlers forward the event with a new event args object.
            sweepControllerManagerObj.PercentageCompleteEvent += new SweepController.PercentageCompleteEventDelegate(sweepControllerManagerObj_StatusEvent);
            sweepControllerManagerObj.ErrorEvent += new SweepController.ErrorEventDelegate(sweepControllerManagerObj_ErrorEvent);
        }

        void sweepControllerManagerObj_ErrorEvent(object sender, SweepController.ErrorEventArgs e)
        {
            RaiseErrorEvent(e.errorMessage);
        }
        private void RaiseErrorEvent(String errorMessage)
        {
            // With no subscribers, the error is dropped silently.
            if (ErrorEvent != null)
            {
                SweepController.ErrorEventArgs errorEventArgs = new SweepController.ErrorEventArgs(errorMessage);
                ErrorEvent(this, errorEventArgs);
            }
        }
        void sweepControllerManagerObj_StatusEvent(object sender, SweepController.PercentageCompleteEventArgs e)
        {
            int percentageCompleteValue = e.percentageComplete;
            int totalNumberOfPoints = Convert.ToInt32(parameterInstanceObj.numberOfPoints.Value);
            // The incoming value is treated as a count of finished points and scaled by integer
            // division: 25 of 200 points gives 2500 / 200 = 12. A point count of zero throws
            // DivideByZeroException.
            percentageCompleteValue = (percentageCompleteValue * 100) / totalNumberOfPoints;
            RaisePercentageCompleteEvent(percentageCompleteValue);
        }
        private void RaisePercentageCompleteEvent(int percentageComplete)
        {
            if (PercentageCompleteEvent != null)
            {
                SweepController.PercentageCompleteEventArgs percentageCompleteEventArgs = new SweepController.PercentageCompleteEventArgs(percentageComplete);
                PercentageCompleteEvent(this, percentageCompleteEventArgs);
            }
        }
        #region publicmethods
        
        public void Calculate()
        {
            try
            {
                // Validation runs before ClearPlot, so a rejected input throws while the previous
                // plot is still shown.
                CheckCoupledParameterValues();
                graphPresenterObj.ClearPlot();
                SetGraphAxisParameters();
                sweepControllerManagerObj.StartSweep(parameterInstanceObj.selectedPlotType.Value);
                SetYAxisScale(parameterInstanceObj.scaleMin.Value, parameterInstanceObj.scaleMax.Value, parameterInstanceObj.isAutoScale.Value);
            }
            catch (Exception e)
            {
                // Rethrows any failure, including the InvalidOperationException from the checks,
                // to the caller.
                throw e;
            }
        }
        /// <summary>
        /// Restores the default frequency-sweep labels with GHz on the X axis and an auto-scaled Y
        /// range of 0 to 10, without touching the sweep controller.
        /// </summary>
        public void PresetGraph()
        {
            graphPresenterObj.ClearPlot();
            SetAxisName("Frequency (GHz)", "Noise Figure (dB)", "NF Uncertainty vs. Frequency (with 95% confidence level limit lines)");
            SetYAxisScale(0, 10, true);
        }
        private void CheckCoupledParameterValues()
        {
            // The frequency order check is skipped for UncVsDUTGain because that plot's X axis is
            // a fixed 0 to 40 gain range. Equal start and stop frequencies are rejected too.
            if ((parameterInstanceObj.selectedPlotType.Value != PlotType.UncVsDUTGain) && (parameterInstanceObj.startFrequency.Value >= parameterInstanceObj.stopFrequency.Value))
            {
                throw new InvalidOperationException(Exceptions.StartStopFreqError, "Start frequency should be less than stop frequency");
            }
            // Manual min and max are checked only when auto-scale is off; equal values are
            // rejected.
            if (!parameterInstanceObj.isAutoScale.Value)
            {
                if (parameterInstanceObj.scaleMax.Value <= parameterInstanceObj.scaleMin.Value)
                {
                    throw new InvalidOperationException(Exceptions.AutoScaleMinMaxError, "Scale max value should be greater than min value");
                }
            }
        }
        public void SetAxisName(String XAxisName, String YAxisName, String plotTypeName)
        {
            graphPresenterObj.SetAxisName(XAxisName, YAxisName, plotTypeName);
        }
        public void SetYAxisScale(double startPoint, double endpoint, bool isAutoScale)
        {
            graphPresenterObj.SetYAxisScale(startPoint, endpoint, isAutoScale);
        }
        public void CreateGraphControl(Panel panel)
        {
            graphPresenterObj.CreateGraphControl(panel);
        }
        public void GraphAction(GuiActionEnum actionType)
        {
            // Passes the current plot type along with the action.
            graphPresenterObj.GraphAction(actionType, parameterInstanceObj.selectedPlotType.Value);
        }
        public void AbortChildThread()
        {
            sweepControllerManagerObj.StopSweep();
        }
        public void readS2PFile(String fileName)
        {
            try
            {
                s2pFileObj.readS2PFile(fileName);
            }
            catch (Exception e)
            {
                // Any failure from the loader, including spline construction, reaches the caller
                // with the LoadedFileCurreptedError code and the loader's message.
                throw new InvalidOperationException(Exceptions.LoadedFileCurreptedError, e.Message);
            }
             
        }
        public void readGainTXTFile(String fileName)
        {
            try
            {
                gainTXTFileObj.readGainTXTFile(fileName);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(Exceptions.LoadedFileCurreptedError, e.Message);
            }
        }
        public void readNFTXTFile(String fileName)
        {
            try
            {
                nFTXTFileObj.readNFFile(fileName);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(Exceptions.LoadedFileCurreptedError, e.Message);
            }
        }
        /// <summary>
        /// Unlisted file types give "None", the same text the loaders hold before their first
        /// successful load.
        /// </summary>
        public string FileName(FileType filetype)
        {
            switch (filetype)
            {
                case FileType.SParameter:
                    return s2pFileObj.FileName;
                case FileType.NF:
                    return nFTXTFileObj.FileName;
                case FileType.Gain:
                    return gainTXTFileObj.FileName;
            }
            return "None";
        }
        public void SaveUncertaintyData(String fileName, TextFileType fileType)
        {
            SaveUncertaintyDataToFile saveUncertaintyDataToFile = new SaveUncertaintyDataToFile();
            // The plot type decides which data is fetched and which writer is used; any other plot
            // type writes nothing.
            switch (parameterInstanceObj.selectedPlotType.Value)
            {
                case PlotType.UncVsFreq:
                    UncertaintyForFrequnecyStruct uncertaintyForFrequnecyValue = sweepControllerManagerObj.GetSweepUncertaintyFrequnecyData();
                    saveUncertaintyDataToFile.SaveUncertaintyDataForFrequencySweep(fileName, uncertaintyForFrequnecyValue, fileType);
                    break;
                case PlotType.UncVsDUTGain:
                    UncertaintyForGainStruct uncertaintyForGainValue = sweepControllerManagerObj.GetSweepGainData();
                    saveUncertaintyDataToFile.SaveUncertaintyDataForGainSweep(fileName, uncertaintyForGainValue, fileType);
                    break;
                case PlotType.RCVRGainForUNVVsFreq:
                    GainForFrequnecyStruct rCVRGainForFrequnecyValue = sweepControllerManagerObj.GetSweepGainFrequnecyData();
                    saveUncertaintyDataToFile.SaveReceiverGainDataForFrequencySweep(fileName, rCVRGainForFrequnecyValue, fileType);
                    break;
            }
        }
        public DataTable GetLoadFileData(FileType fileType)
        {
            DataTable returnDatatable;
            // Any type other than SParameter or Gain falls through to the noise figure table.
            if (fileType == FileType.SParameter)
            {
                // The loader's own table object is returned. Each later load clears and refills
                // that same object, so a caller holding it sees the new data.
                returnDatatable = s2pFileObj.LoadedDataTable;
            }
            else if (fileType == FileType.Gain)
            {
                returnDatatable = gainTXTFileObj.LoadedDataTable;
            }
            else
            {
                returnDatatable = nFTXTFileObj.LoadedDataTable;
            }
            return returnDatatable;
        }
        public void SaveSetUp(String fileName)
        {
            // Unlike RecallSetUp, a failure here is not wrapped.
            SaveSetupInToXMLFile.SaveSetUp(fileName,parameterInstanceObj);
        }
        public void RecallSetUp(String fileName)
        {
            try
            {
                SaveSetupInToXMLFile.RecallSetUp(fileName, parameterInstanceObj);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(Exceptions.LoadedFileCurreptedError, e.Message);
            }
        }
        public void DefaultAllParameters()
        {
            parameterInstanceObj.DefaultAllParameters();
            sweepControllerManagerObj.ClearSweepDataVariables();
        }
        #endregion
        #region privateMethods
        /// <summary>
        /// Chooses a display unit from the stop frequency, then sets the axis names and X range for
        /// the current plot type.
        /// </summary>
        private void SetGraphAxisParameters()
        {
            String freqUnit = "GHz";
            String xAxisName=String.Empty;
            double freqDividerValue = 1e9;
            double stopFreq = parameterInstanceObj.stopFrequency.Value;
            double startFreq = parameterInstanceObj.startFrequency.Value;

            stopFreq = Library.Units.FrequencyUnits.ToHz(stopFreq);
            // ToHz divides by 1000, turning values held in the FrequencyUnits base of millihertz
            // into hertz for the unit thresholds below.
            startFreq = Library.Units.FrequencyUnits.ToHz(startFreq);

            // Picks the largest unit not above the stop frequency: a stop of 2.5e9 Hz gives GHz
            // with divider 1e9, so the axis ends at 2.5. A stop below 1e-12 Hz, including zero or
            // a negative value, matches no branch and keeps the GHz defaults.
            if (stopFreq >= 1e12)
            {
                freqUnit = "THz";
                freqDividerValue = 1e12;
            }            
            else if (stopFreq >= 1e9)
            {
                freqUnit = "GHz";
                freqDividerValue = 1e9;
            }
            else if (stopFreq >= 1e6)
            {
                freqUnit = "MHz";
                freqDividerValue = 1e6;
            }
            else if (stopFreq >= 1e3)
            {
                freqUnit = "kHz";
                freqDividerValue = 1e3;
            }
            else if (stopFreq >= 1)
            {
                freqUnit = "Hz";
                freqDividerValue = 1;
            }
            else if (stopFreq >= 1e-3)
            {
                freqUnit = "mHz";
                freqDividerValue = 1e-3;
            }
            else if (stopFreq >= 1e-6)
            {
                freqUnit = "uHz";
                freqDividerValue = 1e-6;
            }
            else if (stopFreq >= 1e-9)
            {
                freqUnit = "nHz";
                freqDividerValue = 1e-9;
            }
            else if (stopFreq >= 1e-12)
            {
                freqUnit = "PHz";
                freqDividerValue = 1e-12;
            }

            switch (parameterInstanceObj.selectedPlotType.Value)
            {
                case PlotType.UncVsFreq:
                    // The start frequency uses the unit chosen from the stop frequency, so a 500
                    // MHz to 2 GHz sweep shows as 0.5 to 2 GHz.
                    xAxisName = "Frequency (" + freqUnit + " )";
                    SetAxisName(xAxisName, "Noise Figure (dB)", "NF Uncertainty vs. Frequency (with 95% confidence level limit lines)");
                    graphPresenterObj.SetXAxisScale(startFreq / freqDividerValue, stopFreq / freqDividerValue);
                    // The same divider used for the axis limits is passed to the graph presenter.
                    graphPresenterObj.SetFrequencyDivider(freqDividerValue);
                    break;
                case PlotType.UncVsDUTGain:
                    SetAxisName("DUT Gain (dB)", "Noise Figure (dB)", "NF Uncertainty vs. DUT Gain (with 95% confidence level limit lines)");
                    // The gain sweep uses a fixed 0 to 40 X range whatever the frequency
                    // parameters are.
                    graphPresenterObj.SetXAxisScale(0, 40);
                    break;
                case PlotType.RCVRGainForUNVVsFreq:
                    xAxisName = "Frequency (" + freqUnit + " )";
                    SetAxisName(xAxisName, "Receiver Gain (dB)", "Receiver Gain vs. Frequency");
                    graphPresenterObj.SetXAxisScale(startFreq / freqDividerValue, stopFreq / freqDividerValue);
                    graphPresenterObj.SetFrequencyDivider(freqDividerValue);
                    break;
            }
        }
        #endregion
    }
}
