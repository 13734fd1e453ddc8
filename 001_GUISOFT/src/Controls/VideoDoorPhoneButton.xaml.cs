/*
 * A button that exposes three dependency properties, CallState, TouchIsPressed and
 * ImageInsideButton, which styles and bindings can use. Touch down sets TouchIsPressed, and touch
 * up or the pointer leaving clears it. ImageInsideButton copies its brush's image into the mImage
 * element. The touch and mouse handlers leave the events unhandled, so normal button behaviour
 * continues.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using be.cyladex.logger;
using Cyladex.SmartLogic;
using System.Windows;
using System.Threading;
using ThreadState = System.Threading.ThreadState;
using System.Windows.Input;

namespace GUISOFT.Controls
{
    public partial class VideoDoorPhoneButton : Button
    {

        /// <summary>
        /// Registered without metadata, so it defaults to 0 and has no change callback.
        /// </summary>
        public static DependencyProperty CallStateProperty
        = DependencyProperty.Register("CallState", typeof(Int32), typeof(VideoDoorPhoneButton));
        public Int32 CallState
        {
            get { return (Int32)GetValue(CallStateProperty); }
            set { SetValue(CallStateProperty, value); }
        }

        /// <summary>
        /// Defaults to false. The handlers below set it on touch and clear it when the touch ends
        /// or the pointer leaves.
        /// </summary>
        public static DependencyProperty TouchIsPressedProperty
        = DependencyProperty.Register("TouchIsPressed", typeof(Boolean), typeof(VideoDoorPhoneButton));
        public Boolean TouchIsPressed
        {
            get { return (Boolean)GetValue(TouchIsPressedProperty); }
            set { SetValue(TouchIsPressedProperty, value); }
        }

        public static DependencyProperty ImageInsideButtonProperty
        = DependencyProperty.Register("ImageInsideButton", typeof(ImageBrush), typeof(VideoDoorPhoneButton),
            new PropertyMetadata(null, OnImageInsideButtonChanged));

        private static void OnImageInsideButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (VideoDoorPhoneButton)d;
            var brush = e.NewValue as ImageBrush;
            // Only the brush's ImageSource is used, and a null brush clears the image.
            button.mImage.Source = brush == null ? null : brush.ImageSource;
        }
        public ImageBrush ImageInsideButton
        {
            get { return (ImageBrush)GetValue(ImageInsideButtonProperty); }
            // The property changed callback copies the image into mImage for every way the value is
            // set, including SetValue and bindings. A null value clears the image.
            set
            {
                SetValue(ImageInsideButtonProperty, value);
            }
        }

        public VideoDoorPhoneButton()
        {
            // Required to initialize variables
            InitializeComponent();

            // Preview events tunnel before the regular touch events, so the flag changes before
            // the button handles the touch.
            this.PreviewTouchDown += VideoDoorPhoneButton_PreviewTouchDown;
            this.PreviewTouchUp += VideoDoorPhoneButton_PreviewTouchUp;
            this.MouseLeave += VideoDoorPhoneButton_MouseLeave;
        }

        #region Event handlers

        void VideoDoorPhoneButton_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = false;

            // The pressed state also clears when the pointer leaves the button, so a finger or
            // mouse that slides off does not leave the button looking pressed.
            this.TouchIsPressed = false;
        }

        void VideoDoorPhoneButton_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            e.Handled = false;

            this.TouchIsPressed = false;
        }

        void VideoDoorPhoneButton_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // Handled stays false, so the touch still reaches the usual button handling, such as
            // Click.
            e.Handled = false;

            this.TouchIsPressed = true;
        }

        #endregion

    }
}
