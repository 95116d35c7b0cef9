/*
 * Event data holding a completion percentage in a public int field, stored without range checks.
 */
namespace SweepController
{
    using System;

    public class PercentageCompleteEventArgs : EventArgs
    {
        public int percentageComplete;

        public PercentageCompleteEventArgs(int percentageComplete)
        {
            this.percentageComplete = percentageComplete;
        }
    }
}
