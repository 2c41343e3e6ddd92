// Working replacement of MvvmCross 5.1's trace interface for building and running GarreRia off-device.
using System;

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Error
    }

    /// <summary>
    /// A trace sink; Mvx.Trace writes through the registered one.
    /// </summary>
    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);

        void Trace(MvxTraceLevel level, string tag, string message);

        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }
}
