/*
 * Runs a parameter sweep on a background thread and relays its progress and errors to callers. The
 * constructor builds one SweepProcessor from the parameter getters and graph presenter and
 * subscribes to its progress and error events. The handlers re-raise each one as this class's own
 * event with this object as sender, so listeners never see the processor. StartSweep picks the
 * processor method by plot type and starts it on a new thread, and StopSweep aborts that thread.
 * The data getters and ClearSweepDataVariables pass straight through to the processor's stored
 * results.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Design;
using GraphPresenter;
using Parameters;

namespace SweepController
{
    public class SweepControllerManager:ISweepController
    {
        private SweepProcessor sweepProcessorObj;
        /// <summary>
        /// Holds only the thread from the latest StartSweep; starting again overwrites it, so
        /// StopSweep can reach just the most recent sweep.
        /// </summary>
        private Thread TheThread;
        
        public event PercentageCompleteEventDelegate PercentageCompleteEvent;
        public event ErrorEventDelegate ErrorEvent;
        
        public SweepControllerManager(ParameterGetters ParameterGettersPointer, IGraphPresenter GraphPresenterObj)
        {
            sweepProcessorObj = new SweepProcessor(ParameterGettersPointer, GraphPresenterObj);
            sweepProcessorObj.PercentageCompleteEvent += new SweepProcessor.PercentageCompleteEventDelegate(PercentageCompleteEventHandler);
            sweepProcessorObj.ErrorEvent += new SweepProcessor.ErrorEventDelegate(sweepProcessorObj_ErrorEvent);
        }

        private void sweepProcessorObj_ErrorEvent(object sender, ErrorEventArgs e)
        {
            RaiseErrorMessageEvent(e.errorMessage);
        }

        private void RaiseErrorMessageEvent(string errorMessage)
        {
            // Copying the delegate first means a listener unsubscribing between the null check and
            // the call cannot leave a null to invoke.
            ErrorEventDelegate handler = ErrorEvent;
            if (handler != null)
            {
                ErrorEventArgs args = new ErrorEventArgs(errorMessage);
                handler(this, args);
            }
        }


        private void PercentageCompleteEventHandler(object sender, PercentageCompleteEventArgs e)
        {
            RaisePercentageCompleteEvent(e.percentageComplete);
        }

        private void RaisePercentageCompleteEvent(int percentageComplete)
        {
            PercentageCompleteEventDelegate handler = PercentageCompleteEvent;
            if (handler != null)
            {
                PercentageCompleteEventArgs args = new PercentageCompleteEventArgs(percentageComplete);
                handler(this, args);
            }
        }

        /// <summary>
        /// UncVsFreq and UncVsDUTGain each choose their own sweep, and any other plot type falls
        /// through to the gain-versus-frequency sweep. The thread is not joined, so this returns as
        /// soon as the sweep has started.
        /// </summary>
        public void StartSweep(PlotType plotType)
        {
            try
            {
                if (plotType == PlotType.UncVsFreq)
                {
                    TheThread = new Thread(sweepProcessorObj.SweepUncertaintyFrequnecy);
                    // Spins until the new thread has started, so StopSweep called right after
                    // this returns has a started thread to abort, even one that has already ended.
                    TheThread.Start();
                    while ((TheThread.ThreadState & ThreadState.Unstarted) != 0);
                }

                else if (plotType == PlotType.UncVsDUTGain)
                {
                    TheThread = new Thread(sweepProcessorObj.SweepGain);

                    TheThread.Start();
                    while ((TheThread.ThreadState & ThreadState.Unstarted) != 0);
                }
                else
                {
                    TheThread = new Thread(sweepProcessorObj.SweepGainFrequnecy);

                    TheThread.Start();
                    while ((TheThread.ThreadState & ThreadState.Unstarted) != 0);
                }
            }
            catch (ObjectDisposedException) { TheThread.Abort(); } 
            catch (System.Exception) { }
            
        }
        /// <summary>
        /// Does nothing before the first StartSweep; after that TheThread stays set, so a later
        /// call aborts the same thread again.
        /// </summary>
        public void StopSweep()
        {
            if (TheThread != null)
            {
                TheThread.Abort();
                // Waits at most half a second for the aborted thread to finish, then returns
                // whether or not it has ended.
                TheThread.Join(500);
            }
         
        }

        public UncertaintyForFrequnecyStruct GetSweepUncertaintyFrequnecyData()
        {
            return sweepProcessorObj.GetSweepUncertaintyFrequnecyData();
        }

        public UncertaintyForGainStruct GetSweepGainData()
        {
            return sweepProcessorObj.GetSweepGainData();
        }

        public GainForFrequnecyStruct GetSweepGainFrequnecyData()
        {
            return sweepProcessorObj.GetSweepGainFrequnecyData();
        }

        public void ClearSweepDataVariables()
        {
            sweepProcessorObj.ClearSweepDataVaribles();
        }
    }
}
