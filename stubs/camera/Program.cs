// Stands in for an IP camera or video door phone that the configuration program's video test
// (be.cyladex.mjpg.Camera, opened from FormIPCamera) reads over HTTP: a still JPEG image, and an
// MJPEG stream (multipart/x-mixed-replace of JPEG frames). It draws its frames itself (a moving
// bar and the frame number), asks for the user and password it is given (HTTP Basic) and
// answers 401 otherwise. It listens on 127.0.0.1 only.
using System;
using System.Threading;

namespace Camera
{
    /// <summary>
    /// camera [--port PORT] [--user NAME] [--password PASSWORD]
    /// The port defaults to 8080, the login to admin / admin. Prints "camera ready" once the port
    /// listens, then serves until it is stopped: /video.mjpg (any path with "mjpg" in it) is the
    /// stream, any other path the still image.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string user = "admin";
            string password = "admin";
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port": port = int.Parse(value); i++; break;
                    case "--user": user = value; i++; break;
                    case "--password": password = value; i++; break;
                    default:
                        Console.Error.WriteLine("usage: camera [--port PORT] [--user NAME] [--password PASSWORD]");
                        return 2;
                }
            }

            var server = new CameraServer(user, password, new FrameDrawer(320, 240));
            server.Start(port);
            Console.WriteLine("camera: http://127.0.0.1:" + port + "/snapshot.jpg and http://127.0.0.1:" + port + "/video.mjpg, user " + user);
            Console.WriteLine("camera ready");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
