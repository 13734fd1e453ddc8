using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using be.cyladex.logger;
using be.cyladex.nbtbase.classes;
using Cyladex.SmartLogic;
using GUISOFT.Controls;
using GUISOFT.Grafieken;
using GUISOFT.PopUpPanels;

namespace GUISOFT.Windows
{
    /// <summary>
    /// The runtime's window. It draws every page of the layout with its items, shows one page
    /// at a time, connects every installation to its central unit and shows the reports that
    /// come back. Items become buttons: a connection item an InstallationButton that opens the
    /// unit's page, a chart item (216/112) a button that opens its chart, a URL item a camera
    /// view, a door phone's door item a VideoDoorPhoneButton, a go-to item a button to its page
    /// and any other item a button that sends the item's level to its device.
    /// </summary>
    public partial class GuiWindow : Window
    {
        /// <summary>
        /// One log interpreter per central unit, keyed by the central's number; the charts read
        /// the harvested logs through it.
        /// </summary>
        public SortedList<int, LogInterpreter> mLogInterpreters = new SortedList<int, LogInterpreter>();
        /// <summary>
        /// The popup panels of each page, in page order.
        /// </summary>
        public List<List<PopUpPanel>> mPopupPanels = new List<List<PopUpPanel>>();

        private readonly GuiTable mGui;
        private readonly TDSQueue mQueue = new TDSQueue();
        private Thread mQueueThread;
        private volatile bool mStop;
        /// <summary>
        /// The drawn pages and their cameras, keyed by TTPage.mKey.
        /// </summary>
        private readonly SortedList<int, Canvas> mPages = new SortedList<int, Canvas>();
        private readonly SortedList<int, List<UcCamera>> mCameras = new SortedList<int, List<UcCamera>>();
        private readonly List<MultiStateButton> mStateButtons = new List<MultiStateButton>();
        /// <summary>
        /// Alarms reported on; only the queue thread changes it.
        /// </summary>
        private readonly List<Alarm> mActiveAlarms = new List<Alarm>();
        private int mShownPage = -1;
        /// <summary>
        /// Waits for the licence report of every installation; see Window_Loaded.
        /// </summary>
        private DispatcherTimer mActivationTimer;

        public GuiWindow(GuiTable gui)
        {
            InitializeComponent();
            mGui = gui;
            Title = gui.mGuiName != "" ? gui.mGuiName : gui.mRuntimeVersion;
            mScreen.Width = gui.mBreedte;
            mScreen.Height = gui.mHoogte;
            if (gui.mFullscreen)
            {
                WindowStyle = WindowStyle.None;
                WindowState = WindowState.Maximized;
            }
            else
                SizeToContent = SizeToContent.WidthAndHeight;
            BuildPages();
        }

        #region pages
        private void BuildPages()
        {
            foreach (TTPage page in mGui.mPages)
            {
                Canvas canvas = new Canvas { Width = mGui.mBreedte, Height = mGui.mHoogte, Background = GetPageBackground(page) };
                List<PopUpPanel> popups = new List<PopUpPanel>();
                List<UcCamera> cameras = new List<UcCamera>();
                foreach (Item item in page.mItems)
                {
                    FrameworkElement element = CreateItemElement(page, item, popups, cameras);
                    element.Width = item.mWidth;
                    element.Height = item.mHeight;
                    Canvas.SetLeft(element, item.Xpos);
                    Canvas.SetTop(element, item.Ypos);
                    canvas.Children.Add(element);
                    AddItemText(canvas, item);
                }
                mPages[page.mKey] = canvas;
                mCameras[page.mKey] = cameras;
                mPopupPanels.Add(popups);
            }
        }

        /// <summary>
        /// The page's picture when its file can be read, else its colour.
        /// </summary>
        private static Brush GetPageBackground(TTPage page)
        {
            List<ImageBrush> images;
            List<Int32> times;
            Int32 loopCount;
            AnimatedGifHelper.GetImages(page.mSrc, out images, out times, out loopCount, 1.0, 1.0);
            if (images[0] != null)
                return images[0];
            return new SolidColorBrush(Color.FromArgb(page.mBackColor.A, page.mBackColor.R, page.mBackColor.G, page.mBackColor.B));
        }

