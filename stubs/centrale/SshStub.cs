// Stands in for the SSH server of a central unit (its sshd with scp and the unit's shell scripts),
// which the configuration program reaches through SSH.NET (013_becyladexcommunication): the transmit,
// receive and SD card requests of CentraleConnection and the log collection of CentralUnitLogService.
// It listens on 127.0.0.1 only and maps every remote path into its root folder.
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.DevTunnels.Ssh;
using Microsoft.DevTunnels.Ssh.Algorithms;
using Microsoft.DevTunnels.Ssh.Events;
using Microsoft.DevTunnels.Ssh.Messages;

namespace Centrale
{
    /// <summary>
    /// The SSH side of the stand-in central unit. A client signs in with the password the program
    /// derives from the unit's serial number (CentralUnit.GetPassword: Base64 of the SHA-1 of the
    /// ASCII serial), under any user name; it may then run the commands of StubShell, scp among
    /// them.
    /// </summary>
    public static class SshStub
    {
        private static TcpListener sListener;

        /// <summary>
        /// Binds 127.0.0.1:port before it returns; sessions are served on background tasks for as
        /// long as the process lives.
        /// </summary>
        public static void Start(int port, string rootDir, string serialNumber)
        {
            string password = GetPassword(serialNumber);
            var shell = new StubShell(new StubRoot(rootDir), serialNumber);
            // An ECDSA host key: this server library writes an RSA key's blob under the signature name
            // (rsa-sha2-512) where SSH.NET expects ssh-rsa.
            var config = new SshSessionConfiguration();
            config.PublicKeyAlgorithms.Clear();
            config.PublicKeyAlgorithms.Add(SshAlgorithms.PublicKey.ECDsaSha2Nistp256);
            IKeyPair hostKey = SshAlgorithms.PublicKey.ECDsaSha2Nistp256.GenerateKeyPair();
            var trace = new TraceSource("centrale-ssh", SourceLevels.Off);

            sListener = new TcpListener(IPAddress.Loopback, port);
            sListener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await sListener.AcceptTcpClientAsync();
                    _ = Task.Run(() => ServeAsync(client, config, hostKey, password, shell, trace));
                }
            });
        }

        /// <summary>
        /// The password the configuration program uses for a unit with this serial number.
        /// </summary>
        public static string GetPassword(string serialNumber)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(serialNumber ?? "")));
            }
        }

        private static async Task ServeAsync(TcpClient client, SshSessionConfiguration config, IKeyPair hostKey, string password, StubShell shell, TraceSource trace)
        {
            var session = new SshServerSession(config, trace);
            session.Credentials = new SshServerCredentials(hostKey);
            session.Authenticating += (sender, e) =>
            {
                if (e.AuthenticationType == SshAuthenticationType.ClientPassword && e.Password == password)
                    e.AuthenticationTask = Task.FromResult(new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, e.Username ?? "") }, "password")));
            };
            session.ChannelOpening += (sender, e) =>
            {
                SshChannel channel = e.Channel;
                channel.Request += (s, r) => OnChannelRequest(channel, r, shell);
            };
            session.Closed += (sender, e) => client.Dispose();
            try
            {
                await session.ConnectAsync(client.GetStream(), CancellationToken.None);
            }
            catch (Exception)
            {
                session.Dispose();
                client.Dispose();
            }
        }

        /// <summary>
        /// Accepts "exec" requests only; the command runs once the reply to the request is sent.
        /// </summary>
        private static void OnChannelRequest(SshChannel channel, SshRequestEventArgs<ChannelRequestMessage> e, StubShell shell)
        {
            if (e.RequestType != ChannelRequestTypes.Command)
                return;
            string command = e.Request.ConvertTo<CommandRequestMessage>().Command;
            e.IsAuthorized = true;
            e.ResponseContinuation = (response) =>
            {
                _ = Task.Run(() => RunAsync(channel, command, shell));
                return Task.CompletedTask;
            };
        }

        private static async Task RunAsync(SshChannel channel, string command, StubShell shell)
        {
            var stream = new SshStream(channel);
            uint exitStatus;
            try
            {
                exitStatus = (uint)shell.Run(command, stream);
            }
            catch (Exception ex)
            {
                // The channel carries no separate error stream here: messages go to the output.
                byte[] message = Encoding.UTF8.GetBytes("sh: " + ex.Message + "\n");
                await stream.WriteAsync(message, 0, message.Length);
                exitStatus = 1;
            }
            try
            {
                await stream.FlushAsync();
                await channel.CloseAsync(exitStatus, CancellationToken.None);
            }
            catch (Exception)
            {
            }
        }
    }
}
