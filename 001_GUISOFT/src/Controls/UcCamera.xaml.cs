/*
 * Shows live pictures from a network camera fetched over HTTP. setUCCamera stores the URL,
 * credentials and codec. Start then runs a worker thread that either polls single JPEG images
 * (codec 0) or reads one continuous MJPEG stream (codec 1); other codecs start nothing. Each
 * decoded picture becomes a frozen ImageBrush set on mImage through the dispatcher, and failures
 * are written to mError before a retry after 2.5 seconds. Stop clears the shared mRunning flag,
 * interrupts the worker, can wait for it, and clears the picture.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Runtime.InteropServices;
using System.Net;
using System;
using System.Text;
using System.Windows.Media;
using be.cyladex.logger;
using System.IO;
using System.Drawing;
using System.Windows.Threading;
using System.Windows.Interop;
using GUISOFT.converters;

namespace GUISOFT.Controls
{
    public partial class UcCamera : UserControl
    {
        // User name on webserver.
        protected string mUserName;
        // User password on webserver.
        protected string mPasswoord;
        // Used codec
        protected int mVideoCodec;
        private long counter;
        // url of snapshot over http
        protected string mUrl;


        /// <summary>
        /// Frees the GDI bitmap handle returned by Bitmap.GetHbitmap, which the managed Bitmap does
        /// not release on its own.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr handle);

        public UcCamera()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the settings. A worker that is already running keeps the values it has, and
        /// Start must be called to use the new ones.
        /// </summary>
        public void setUCCamera(string target, string user, string pass, int codec)
        {
            mUserName = user;
            mPasswoord = pass;
            mUrl = target;
            mVideoCodec = codec;
        }

        /// <summary>
        /// Set to true when a worker starts and to false by Stop. Both workers check it between
        /// blocking steps and after every interrupt to decide whether to exit.
        /// </summary>
        private bool mRunning = false;
        Thread mThread = null;
        /// <summary>
        /// Taken together with the type-wide lock while the JPEG worker builds its request.
        /// </summary>
        private object _syncRoot = new object();

        /// <summary>
        /// Returns false for a null, empty or whitespace-only URL, and true otherwise.
        /// </summary>
        public bool HasCamera()
        {
            if( mUrl == null || mUrl.Trim().Equals(""))
                return false;
            return true;
        }

        /// <summary>
        /// The codec chooses the worker; for example, codec 1 while stopped starts the MJPEG
        /// thread. The URL is logged even when a worker is already running, but no second thread is
        /// created.
        /// </summary>
        public void Start()
        {
            if (mVideoCodec == 0)
            {
                TTLogger.Log("Starting camera URL = " + mUrl);
                if (!mRunning)
                    StartJPEGThread();
            }else if (mVideoCodec == 1)
            {
                TTLogger.Log("Starting camera URL = " + mUrl);
                if( !mRunning )
                    StartMJPEGThread();
            }else
            {
                // Don't know the codec. do nothing
            }

        }

        private void StartJPEGThread()
        {
            // The guard is repeated here so that a direct call cannot start a second worker.
            if (!mRunning)
            {
                mRunning = true;
                mThread = new Thread(JPEGWorkerThread);
                mThread.Name = "JPEG Camera Thread";
                mThread.Start();
            }
        }

        private void StartMJPEGThread()
        {
            if (!mRunning)
            {
                mRunning = true;
                mThread = new Thread(MJPEGWorkerThread);
                mThread.Name = "MJPEG Camera Thread";
                mThread.Start();
            }
        }

        public void Stop(bool waitforJoin)
        {
            // The flag is cleared before the interrupt, so the woken worker finds mRunning false
            // and returns instead of retrying.
            mRunning = false;
            if (mThread != null && mThread.IsAlive)
            {
                this.mThread.Interrupt();
                if (waitforJoin)
                {
                    // Waits up to 10 seconds. If the thread is still alive, the codec decides
                    // which thread name is logged.
                    mThread.Join(10000);
                    if (mThread.IsAlive)
                    {
                        if (mVideoCodec == 0)
                            TTLogger.Log("failed to end JPEG thread");
                        else
                            TTLogger.Log("failed to end MJPEG thread");
                    }
                }
            }
            // The picture is cleared even when no worker was running. This touches mImage
            // directly, so Stop must be called on the UI thread.
            this.setImageTransparant();
        }


        /// <summary>
        /// Polls the URL over and over. Each pass sends a new request, reads the whole body,
        /// decodes it as one image, shows it and pauses 20 ms. Errors are shown and retried after
        /// 2.5 seconds until mRunning turns false.
        /// </summary>
        private void JPEGWorkerThread()
        {
            int count;
            int bytesread;

            try
            {
            // With no URL the worker ends at once without showing an error.
            if (String.IsNullOrEmpty(mUrl))
                return;

            // Builds a Uri from the URL. A malformed URL throws here, lands in the outer catch, is
            // logged, and the worker ends.
            Uri url = new Uri(mUrl);

            while (mRunning == true)
            {
                try
                {
                    count = 0;
                    bytesread = 0;

                    HttpWebRequest request;
                    // Requests are built under a lock on the UcCamera type, which is shared by
                    // every camera control, as well as under the instance lock.
                    lock (typeof(UcCamera))
                    {
                        lock (_syncRoot)
                        {                            
                            request = (HttpWebRequest)HttpWebRequest.Create(new Uri( mUrl));
                            request.Credentials = new NetworkCredential(mUserName, mPasswoord);
                            request.UserAgent = "Mozilla/5.0";
                            request.Proxy = null;
                            request.Timeout = 10000;
                            request.ConnectionGroupName = null;
                            // With KeepAlive off, every poll opens and closes its own connection.
                            request.KeepAlive = false;
                            
                        }
                    }

                    // Checked before the blocking GetResponse, so a Stop issued during request
                    // setup does not start another download.
                    if (mRunning == false)
                        return;
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    try
                    {
                        using (Stream istream = response.GetResponseStream())
                        {
                            if (mRunning == false)
                                return;

                            // From a supplied content length
                            if (response.ContentLength > 0)
                            {
                                try
                                {
                                    byte[] data = new byte[1000];
                                    MemoryStream imageStream = new MemoryStream();
                                    count = 0;
                                    while ((bytesread = istream.Read(data, 0, data.Length)) != 0)
                                    {
                                        imageStream.Write(data, 0, bytesread);
                                        count += bytesread;
                                    }
                                    imageStream.Position = 0;

                                    // The picture goes from a GDI+ Bitmap to an HBITMAP and then
                                    // to a WPF BitmapSource. DeleteObject frees the HBITMAP once
                                    // the BitmapSource is built.
                                    Bitmap iBitmap = new Bitmap(imageStream);
                                    IntPtr hBitmap = iBitmap.GetHbitmap();
                                    ImageBrush iImg2 = new ImageBrush(Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));
                                    iImg2.Stretch = System.Windows.Media.Stretch.Uniform;

                                    DeleteObject(hBitmap);

                                    // Freezing makes the brush usable on the UI thread even though
                                    // it was created on this worker thread.
                                    iImg2.Freeze();
                                    


                                    // Invoke waits until the UI thread has applied the brush, so
                                    // at most one picture is waiting at any time.
                                    Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(() => mImage.Background = iImg2));
                                    try
                                    {
                                        // The 20 ms pause can be interrupted. If mRunning is still
                                        // true, the loop just goes on to the next poll.
                                        Thread.Sleep(20);
                                    }
                                    catch (ThreadInterruptedException)
                                    {
                                        if (mRunning == false)
                                            return;
                                    }
                                }
                                catch (ThreadInterruptedException)
                                {
                                    if (mRunning == false)
                                        return;
                                }
                            }
                            else // Link to a steaming server uri
                            {
                                // Without a content length the body is read in 1024-byte chunks up
                                // to the end of the stream and then decoded in the same way.
                                using (var ms = new MemoryStream())
                                {
                                    try
                                    {
                                        var buffer = new byte[1024];
                                        while (true)
                                        {
                                            var read = istream.Read(buffer, 0, buffer.Length);
                                            if (read == 0)
                                            {
                                                break;
                                            }
                                            ms.Write(buffer, 0, read);
                                        }
                                        ms.Position = 0;
                                        Bitmap iBitmap = new Bitmap(ms);
                                        IntPtr hBitmap = iBitmap.GetHbitmap();
                                        ImageBrush iImg2 = new ImageBrush(Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));
                                        iImg2.Freeze();

                                        DeleteObject(hBitmap);

                                        Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(() => mImage.Background = iImg2));
                                        try
                                        {
                                            Thread.Sleep(20);
                                        }
                                        catch (ThreadInterruptedException)
                                        {
                                            if (mRunning == false)
                                                return;
                                        }
                                    }
                                    catch (ThreadInterruptedException)
                                    {
                                        if (mRunning == false)
                                            return;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The response is closed in finally, even when a stop check returns early
                        // inside the using block.
                        response.Close();
                    }
                }

                catch (WebException e)
                {
                    // A WebException whose message contains that text is not logged or shown, and
                    // the loop sends the next request at once. Any other WebException is logged
                    // and shown in mError, followed by a 2.5-second wait.
                    if ( !e.Message.Contains("The request was aborted"))
                    {
                        TTLogger.Log(e.Message + System.Environment.NewLine + e.StackTrace);
                        if (mRunning)
                        {
                            string error = "";
                            if (e.Message != null)
                                error += e.Message.ToString() + " ";
                            InvokeGUIThread(new System.Action(() => { mError.Text = error; }));
                            try
                            {
                                Thread.Sleep(2500);
                            }
                            catch (ThreadInterruptedException)
                            {
                                if (mRunning == false)
                                    return;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any other failure, such as a body that is not a valid image, is logged and
                    // shown in mError. The worker then waits 2.5 seconds before the next request.
                    TTLogger.Log(e.Message + System.Environment.NewLine + e.StackTrace);
                    if (mRunning)
                    {
                        string error = "";
                        if (e.Message != null)
                            error += e.Message.ToString() + " ";
                        InvokeGUIThread(new System.Action(() => { mError.Text = error; }));
                        try
                        {
                            Thread.Sleep(2500);
                        }
                        catch (ThreadInterruptedException)
                        {
                            if (mRunning == false)
                                return;
                        }
                    }
                }
            }
            }
            catch (ThreadAbortException)
            {
                // Silent exception
            }
            catch (Exception e)
            {
                // Exceptions outside the polling loop, such as a malformed URL, are only logged,
                // and the worker ends.
                TTLogger.Log(e.Message + System.Environment.NewLine + e.StackTrace);
            }
        }

        /// <summary>
        /// Worker thread for a MJPEG stream using Multipart jpegs (progressive or not)
        /// </summary>
        private void MJPEGWorkerThread()
        {
        // Each failed attempt closes its stream and response in finally and then jumps back here
        // to reconnect. The check stops the retries once Stop has cleared mRunning.
        restart:
            if (!mRunning)
                return;

            // Holds the bytes received but not yet shown. One picture plus a 1024-byte read must
            // fit in the 512 KB buffer.
            byte[] buf = new byte[512 * 1024];

            // The JPEG start-of-image marker FF D8 followed by the FF that begins the next marker.
            // Each frame is located by these three bytes.
            byte[] Jpegstart = new byte[] { 0xff, 0xd8, 0xff };
            int startLength = Jpegstart.Length;

            ASCIIEncoding encoding = new ASCIIEncoding();

            WebResponse response = null;
            Stream stream = null;

            String mimeBoundery = null;
            bool statusfound = false;

            int writePosition = 0;
            int readposition = 0;
            int bytesWritten = 0;
            // Search phase: 1 means looking for the start of a picture, and 2 means looking for
            // where that picture ends.
            int searchPointer = 1;
            bool retry = false;

            // start position at which we are starting to search for end marker
			int startPosition = 0;
            try
            {
                HttpWebRequest request;
                lock (typeof(UcCamera))
                {
                    request = (HttpWebRequest)HttpWebRequest.Create(mUrl);
                    request.UserAgent = "Mozilla/5.0";
                    request.Proxy = null;
                    request.Timeout = 10000;
                    request.Credentials = new NetworkCredential(mUserName, mPasswoord);
                    request.ConnectionGroupName = null;
                    request.KeepAlive = false;
                }
                response = request.GetResponse();

                // memorize content noboundry / image length 
                string contentType = response.ContentType;

                string[] mimeTypeArray = contentType.Split('/');

                int needEndOfNoBoundry;

                byte[] mimeBounderyBytes;

                // For application/octet-stream there is no multipart boundary, and frames are told
                // apart by their start markers alone.
                if (mimeTypeArray[0] == "application" && mimeTypeArray[1] == "octet-stream")
                {
                    needEndOfNoBoundry = 0;
                    mimeBounderyBytes = new byte[] { };
                }
                else
                {


                    //Response Content-Type = multipart/x-mixed-replace; boundary = jpg w / Hardware
                    //	or
                    //Response Content-Type = multipart/x-mixed-replace; boundary = myboundary w / Hardware
                    // Valid content type?

                    if (!(mimeTypeArray[0] == "multipart" && contentType.Contains("mixed")))
                    {
                        // Content types other than multipart mixed or an octet stream throw here.
                        // The general catch then shows the message and retries after 2.5 seconds.
                        throw new Exception("Invalid content type.");
                    }


                    // Get start of mime noBoundary
                    int noBoundaryIndex = contentType.IndexOf("boundary", 0);
                    if (noBoundaryIndex != -1)
                    {
                        // Looks for the "=" that follows the word "boundary". For
                        // "multipart/x-mixed-replace; boundary=myboundary" this finds the "=" just
                        // before myboundary.
                        noBoundaryIndex = contentType.IndexOf("=", noBoundaryIndex + 8);
                    }

                    if (noBoundaryIndex == -1)
                    {
                        needEndOfNoBoundry = 0;
                        mimeBounderyBytes = new byte[] { };
                    }
                   
                    else
                    {
                        // Get mime type
                        mimeBoundery = contentType.Substring(noBoundaryIndex + 1);

                        // split proprety and trim whitespaces and single quotes if exist
                        mimeBoundery = mimeBoundery.Trim(' ', '"');
                        // The value is trimmed of spaces and double quotes first, so
                        // boundary="frame" gives the bytes of frame.
                        mimeBounderyBytes = encoding.GetBytes(mimeBoundery);
                        needEndOfNoBoundry = 0;
                        statusfound = false;
                    }
                }

                stream = response.GetResponseStream();
                // A read that waits longer than 10 seconds throws, and the attempt goes to the
                // retry path.
                stream.ReadTimeout = 10000;

                while (mRunning)
                {
                    // check boundery overflow. If overflow, reset boundry to 0
                    if (writePosition > (512 * 1024) - 1024)
                    {
                        // Resets the buffer when fewer than 1024 bytes of room are left, dropping
                        // any partial picture. For example, writePosition 523,300 is above
                        // 523,264, so it is reset.
                        bytesWritten = writePosition = startPosition = 0;
                    }
                    int n;

                    // Reads bytes from stream
                    if ((n = stream.Read(buf, writePosition, 1024)) == 0)
                    {
                        //	end connection stream
                        throw new ApplicationException();
                    }

                    writePosition += n;
                    bytesWritten += n;

                    // Check for mimetype if its not done already
                    if (needEndOfNoBoundry != 0 && statusfound == false)
                    {
                        //  look for boundary
                        startPosition = ByteArrayUtility.Find(buf, mimeBounderyBytes, 0, bytesWritten);
                        if (startPosition == -1)
                        {
                            // not found
                            continue;
                        }

                        ///	Boundary marker has been found we can now extract complete status
                        // Read-back until we see a line ending to get complete line
                        int indexback;
                        for (indexback = startPosition - 1; indexback >= 0; --indexback)
                        {
                            byte CurrentByteAtIndex = buf[indexback];
                            if (CurrentByteAtIndex == '\n' || CurrentByteAtIndex == '\r')
                            {
                                break;
                            }
                            mimeBoundery = ((char)CurrentByteAtIndex) + mimeBoundery;
                        }

                        mimeBounderyBytes = encoding.GetBytes(mimeBoundery);
                        needEndOfNoBoundry = mimeBounderyBytes.Length;
                        statusfound = true;
                    }

                    // check state begin boundery
                    if (searchPointer == 1)
                    {
                        // The search needs at least three bytes, the length of the start marker.
                        if (bytesWritten >= startLength)
                        {
                            // Started Boundary (new image)
                            readposition = ByteArrayUtility.Find(buf, Jpegstart, startPosition, bytesWritten);

                            if (readposition != -1)
                            {
                                // SOJI Start of JPEG found check the start boundry amount
                                startPosition = readposition + startLength;
                                bytesWritten = writePosition - startPosition;
                                searchPointer = 2;
                            }
                            else
                            {
                                // No sgtart of jpeg yest 
                                // do not remove any byetes this tome
                                bytesWritten = startLength - 1;
                                startPosition = writePosition - bytesWritten;
                            }
                        }

                    }

                    // check jpeg end boundery
                    while (searchPointer == 2 && bytesWritten != 0)
                    {
                        if (!mRunning)
                            return;

                        // check if there are less than a full books worth to look for
                        // if there are seek from the end of the books and copy back to the start

                        if (bytesWritten < needEndOfNoBoundry)
                        {
                            break;
                        }

                        // We have a full jpeg status look for mime boundary or Start of Jpeg so we can do EOJ
                        int endMarker = ByteArrayUtility.Find(buf, needEndOfNoBoundry != 0 ? mimeBounderyBytes : Jpegstart, startPosition, bytesWritten);

                        if (endMarker == -1)
                        {
                            // do not destroy image length buffer
                            if (needEndOfNoBoundry != 0)
                            {
                                bytesWritten = needEndOfNoBoundry - 1;
                                startPosition = writePosition - bytesWritten;
                            }
                            else
                            {
                                // No end found, so everything received so far counts as searched,
                                // and the next read extends the buffer from writePosition.
                                bytesWritten = 0;
                                startPosition = writePosition;
                            }
                        }
                        // end marker found.
                        else
                        {

                            // Memorize the last start position
                            startPosition = endMarker;



                            // we have complete jpeg w/o status part:

                            bytesWritten = writePosition - endMarker;
                            // show image and dispose
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // Copies one whole picture, from its start marker up to the end
                                // marker. For example, readposition 10 and endMarker 20,010 give
                                // 20,000 bytes.
                                ms.Write(buf, readposition, endMarker - readposition);
                                ms.Position = 0;

                                Bitmap iBitmap = new Bitmap(ms);
                                IntPtr hBitmap = iBitmap.GetHbitmap();
                                ImageBrush iImg2 = new ImageBrush(Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));

                                // Freezing lets the brush built on this thread be set on the UI
                                // thread. DeleteObject frees the HBITMAP once the BitmapSource has
                                // been built.
                                iImg2.Freeze();


                                DeleteObject(hBitmap);

                                // Invoke blocks until the UI thread shows the frame, so decoding
                                // never gets ahead of the screen by more than one picture.
                                Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(() => mImage.Background = iImg2));
                                try
                                {
                                    Thread.Sleep(20);
                                }
                                catch (ThreadInterruptedException)
                                {
                                    if (mRunning == false)
                                        return;
                                }
                            }
                            // memorize last end marker
                            startPosition = endMarker + needEndOfNoBoundry;

                            //update bytesWritten
                            bytesWritten = writePosition - startPosition;

                            // copy remaining data
                            Array.Copy(buf, startPosition, buf, 0, bytesWritten);

                            writePosition = bytesWritten;
                            startPosition = 0;
                            // Back to phase 1 with startPosition 0. The copied bytes begin at the
                            // next picture's start marker, so it is found on the next pass.
                            searchPointer = 1;

                        }
                    }
                }
            }

            catch (WebException e)
            {
                // After Stop, the worker returns without retrying, and finally still closes the
                // stream and response.
                if (mRunning == false)
                    return;
                string error = "";
                if (e.Message != null)
                    error += e.Message.ToString() + " ";
                InvokeGUIThread(new System.Action(() => { mError.Text = error; }));
                try
                {
                    Thread.Sleep(2500);
                }
                catch (ThreadInterruptedException)
                {
                    if (mRunning == false)
                        return;
                }
                // The stream and response of this attempt close before the next attempt starts.
                retry = true;
            
            }
            catch (Exception e)
            {
                // Any other failure, including a bad content type, a read timeout or an image that
                // cannot be decoded, is shown in mError. The worker then waits 2.5 seconds and
                // reconnects.
                if (mRunning == false)
                    return;
                string error = "";
                if (e.Message != null)
                    error += e.Message.ToString() + " ";
                InvokeGUIThread(new System.Action(() => { mError.Text = error; }));
                try
                {
                    Thread.Sleep(2500);
                }
                catch (ThreadInterruptedException)
                {
                    if (mRunning == false)
                        return;
                }
                retry = true;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (response != null)
                    response.Close();
            }
            // Reconnects only after an error while still running. A normal exit of the read loop
            // falls through and ends the thread.
            if (retry)
                goto restart;

            


        }

        /// <summary>
        /// Set Background transparant
        /// </summary>
        public void setImageTransparant()
        {
            // This sets the control directly rather than through the dispatcher, so it must run on
            // the UI thread.
            mImage.Background = null;
        }

        /// <summary>
        /// Set the error message of the camera to the message.
        /// </summary>
        /// <param name="text"></param>
        public void setText(string text)
        {
            // Goes through the dispatcher, so worker threads can update the error text.
            InvokeGUIThread(new System.Action(() => { mError.Text = text; }));
        }

        /// <summary>
        /// run an action on the gui thread
        /// </summary>
        /// <param name="action"></param>
        private void InvokeGUIThread(System.Action action)
        {
            // Dispatcher.Invoke is synchronous, so the calling worker waits until the UI thread
            // has run the action.
            Dispatcher.Invoke(action);
        }
    }
}