        private FrameworkElement CreateItemElement(TTPage page, Item item, List<PopUpPanel> popups, List<UcCamera> cameras)
        {
            if (item is ConnectionItem)
                return CreateInstallationButton(page, item);
            if (item.mFnc == 216)
            {
                switch (item.mAct)
                {
                    case 101:
                        // Go to the page with the target key.
                        return CreateItemButton(item, delegate { ShowPage(item.mPageTarget); });
                    case 112:
                        TTGraph graph = new TTGraph(item);
                        graph.mWindow = this;
                        popups.Add(graph);
                        return CreateItemButton(item, delegate { ShowPopup(graph); });
                }
                Uri url;
                if (Uri.TryCreate(item.mTarget, UriKind.Absolute, out url) && (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps))
                {
                    UcCamera camera = new UcCamera();
                    camera.setUCCamera(item.mTarget, item.mUsername, item.mPasswoord, item.mVideoCodec);
                    cameras.Add(camera);
                    return camera;
                }
                return CreateItemButton(item, null);
            }
            if (IsDoorItem(item))
                return CreateDoorPhoneButton(item);
            return CreateItemButton(item, delegate { SendItem(item); });
        }

        /// <summary>
        /// The overlay images are named after the main image with its state word replaced, e.g.
        /// "Images/Connection002-S-normal.gif" gives "Images/Connection002-S-error.gif"; a name
        /// without "normal" is used for every state. A unit that is not disabled shows the error
        /// overlay until its central unit is connected.
        /// </summary>
        private FrameworkElement CreateInstallationButton(TTPage page, Item item)
        {
            String img = item.mImageName;
            InstallationButton button = new InstallationButton(img, StateImage(img, "error"), StateImage(img, "alarm"), StateImage(img, "idle"), item.mWidth, item.mHeight, page, item);
            if (item.mInstallation != null)
            {
                button.ItemClick += delegate { ShowPage(item.mPageTarget); };
                button.SetError();
            }
            item.mButton = button;
            mStateButtons.Add(button);
            return button;
        }

        private static String StateImage(String img, String state)
        {
            if (img == null)
                return null;
            int i = img.LastIndexOf("normal", StringComparison.OrdinalIgnoreCase);
            if (i < 0)
                return img;
            return img.Substring(0, i) + state + img.Substring(i + "normal".Length);
        }

        /// <summary>
        /// A button with the item's image (or a light shade) and, at its bottom, the state the
        /// reports give. A read-only item does not react to clicks.
        /// </summary>
        private Button CreateItemButton(Item item, RoutedEventHandler click)
        {
            Button button = new Button();
            button.Style = (Style)FindResource("ItemButtonStyle");
            ImageBrush image = LoadImage(item);
            if (image != null)
                button.Background = image;
            else
                button.Background = new SolidColorBrush(Color.FromArgb(0x40, 0xff, 0xff, 0xff));

            Grid content = new Grid();
            if (image == null && item.mTextLoc == HSConstants.GEEN)
                content.Children.Add(new TextBlock { Text = item.mName, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, TextWrapping = TextWrapping.Wrap });
            TextBlock state = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Bottom, FontWeight = FontWeights.Bold };
            content.Children.Add(state);
            button.Content = content;

            if (click != null && !item.mReadOnly)
                button.Click += click;
            item.mButton = button;
            item.mLabel = state;
            return button;
        }

        /// <summary>
        /// A door function of one of the installation's door phones.
        /// </summary>
        private static bool IsDoorItem(Item item)
        {
            if (item.mInstallation == null)
                return false;
            foreach (TTVideoDoorPhone phone in item.mInstallation.mVideoDoorPhones.Values)
            {
                if (phone.mFnc > 0 && phone.mCen == item.mCentrale && phone.mFnc == item.mFnc && phone.mLd == item.mLd)
                    return true;
            }
            return false;
        }

