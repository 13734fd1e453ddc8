using System;

namespace be.cyladex.prosoft.Classes.cloud
{
    /// <summary>
    /// The cloud service refused a request or could not be reached; the message is the service's
    /// own ("Bad credentials" for a failed sign-in, "No device with that authentication" for
    /// device credentials it does not know), which the forms look for.
    /// </summary>
    public class CloudServiceException : Exception
    {
        public CloudServiceException(string message, int statusCode)
            : base(message)
        {
            StatusCode = statusCode;
        }

        /// <summary>
        /// The HTTP status of the answer; 0 when there was none.
        /// </summary>
        public int StatusCode { get; private set; }
    }
}
