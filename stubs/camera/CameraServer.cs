// Part of the stand-in IP camera (see Program.cs): its HTTP server on 127.0.0.1, which asks for
// the camera's login and serves the still image or the MJPEG stream.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Camera
{
    /// <summary>
    /// A small HTTP/1.0-style server: one request a connection, answered and closed (the stream
    /// runs until the viewer closes it).
    /// </summary>
    public sealed class CameraServer
    {
        private const string Boundary = "cameraframe";
        private const int FrameIntervalMs = 100;

        private readonly string mExpectedAuthorization;
        private readonly FrameDrawer mDrawer;
        private TcpListener mListener;

        public CameraServer(string user, string password, FrameDrawer drawer)
        {
            mExpectedAuthorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            mDrawer = drawer;
        }

        public void Start(int port)
        {
            mListener = new TcpListener(IPAddress.Loopback, port);
            mListener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "accept" }.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client = mListener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true, Name = "client" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string path;
                    Dictionary<string, string> headers;
                    if (!ReadRequest(stream, out path, out headers))
                        return;
                    string authorization;
                    headers.TryGetValue("authorization", out authorization);
                    if (authorization == null || authorization.Trim() != mExpectedAuthorization)
                    {
                        Console.WriteLine("camera: " + path + " 401");
                        WriteHead(stream, "401 Unauthorized", "text/plain", 0, "WWW-Authenticate: Basic realm=\"camera\"\r\n");
                        return;
                    }
                    if (path.IndexOf("mjpg", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        Console.WriteLine("camera: " + path + " 200 stream");
                        ServeStream(stream);
                    }
                    else
                    {
                        Console.WriteLine("camera: " + path + " 200 still");
                        byte[] frame = mDrawer.NextFrame();
                        WriteHead(stream, "200 OK", "image/jpeg", frame.Length, "");
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (IOException)
                {
                    // The viewer went away.
                }
            }
        }

        private void ServeStream(NetworkStream stream)
        {
            WriteHead(stream, "200 OK", "multipart/x-mixed-replace; boundary=" + Boundary, -1, "");
            while (true)
            {
                byte[] frame = mDrawer.NextFrame();
                byte[] part = Encoding.ASCII.GetBytes("--" + Boundary + "\r\nContent-Type: image/jpeg\r\nContent-Length: " + frame.Length + "\r\n\r\n");
                stream.Write(part, 0, part.Length);
                stream.Write(frame, 0, frame.Length);
                stream.Write(new byte[] { 13, 10 }, 0, 2);
                stream.Flush();
                Thread.Sleep(FrameIntervalMs);
            }
        }

        /// <summary>
        /// Reads the request line and headers; false when the connection closes first.
        /// </summary>
        private static bool ReadRequest(Stream stream, out string path, out Dictionary<string, string> headers)
        {
            path = null;
            headers = new Dictionary<string, string>();
            string requestLine = ReadLine(stream);
            if (string.IsNullOrEmpty(requestLine))
                return false;
            string[] parts = requestLine.Split(' ');
            path = parts.Length > 1 ? parts[1] : "/";
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    headers[line.Substring(0, colon).Trim().ToLowerInvariant()] = line.Substring(colon + 1).Trim();
            }
            return line != null;
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                    return line.ToString().TrimEnd('\r');
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }

        private static void WriteHead(Stream stream, string status, string contentType, int contentLength, string extraHeaders)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "\r\n"
                + (contentLength >= 0 ? "Content-Length: " + contentLength + "\r\n" : "")
                + "Cache-Control: no-cache\r\nConnection: close\r\n" + extraHeaders + "\r\n";
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
