/*
 * Implements the MvvmCross trace sink with overloads that output nothing; the formatted overload
 * wraps its work in a try and, on FormatException, re-traces an error naming the level and
 * message.
 */
using MvvmCross.Platform.Platform;
using System;

namespace GarreRia.Droid
{
    public class DebugTrace : IMvxTrace
    {
        public void Trace (MvxTraceLevel level, string tag, Func<string> message)
        {
        }
        public void Trace (MvxTraceLevel level, string tag, string message)
        {
        }
        public void Trace (MvxTraceLevel level, string tag, string message, params object[] args)
        {
            try {
            }
            catch (FormatException) {
                Trace(MvxTraceLevel.Error,
                    tag,
                    "Exception during trace of {0} {1}",
                    level, message);
            }
        }
    }
}
