using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Cyladex.SmartLogic;

namespace GUISOFT.Controls
{
    /// <summary>
    /// Base of the page buttons that show an item's state with an animated image. A subclass
    /// fills the image grid and the wait rectangle from its XAML; the window hears a click
    /// through ItemClick and tells the button its new state through SetState.
    /// </summary>
    public abstract class MultiStateButton : UserControl
    {
        protected UcAnimatedGif mImageGrid;
        protected Item mItem;
        protected TTPage mPage;
        /// <summary>
        /// Covers the button while it waits for an answer to its last command.
        /// </summary>
        protected Rectangle mWaitRect;
        protected bool mWaiting;

        /// <summary>
        /// Raised with this button as sender when the button inside the control is clicked.
        /// </summary>
        public event RoutedEventHandler ItemClick;

        /// <summary>
        /// The inner button of a subclass lies over the images and only takes the clicks, so
        /// buttons inside are drawn see-through.
        /// </summary>
        protected MultiStateButton()
        {
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            ControlTemplate template = new ControlTemplate(typeof(Button));
            template.VisualTree = border;
            Style style = new Style(typeof(Button));
            style.Setters.Add(new Setter(Control.TemplateProperty, template));
            Resources.Add(typeof(Button), style);
        }

        /// <summary>
        /// Stops the animations; the window calls it when it closes.
        /// </summary>
        internal abstract void Stop();

        public abstract void SetState(bool state);

        /// <summary>
        /// Wired to the inner button by the subclass XAML. A click while the button waits for
        /// an answer is ignored; SetState ends the wait.
        /// </summary>
        protected void Button_Click(object sender, RoutedEventArgs e)
        {
            if (mWaiting)
                return;
            if (ItemClick != null)
                ItemClick(this, e);
        }
    }
}