        private FrameworkElement CreateDoorPhoneButton(Item item)
        {
            VideoDoorPhoneButton button = new VideoDoorPhoneButton();
            ImageBrush image = LoadImage(item);
            if (image != null)
                button.ImageInsideButton = image;
            if (!item.mReadOnly)
                button.Click += delegate { SendItem(item); };
            item.mButton = button;
            return button;
        }

        /// <summary>
        /// The first frame of the item's image, stretched over the item when it is scaled, else at
        /// the image size; null when the item shows no image or the file cannot be read.
        /// </summary>
        private static ImageBrush LoadImage(Item item)
        {
            if (!item.mShowImage || String.IsNullOrEmpty(item.mImageName))
                return null;
            List<ImageBrush> images;
            List<Int32> times;
            Int32 loopCount;
            int width;
            int height;
            AnimatedGifHelper.GetImages(item.mImageName, out images, out times, out loopCount,
                item.mScaleImage ? item.mWidth : item.mImgWidth, item.mScaleImage ? item.mHeight : item.mImgHeight, out width, out height);
            // An unscaled image keeps its own size in the middle of the button; the helper's
            // brushes are frozen, so a copy takes the setting.
            if (images[0] == null || item.mScaleImage)
                return images[0];
            ImageBrush brush = images[0].Clone();
            brush.Stretch = Stretch.None;
            return brush;
        }

