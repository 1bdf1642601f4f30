// Stands in for Plugin.Fingerprint (the device's fingerprint sensor). The sensor has no finger enrolled,
// so it is not available and authenticates nobody, until the start or a test calls
// CrossFingerprint.Enrol(); then every request is authenticated. Unenrol() takes the finger away again.
using System.Threading;
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint.Abstractions
{
    public enum AuthenticationType
    {
        None,
        Fingerprint,
        Face
    }

    public enum FingerprintAuthenticationResultStatus
    {
        Unknown,
        Succeeded,
        FallbackRequested,
        Failed,
        Canceled,
        TooManyAttempts,
        UnknownError,
        NotAvailable
    }

    public class FingerprintAuthenticationResult
    {
        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
        public FingerprintAuthenticationResultStatus Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
        public string CancelTitle { get; set; }
        public string FallbackTitle { get; set; }
        public bool AllowAlternativeAuthentication { get; set; }
    }

    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default);
        Task<AuthenticationType> GetAuthenticationTypeAsync();
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new FingerprintSensor();

        /// <summary>Whether a finger is enrolled on the device.</summary>
        public static bool IsEnrolled { get; private set; }

        public static void Enrol() => IsEnrolled = true;

        public static void Unenrol() => IsEnrolled = false;

        class FingerprintSensor : IFingerprint
        {
            /// <summary>
            /// The argument is ignored and only the enrolled flag counts, while the plugin also
            /// accepts the device's PIN or pattern when it is true.
            /// </summary>
            public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(IsEnrolled);

            /// <summary>
            /// No prompt is shown and the configuration is ignored, so the result is ready at once,
            /// while the plugin shows the system dialog and waits for the user.
            /// </summary>
            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default)
            {
                var result = new FingerprintAuthenticationResult();
                if (cancellationToken.IsCancellationRequested)
                    result.Status = FingerprintAuthenticationResultStatus.Canceled;
                else if (IsEnrolled)
                    result.Status = FingerprintAuthenticationResultStatus.Succeeded;
                else
                {
                    result.Status = FingerprintAuthenticationResultStatus.NotAvailable;
                    result.ErrorMessage = "No fingerprint is enrolled on this device.";
                }
                return Task.FromResult(result);
            }

            public Task<AuthenticationType> GetAuthenticationTypeAsync() =>
                Task.FromResult(IsEnrolled ? AuthenticationType.Fingerprint : AuthenticationType.None);
        }
    }
}
