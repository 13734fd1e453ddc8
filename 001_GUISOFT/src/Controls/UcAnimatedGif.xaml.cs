/*
 * Plays a list of image frames as the background of imgGrid, using a separate thread that sleeps
 * between frames. SetState either shows a single still image, when no time list is given, or
 * stores frames, times and a loop count and starts the thread if the control is visible.
 * Visibility changes then start or stop the thread. Each frame is pushed to the UI thread with
 * Dispatcher.Invoke. Stop ends the thread through a shared flag and Thread.Interrupt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using be.cyladex.logger;
using Cyladex.SmartLogic;
using System.Windows;
using System.Threading;
using ThreadState = System.Threading.ThreadState;

namespace GUISOFT.Controls
{
    public partial class UcAnimatedGif : UserControl
    {
        /// <summary>
        /// Index of the frame being shown. It is reset to 0 at the start of every animation run.
        /// </summary>
        private int mActiveFrame = 0;
        private int mLoopCount = 0;
        /// <summary>
        /// Fallback grid size used when the first still image is null. The owner sets it before
        /// calling SetState.
        /// </summary>
        internal int mImgWidth;
        internal int mImgHeight;
        private List<ImageBrush> mActiveImages = null;
        private List<Int32> mActiveTimes = null;
        private Thread mAnimationThread = null;
        /// <summary>
        /// Polled by the animation thread. Stop sets it before interrupting, so a thread woken from
        /// its sleep returns instead of continuing.
        /// </summary>
        private bool mStopAnimation = false;
        private Item mItem;

        public UcAnimatedGif()
        {
            InitializeComponent();
        }

        private void UcAnimatedGif_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null time list means a still image, so there is nothing to start or stop.
            if (mActiveTimes == null)
                return;
            if (IsVisible)
                StartAnimation();
            else
                Stop(false);
        }

        internal void SetState(List<ImageBrush> imgList, List<Int32> timeList, int loopcount, Item item)
        {
            SetState(imgList, timeList, loopcount, true, item);
        }

        internal void SetState(List<ImageBrush> imgList, List<Int32> timeList, int loopcount, Boolean start, Item item)
        {
            if (item == null)
                Console.WriteLine("item null");
            mItem = item;
            // A null time list shows imgList[0] as a fixed background and detaches the visibility
            // handler. imgList must hold at least one entry on this path.
            if( timeList == null)
            {
                IsVisibleChanged -= UcAnimatedGif_IsVisibleChanged;
                Stop(false);
                mActiveImages = imgList;
                mActiveTimes = timeList;
                mLoopCount = loopcount;
                if (mActiveImages[0] != null)
                {
                    imgGrid.Width = mActiveImages[0].ImageSource.Width;
                    imgGrid.Height = mActiveImages[0].ImageSource.Height;
                }
                else
                {
                    imgGrid.Width = mImgWidth;
                    imgGrid.Height = mImgHeight ;
                }
                imgGrid.SetValue(BackgroundProperty, mActiveImages[0]);
                return;
            }
            // While an animation thread is alive, the new frames are ignored, so callers must stop
            // the animation first to switch images.
            if (mAnimationThread == null || (mAnimationThread != null && !mAnimationThread.IsAlive))
            {
                // Removing before adding keeps the handler attached exactly once, however often
                // SetState runs.
                IsVisibleChanged -= UcAnimatedGif_IsVisibleChanged;
                IsVisibleChanged += UcAnimatedGif_IsVisibleChanged;
                mActiveImages = imgList;
                mActiveTimes = timeList;
                mLoopCount = loopcount;
                // If the animation is not started here, the visibility handler starts it once the
                // control becomes visible.
                if (start && IsVisible)
                    StartAnimation();
            }
        }

        internal void StartAnimation()
        {
            // Only one animation thread runs at a time. A new one is created only when none exists
            // or the last one has ended.
            if (mAnimationThread == null || (mAnimationThread != null && !mAnimationThread.IsAlive))
            {
                mStopAnimation = false;
                mAnimationThread = new Thread(RunAnimation);
                mAnimationThread.Name = "icon animation";
                mAnimationThread.Start();
            }
        }

        protected void RunAnimation()
        {
            mActiveFrame = 0;
            int lCountLoop = 0;
            try
            {
                while (mStopAnimation == false)
                {
                    SetBackGround(mActiveImages[mActiveFrame]);
                    try
                    {
                        if (mStopAnimation)
                            return;
                        // Stored delays are multiplied by 10 to get milliseconds, so a value of 5
                        // pauses 50 ms.
                        Thread.Sleep(mActiveTimes[mActiveFrame] * 10);
                    }
                    catch (ThreadInterruptedException)
                    {
                        // An interrupt without the stop flag only cuts the current delay short,
                        // and the loop moves on to the next frame.
                        if (mStopAnimation)
                            return;
                    }

                    mActiveFrame++;
                    if (mActiveFrame >= mActiveImages.Count)
                    {
                        mActiveFrame = 0;
                        lCountLoop++;
                        // A count of 0 or less repeats forever. With mLoopCount 2 and three
                        // frames, six frames are shown and then the thread ends on the first
                        // frame.
                        if (mLoopCount > 0)
                        {
                            if (lCountLoop >= mLoopCount)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
                //	do nothing
            }
            catch (Exception e)
            {
                TTLogger.Log("Exception in MultiStateButton, RunAnimation " + e.Message);
            }
        }

        private void SetBackGround(ImageBrush img)
        {
            // When called from the animation thread, the method re-invokes itself synchronously on
            // the UI thread at Background priority, so the thread waits until each frame is
            // applied.
            if (!this.Dispatcher.CheckAccess())
            {
                SetBackGroundHandler d = new SetBackGroundHandler(this.SetBackGround);
                try
                {
                    if (mStopAnimation)
                        return;
                    this.Dispatcher.Invoke(d, DispatcherPriority.Background, img);
                }
                catch (ThreadInterruptedException)
                {}
                return;
            }
            // A null time list means SetState switched to a still image, so a frame still queued
            // by the thread does not overwrite it.
            if (mActiveTimes != null)
            {
                imgGrid.Width = img.ImageSource.Width;
                imgGrid.Height = img.ImageSource.Height;
                imgGrid.SetValue(BackgroundProperty, img);
            }

        }

        public void Stop(bool wait)
        {
            if (mAnimationThread != null)
                if (mAnimationThread != null ) 
                {
                    if (mAnimationThread.IsAlive)
                    {
                        // The flag is set before Interrupt so the woken thread sees it. With wait
                        // set, the caller blocks up to 3 seconds for the thread to end.
                        mStopAnimation = true;
                        mAnimationThread.Interrupt();
                        if (wait)
                            mAnimationThread.Join(3000);
                    }
                }
        }
    }
}