        /// <summary>
        /// The item's name beside its button, on the side mTextLoc gives (HSConstants).
        /// </summary>
        private static void AddItemText(Canvas canvas, Item item)
        {
            if (item.mTextLoc == HSConstants.GEEN || String.IsNullOrEmpty(item.mName))
                return;
            TextBlock text = new TextBlock
            {
                Text = item.mName,
                Foreground = Brushes.White,
                Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)),
                Padding = new Thickness(2, 0, 2, 0),
                IsHitTestVisible = false
            };
            text.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double w = text.DesiredSize.Width;
            double h = text.DesiredSize.Height;
            double x = item.Xpos;
            double y = item.Ypos;
            switch (item.mTextLoc)
            {
                case HSConstants.BOVEN:
                    x += (item.mWidth - w) / 2;
                    y -= h;
                    break;
                case HSConstants.ONDER:
                    x += (item.mWidth - w) / 2;
                    y += item.mHeight;
                    break;
                case HSConstants.LINKS:
                    x -= w;
                    y += (item.mHeight - h) / 2;
                    break;
                case HSConstants.RECHTS:
                    x += item.mWidth;
                    y += (item.mHeight - h) / 2;
                    break;
                default:
                    x += (item.mWidth - w) / 2;
                    y += (item.mHeight - h) / 2;
                    break;
            }
            Canvas.SetLeft(text, x);
            Canvas.SetTop(text, y);
            canvas.Children.Add(text);
        }

        /// <summary>
        /// Shows the page with the key; the cameras of the page left stop and those of the page
        /// shown start. An unknown key is logged and changes nothing.
        /// </summary>
        private void ShowPage(int key)
        {
            if (!mPages.ContainsKey(key))
            {
                TTLogger.Log("No page with key " + key);
                return;
            }
            ClosePopup();
            if (mShownPage != -1 && mShownPage != key)
            {
                foreach (UcCamera camera in mCameras[mShownPage])
                    camera.Stop(false);
            }
            mPageHost.Children.Clear();
            mPageHost.Children.Add(mPages[key]);
            mShownPage = key;
            foreach (UcCamera camera in mCameras[key])
            {
                if (camera.HasCamera())
                    camera.Start();
            }
            btnHome.Visibility = key != mGui.mPages[0].mKey ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(mGui.mPages[0].mKey);
        }

        private void ShowPopup(PopUpPanel panel)
        {
            mPopupHost.Children.Clear();
            panel.Width = mGui.mBreedte * 0.8;
            panel.Height = mGui.mHoogte * 0.8;
            mPopupHost.Children.Add(panel);
            mPopupHost.Visibility = Visibility.Visible;
            panel.RefreshData();
        }

        private void ClosePopup()
        {
            mPopupHost.Children.Clear();
            mPopupHost.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// A click beside the popup closes it; the popup keeps its own clicks.
        /// </summary>
        private void mPopupHost_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ClosePopup();
        }
        #endregion pages

        #region communication
        /// <summary>
        /// Shows the first page, then connects every installation and starts one log interpreter
        /// per central unit. The update loop of an installation, which asks for the states and
        /// reconnects, starts when its licence is reported; an installation without a licence
        /// report after 30 s (e.g. its central unit could not be reached) starts it then.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ShowPage(mGui.mPages[0].mKey);

            mQueueThread = new Thread(ReadQueue);
            mQueueThread.Name = "TDS queue";
            mQueueThread.IsBackground = true;
            mQueueThread.Start();

            foreach (Installation inst in mGui.mInstallations)
            {
                FillInvalids(inst);
                inst.TDS_Port_StatusChanged += Installation_StatusChanged;
                foreach (KeyValuePair<TTAdres, Motor> motor in inst.mMotors)
                    WatchMotor(inst, motor.Key, motor.Value);
                inst.OpenConnection(mQueue);
                foreach (KeyValuePair<int, TTCentrale> cen in inst.mCentrales)
                {
                    if (mLogInterpreters.ContainsKey(cen.Key))
                    {
                        TTLogger.Log("Central unit " + cen.Key + " of " + inst.mName + " has no log interpreter: the number is already used");
                        continue;
                    }
                    mLogInterpreters.Add(cen.Key, new LogInterpreter(this, cen.Key, cen.Value, inst));
                }
            }

            mActivationTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(30) };
            mActivationTimer.Tick += delegate
            {
                mActivationTimer.Stop();
                foreach (Installation inst in mGui.mInstallations)
                {
                    if (!inst.mActivationHandled)
                        inst.StartCommunication();
                }
            };
            mActivationTimer.Start();
        }

        /// <summary>
        /// Marks every device the pages show as unknown, so the update loop asks for its state
        /// until a report comes, and opens the log of every function used, so the central unit
        /// reports changes. Function 216 items are the window's own pages, charts and cameras.
        /// </summary>
        private static void FillInvalids(Installation inst)
        {
            foreach (TTAdres adres in inst.mDeviceRefs.Keys)
            {
                if (adres.mFnc == 0 || adres.mFnc == 216)
                    continue;
                int key = adres.Centrale * 65536 | adres.mFnc;
                if (!inst.mGroupInvalid.ContainsKey(key))
                    inst.mGroupInvalid.Add(key, new List<int>());
                if (!inst.mGroupInvalid[key].Contains(adres.mNr))
                    inst.mGroupInvalid[key].Add(adres.mNr);
                if (!inst.mLogChannels.Contains(adres.mFnc))
                    inst.mLogChannels.Add(adres.mFnc);
            }
            foreach (Alarm alarm in inst.mAlarms.Values)
            {
                if (!inst.mInvalidAlarms.Contains(alarm.mAdres))
                    inst.mInvalidAlarms.Add(alarm.mAdres);
                if (!inst.mLogChannels.Contains(54))
                    inst.mLogChannels.Add(54);
            }
        }

        /// <summary>
        /// A moving motor updates its estimated position on its own timer.
        /// </summary>
        private void WatchMotor(Installation inst, TTAdres adres, Motor motor)
        {
            motor.MotorStatusChangedEvent += delegate
            {
                List<Item> items = ItemsOf(inst, adres);
                String text = motor.PositionText;
                Dispatcher.BeginInvoke(new Action(delegate { ShowState(items, text); }));
            };
        }

        /// <summary>
        /// A connection item shows the error overlay while its unit is not connected.
        /// </summary>
        private void Installation_StatusChanged(Installation inst, bool connected)
        {
            TTLogger.Log(inst.mName + (connected ? ": connected" : ": connection closed"));
            foreach (ConnectionItem item in inst.mConnectionItems)
            {
                InstallationButton button = item.mButton as InstallationButton;
                if (button == null)
                    continue;
                if (connected)
                    button.ClearError();
                else
                    button.SetError();
            }
        }

        /// <summary>
        /// Sends the item's level (and data) to its device. The send waits for the central's
        /// acknowledgement, so it runs beside the window's thread.
        /// </summary>
        private void SendItem(Item item)
        {
            if (item.mInstallation == null)
                return;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    byte[] data = item.mData != null && item.mData.Length > 0 ? item.mData : null;
                    item.mInstallation.SetItem(item.GetTTAdres(), (byte)item.mLvl, data);
                }
                catch (Exception e)
                {
                    TTLogger.Log("Exception sending " + item.GetTTAdres() + ": " + e.Message);
                }
            });
        }

        /// <summary>
        /// The consumer of the reports of all installations: a licence report starts the
        /// installation's update loop, a device report updates the model and the items that show
        /// the device.
        /// </summary>
        private void ReadQueue()
        {
            while (!mStop)
            {
                object message = mQueue.pop();
                if (message == null || mStop)
                    continue;
                try
                {
                    if (message is LicenseData)
                    {
                        LicenseData licence = (LicenseData)message;
                        TTLogger.Log(licence.mInstallation.mName + ": licence type " + licence.mLic);
                        licence.mInstallation.StartCommunication();
                    }
                    else if (message is ReportMessage)
                        HandleReport((ReportMessage)message);
                }
                catch (Exception e)
                {
                    TTLogger.Log("Exception handling a report: " + e.Message);
                }
            }
        }

        private void HandleReport(ReportMessage report)
        {
            // Command 15 reports the central's own updates and remote access; the window only logs
            // them.
            if (report.mCommand != 16)
            {
                TTLogger.Log(report.mInstallation.mName + ": report " + report.mCommand + " value " + report.mAdres.mFnc);
                return;
            }
            String text = report.mErr != 0 ? "Err " + report.mErr : UpdateModel(report);
            List<Item> items = ItemsOf(report.mInstallation, report.mAdres);
            Dispatcher.BeginInvoke(new Action(delegate { ShowState(items, text); }));
        }

        /// <summary>
        /// Stores the reported state in the installation's model and returns the text the items
        /// show. The first data byte is the level: dimmers 0..255, relays and other outputs 0 off
        /// and 255 on; sensors give their raw value in the first two bytes, high byte first.
        /// </summary>
        private String UpdateModel(ReportMessage report)
        {
            Installation inst = report.mInstallation;
            TTAdres adres = report.mAdres;
            byte[] data = report.mData ?? new byte[0];
            int level = data.Length > 0 ? data[0] : 0;
            switch (adres.mFnc)
            {
                case 2:
                case 13:
                    Dimmer dimmer = Find(inst.mDimmers, adres);
                    if (dimmer != null)
                        dimmer.mLevel = level;
                    return Sensor.ConvertDimValToPerc(level) + "%";
                case 6:
                case 55:
                case 103:
                    Motor motor = Find(inst.mMotors, adres);
                    if (motor == null)
                        return "";
                    motor.Update(report.mErr, data);
                    return motor.PositionText;
                case 19:
                    Ventilation vent = Find(inst.mVents, adres);
                    if (vent != null)
                        vent.mLevel = level;
                    return level.ToString();
                case 20:
                    int value = data.Length >= 2 ? (data[0] << 8) | data[1] : level;
                    Sensor sensor = Find(inst.mSensors, adres);
                    if (sensor == null)
                        return value.ToString();
                    sensor.mValue = value;
                    return sensor.GetDisplayVal(value);
                case 54:
                    UpdateAlarm(inst, adres, level != 0);
                    return level != 0 ? "ALARM" : "";
                case 217:
                    RGBFunctie rgb = Find(inst.mRGBRefs, adres);
                    if (rgb == null || data.Length < 3)
                        return "";
                    rgb.mRood = data[0];
                    rgb.mGroen = data[1];
                    rgb.mBlauw = data[2];
                    return data[0] + "," + data[1] + "," + data[2];
                default:
                    if (level == 0)
                        return "OFF";
                    if (level == 255)
                        return "ON";
                    return level.ToString();
            }
        }

        /// <summary>
        /// The model object of the address. TTAdres also matches a motor reported under another
        /// motor function, and a sensor number that carries its central unit.
        /// </summary>
        private static T Find<T>(SortedList<TTAdres, T> list, TTAdres adres) where T : class
        {
            if (list.ContainsKey(adres))
                return list[adres];
            foreach (KeyValuePair<TTAdres, T> entry in list)
            {
                if (entry.Key.Equals(adres))
                    return entry.Value;
            }
            return null;
        }

        private static List<Item> ItemsOf(Installation inst, TTAdres adres)
        {
            List<Item> items = new List<Item>();
            foreach (KeyValuePair<TTAdres, List<Item>> entry in inst.mDeviceRefs)
            {
                if (entry.Key.Equals(adres))
                    items.AddRange(entry.Value);
            }
            return items;
        }

        private static void ShowState(List<Item> items, String text)
        {
            foreach (Item item in items)
            {
                TextBlock state = item.mLabel as TextBlock;
                if (state != null)
                    state.Text = text;
            }
        }

        /// <summary>
        /// Keeps the list of active alarms: their text is shown under the page, and the
        /// connection items of the installation show the alarm overlay while one of its alarms is
        /// active.
        /// </summary>
        private void UpdateAlarm(Installation inst, TTAdres adres, bool active)
        {
            Alarm alarm = inst.mAlarms.Values.FirstOrDefault(a => a.mAdres.Equals(adres));
            if (alarm == null)
                return;
            if (active && !mActiveAlarms.Contains(alarm))
                mActiveAlarms.Add(alarm);
            else if (!active)
                mActiveAlarms.Remove(alarm);

            String text = String.Join("   ", mActiveAlarms.Select(a => a.ToString().Trim().Replace("\n", " - ")).ToArray());
            bool instAlarm = mActiveAlarms.Any(a => a.mInstallation == inst);
            foreach (ConnectionItem item in inst.mConnectionItems)
            {
                InstallationButton button = item.mButton as InstallationButton;
                if (button == null)
                    continue;
                if (instAlarm)
                    button.SetAlarm();
                else
                    button.ClearAlarm();
            }
            Dispatcher.BeginInvoke(new Action(delegate
            {
                mAlarmText.Text = text;
                mAlarmText.Visibility = text != "" ? Visibility.Visible : Visibility.Collapsed;
            }));
        }
        #endregion communication

        /// <summary>
        /// Stops the queue, the cameras, the animations, the connections and the log
        /// interpreters; the log interpreters wait for their threads, up to 20 s each.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            mStop = true;
            mQueue.Stop();
            if (mActivationTimer != null)
                mActivationTimer.Stop();
            ClosePopup();
            foreach (List<UcCamera> cameras in mCameras.Values)
            {
                foreach (UcCamera camera in cameras)
                    camera.Stop(false);
            }
            foreach (MultiStateButton button in mStateButtons)
                button.Stop();
            foreach (Installation inst in mGui.mInstallations)
            {
                try
                {
                    inst.StopCommunication();
                }
                catch (Exception ex)
                {
                    TTLogger.Log("Exception stopping " + inst.mName + ": " + ex.Message);
                }
            }
            foreach (LogInterpreter logInterpreter in mLogInterpreters.Values)
                logInterpreter.Stop();
        }
    }
}
