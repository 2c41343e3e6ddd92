// Working replacement of MvvmCross 5.1's IoC exception for building and running GarreRia off-device.
using System;
using System.Globalization;

namespace MvvmCross.Platform.Exceptions
{
    /// <summary>
    /// Thrown when the container cannot resolve or construct a type.
    /// </summary>
    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string messageFormat, params object[] args)
            : base(string.Format(CultureInfo.InvariantCulture, messageFormat, args))
        {
        }

        public MvxIoCResolveException(Exception innerException, string messageFormat, params object[] args)
            : base(string.Format(CultureInfo.InvariantCulture, messageFormat, args), innerException)
        {
        }
    }
}
