// Stand-in of Plugin.Fingerprint's abstractions for running GarreRia off-device: plain, the members GarreRia calls only.
using System.Threading.Tasks;

namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }

    public class AuthenticationRequestConfiguration
    {
        /// <summary>
        /// This stub drops the reason, unlike Plugin.Fingerprint, which keeps it in the
        /// configuration's Reason property.
        /// </summary>
        public AuthenticationRequestConfiguration(string reason)
        {
        }

        public string CancelTitle { get; set; }
    }

    public enum FingerprintAuthenticationResultStatus
    {
        Succeeded,
        FallbackRequested,
        Failed,
        Canceled,
        TooManyAttempts
    }

    public class FingerprintAuthenticationResult
    {
        public FingerprintAuthenticationResultStatus Status { get; set; }
    }
}
