// Stand-in of Plugin.Fingerprint's entry point for running GarreRia off-device: plain, the device has no sensor.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new NoSensorFingerprint();

        /// <summary>
        /// Reports no sensor: every authentication fails.
        /// </summary>
        private class NoSensorFingerprint : IFingerprint
        {
            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig)
            {
                return Task.FromResult(new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.Failed });
            }
        }
    }
}
