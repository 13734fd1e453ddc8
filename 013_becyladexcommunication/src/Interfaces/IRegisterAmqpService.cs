using System.Threading.Tasks;

namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// Lets a device (this program) send messages to the central units of an installation over the
    /// cloud's message broker.
    /// </summary>
    public interface IRegisterAmqpService
    {
        /// <summary>
        /// Registers the device with the broker for the installation; done before each request.
        /// </summary>
        Task RegisterAsync(long installationId, long deviceId);
    }
}
