/*
 * Exception that carries an Exceptions code with its message, so catchers can tell error kinds
 * apart by code.
 */
using System;

namespace Presenters
{
    public class InvalidOperationException:Exception
    {
        public Exceptions error;
        public String message;

        public InvalidOperationException(Exceptions error, String message)
            : base(message)
        {
            this.error = error;
            this.message = message;
        }
    }
}
