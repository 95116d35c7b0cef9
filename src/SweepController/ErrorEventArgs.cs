/*
 * Event data carrying one error message, exposed as a public writable field.
 */
namespace SweepController
{
    using System;

    public class ErrorEventArgs : EventArgs
    {
        public string errorMessage;

        public ErrorEventArgs(string errorMessage)
        {
            this.errorMessage = errorMessage;
        }
    }
}
