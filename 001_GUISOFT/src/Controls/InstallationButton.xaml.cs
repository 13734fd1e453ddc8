/*
 * Shows an installation item as a button built from three stacked animated image layers: a main
 * layer, an error layer and an alarm layer. The constructor loads the frames for each layer with
 * AnimatedGifHelper. It picks the main image when item.mAct is 101 and the idle image otherwise.
 * The error and alarm images are scaled by the same ratio as the main image. The public error and
 * alarm methods queue their work on the UI thread, and the layers then start, stop, show or hide
 * their animations there.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyladex.SmartLogic;
using be.cyladex.logger;

namespace GUISOFT.Controls
{
    public partial class InstallationButton : MultiStateButton
    {
        /// <summary>
        /// Frame brushes for the main, error and alarm layers, filled by
        /// AnimatedGifHelper.GetImages in the constructor and handed to the matching grid.
        /// </summary>
        private List<ImageBrush> mImage;
        private List<ImageBrush> mErrorImage;
        private List<ImageBrush> mAlarmImage;
        /// <summary>
        /// Per-frame display times and loop counts that belong to the frame lists above, in the
        /// same order.
        /// </summary>
        private List<Int32> mImageTimes;
        private List<Int32> mErrorTimes;
        private List<Int32> mAlarmTimes;
        private Int32 mImageLoopCount;
        private Int32 mErrorLoopCount;
        private Int32 mAlarmLoopCount;

        /// <summary>
        /// Signature of the parameterless Sync methods that are posted through
        /// Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void DispatchHandler();

        public InstallationButton()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        /// <summary>
        /// b and h are the target width and height in pixels. They size all three grids and the
        /// wait rectangle.
        /// </summary>
        public InstallationButton(String img, String errorImg, String alarmImg, String mIdleImg, Int32 b, Int32 h, TTPage page, Item item)
            : this()
        {
            mImageGrid = ImageGrid;
            mImageGrid.mImgHeight = h;
            mImageGrid.mImgWidth = b;

            ErrorGrid.mImgHeight = h;
            ErrorGrid.mImgWidth = b;
            AlarmGrid.mImgWidth = b;
            AlarmGrid.mImgHeight = h;
            mWaitRect = RechtHoek;

            int imgWidth;
            int imgHeight;
            // If the installation defines an image and it has an action in the installation it can do a command
            // So then we use the "main" picture.  Otherwise there is no command and we should see the idle image
            if( item.mAct == 101 )
                AnimatedGifHelper.GetImages(img, out mImage, out mImageTimes, out mImageLoopCount, b, h,out imgWidth, out imgHeight);
            else
                AnimatedGifHelper.GetImages(mIdleImg, out mImage, out mImageTimes, out mImageLoopCount, b, h, out imgWidth, out imgHeight);

            // These are the ratios of the requested size to the loaded main image, so the error
            // and alarm images scale the same way. For example, b=64 with a 128-pixel-wide image
            // gives 0.5.
            double scalewidth = (double)b / (double)imgWidth;
            double scaleheight = (double)h/ (double)imgHeight;
            AnimatedGifHelper.GetImages(errorImg, out mErrorImage, out mErrorTimes, out mErrorLoopCount, scalewidth,scaleheight);
            AnimatedGifHelper.GetImages(alarmImg, out mAlarmImage, out mAlarmTimes, out mAlarmLoopCount, scalewidth,scaleheight);

            mImageGrid.SetState(mImage, mImageTimes, mImageLoopCount, mItem);
            // The error and alarm layers are loaded without starting, so only the main layer
            // animates until SetError or SetAlarm is called.
            ErrorGrid.SetState(mErrorImage, mErrorTimes, mErrorLoopCount, false, mItem);
            AlarmGrid.SetState(mAlarmImage, mAlarmTimes, mAlarmLoopCount, false, mItem);
            SetState(true);
            mPage = page;
            mItem = item;
            RechtHoek.Width = b;
            RechtHoek.Height = h;
        }

        /// <summary>
        /// Each grid's Stop(true) waits up to 3 seconds for its animation thread, so this call can
        /// block for several seconds.
        /// </summary>
        internal override void Stop()
        {
            mImageGrid.Stop(true);
            ErrorGrid.Stop(true);
            AlarmGrid.Stop(true);
        }


        /// <summary>
        /// button aanzetten
        /// </summary>
        public void ClearError()
        {
            // BeginInvoke queues the work on the UI thread and returns at once, so the public
            // methods can be called from any thread. The Sync variants touch controls and must run
            // on the UI thread.
            Dispatcher.BeginInvoke(new DispatchHandler(ClearErrorSync));
        }

        private void ClearErrorSync()
        {
            // verstoppen
            ErrorGrid.Stop(true);
            ErrorGrid.Visibility = Visibility.Hidden;
        }

        public void SetError()
        {
            Dispatcher.BeginInvoke(new DispatchHandler(SetErrorSync));
        }

        private void SetErrorSync()
        {
            // An error replaces any alarm, so the alarm layer is stopped and hidden before the
            // error layer is shown.
            ClearAlarmSync();

            ErrorGrid.Visibility = Visibility.Visible;
            ErrorGrid.StartAnimation();
        }

        public void SetAlarm()
        {
            Dispatcher.BeginInvoke(new DispatchHandler(SetAlarmSync));
        }

        private void SetAlarmSync()
        {
            AlarmGrid.Visibility = Visibility.Visible;
            AlarmGrid.StartAnimation();
        }

        public void ClearAlarm()
        {
            Dispatcher.BeginInvoke(new DispatchHandler(ClearAlarmSync));
        }

        private void ClearAlarmSync()
        {
            // verstoppen
            AlarmGrid.Stop(true);
            AlarmGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The state argument is ignored. Each call clears the waiting flag, enables the button and
        /// hides the wait rectangle.
        /// </summary>
        public override void SetState(bool state)
        {
            mWaiting = false;
            IsEnabled = true;
            mWaitRect.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
