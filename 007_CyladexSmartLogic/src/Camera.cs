/*
 * Holds a camera's display name and its address parsed into a Uri, both read-only after
 * construction. The name stays "Camera" until the constructor assigns it.
 */
using System;
using System.IO;

namespace Cyladex.SmartLogic
{
    public class Camera
    {
        Uri mUrl;
        public string CameraName { get { return mName; } }
        public Uri Url { get { return mUrl;  } }

        string mName = "Camera";
        
        public Camera(string url, string name)
        {
            try
            {

                mName = name;
                mUrl = new Uri(url);
            }
            catch (IOException)
            { }
        }
    }
}
