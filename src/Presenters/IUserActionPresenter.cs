using System.Linq;
using System.Windows.Forms;
using System.Data;

using Parameters;
using LoadFile;
using SweepController;
using FileOperations;

namespace Presenters
{
    public enum FileType { SParameter, Gain, NF }

    /// <summary>
    /// Error kinds reported through ErrorEvent. Keep any new member in step with the checks that
    /// raise it.
    /// </summary>
    public enum Exceptions { StartStopFreqError, AutoScaleMinMaxError, LoadedFileCurreptedError }
    /// <summary>
    /// Shares its name with the delegate in SweepController but is a distinct type, so a handler
    /// for one cannot be attached to the other without being wrapped.
    /// </summary>
    public delegate void PercentageCompleteEventDelegate(object sender, SweepController.PercentageCompleteEventArgs e);
    public delegate void ErrorEventDelegate(object sender, SweepController.ErrorEventArgs e);

    /// <summary>
    /// user action presenter interface
    /// </summary>
    interface IUserActionPresenter
    {

        /// <summary>
        /// param1: samplepointscounter  in numerical order
        /// </summary>
        event PercentageCompleteEventDelegate PercentageCompleteEvent;

        /// <summary>
        /// event when user doesn't enter  stop frequnecy < start frequnecy while Frequnecy sweeping
        /// and maxvalue < minvalue in autoscale
        /// </summary>
        event ErrorEventDelegate ErrorEvent;
        
        
        
        /// <summary>
        /// Runs the sweep for the selected plot type. Progress arrives through
        /// PercentageCompleteEvent, which may be raised from a worker thread, so UI handlers need
        /// to marshal back to the UI thread.
        /// </summary>
        void Calculate();

        /// <summary>
        /// preset graph to initial settings
        /// </summary>
        void PresetGraph();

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
        /// creates graph control
        /// </summary>
        /// <param name="panel"></param>
        void CreateGraphControl(Panel panel);

        /// <summary>
        /// do the graph action like clear, zoom, autoscale etc
        /// </summary>
        /// <param name="actionType"></param>
        void GraphAction(NumericParameterPresenter.GuiActionEnum actionType);

        /// <summary>
        /// abort the child thread while closing the application
        /// </summary>
        void AbortChildThread();

        /// <summary>
        /// read the plot data from 2 port file
        /// </summary>
        /// <param name="fileName"></param>
        void readS2PFile(string fileName);

        /// <summary>
        /// read the gain txt file
        /// </summary>
        /// <param name="fileName"></param>
        void readGainTXTFile(string fileName);

        /// <summary>
        /// read the Noise figure txt file
        /// </summary>
        /// <param name="fileName"></param>
        void readNFTXTFile(string fileName);

        /// <summary>
        /// returns the name of last loaded file
        /// </summary>
        /// <param name="filetype"></param>
        /// <returns></returns>
        string FileName(FileType filetype);

        /// <summary>
        /// to SaveData to file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileType"></param>
        void SaveUncertaintyData(string fileName, TextFileType fileType);

        /// <summary>
        /// returns the data in DataTable format ready to be saved
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        DataTable GetLoadFileData(FileType fileType);
        
        /// <summary>
        /// saves the current setup value to new setup file
        /// </summary>
        /// <param name="fileName"></param>
        void SaveSetUp(string fileName);

        /// <summary>
        /// recalls the setUp from the SetUpfile
        /// </summary>
        /// <param name="fileName"></param>
        void RecallSetUp(string fileName);

        /// <summary>
        /// default all Setup parameters and data loaded
        /// </summary>
        void DefaultAllParameters();
    }
}
