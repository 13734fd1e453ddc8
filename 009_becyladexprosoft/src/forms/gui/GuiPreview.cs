/*
 * Draws a scaled preview of a screen layout: a background image plus overlay strips loaded by name
 * from a picture resource set. Layout is worked out in a design space of mGuiWidth by mGuiHeight
 * units (1024 by 768 until SetGuiSize changes it) and mapped onto the control's current Width and
 * Height. Each public setter stores one setting and then calls Recalculate, which rebuilds the
 * overlay list and the background rectangle and repaints; OnPaint only draws what Recalculate left
 * behind. Nothing is laid out until SetSkin supplies a skin, since Recalculate returns early while
 * the skin is -1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms.gui
{
    public class GuiPreview : UserControl
    {
        #region "Class ImageRectangle"

        /// <summary>
        /// Pairs an image with the control-space rectangle it is stretched into when painted.
        /// </summary>
        private class ImageRectangle
        {
            #region "Constructor"

            public ImageRectangle(Image img, Rectangle rect)
            {
                mImage = img;
                mRectangle = rect;
            }

            #endregion

            #region "Variables"

            public Image mImage;
            public Rectangle mRectangle;

            #endregion
        }

        #endregion

        #region "Constructor"

        public GuiPreview()
        {
            InitializeComponent();
            // Recalculate looks up every overlay strip in this resource set by name; the
            // ProsoftNames type only locates the assembly that holds it.
            mRsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures",
                                          typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            BackColor = Color.White;
        }

        #endregion

        #region "Override methods"

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            // The background is drawn first so the overlays paint on top of it; the whole source
            // image is stretched into mImageRect.
            if (mImage != null)
                g.DrawImage(mImage, mImageRect, new Rectangle(0, 0, mImage.Width, mImage.Height), GraphicsUnit.Pixel);
            // An exception while drawing one overlay is swallowed, so the remaining overlays still
            // paint.
            foreach (var imgRect in mRectangles)
                try
                {
                    g.DrawImage(imgRect.mImage, imgRect.mRectangle,
                                new Rectangle(0, 0, imgRect.mImage.Width, imgRect.mImage.Height), GraphicsUnit.Pixel);
                }
                catch (Exception)
                {
                }
        }

        #endregion

        #region "Public methods"

        public void SetFullScreen(bool fullScreen)
        {
            mFullScreen = fullScreen;
            Recalculate();
        }

        /// <summary>
        /// Only repaints, because the colour plays no part in the layout.
        /// </summary>
        public void SetBackgroundColor(Color c)
        {
            BackColor = c;
            Refresh();
        }

        public void SetBackgroundImage(Image img)
        {
            mImage = img;
            Recalculate();
        }

        public void SetSkin(int skin)
        {
            mSkin = skin;
            Recalculate();
        }

        /// <summary>
        /// These values are the design-space size that every layout constant in Recalculate
        /// assumes, and the divisors used by CalculateXNumber and CalculateYNumber.
        /// </summary>
        public void SetGuiSize(int width, int height)
        {
            mGuiWidth = width;
            mGuiHeight = height;
            Recalculate();
        }

        public void SetControlTower(bool ct)
        {
            mControlTower = ct;
            Recalculate();
        }

        #endregion

        #region "Private methods"

        /// <summary>
        /// Rebuilds the overlays for the current skin. imgLeft and imgTop mark where the free area
        /// for the background image starts; each strip placed on the left or top pushes them right
        /// or down.
        /// </summary>
        private void Recalculate()
        {
            if (mSkin == -1)
                return;
            mRectangles.Clear();
            int imgTop = 0, imgLeft = 0, topOffset = 0;
            switch (mSkin)
            {
                // Classic skin puts a 45-high room bar across the top and a 65-wide icon column
                // down the left under it. The background starts at 67 across and 55 down, or 79
                // down with the full-screen bar.
                case 1: //Classic
                    imgTop = 55; // 45 +10 for the dates
                    imgLeft = 67;
                    // The 24-high full-screen bar takes the top row, so every later strip is
                    // shifted down by topOffset and the background by the same 24.
                    if (mFullScreen)
                    {
                        //add full screen bar
                        topOffset = 24;
                        imgTop += 24;
                        var fsRect = CalculateRectangle(0, 0, mGuiWidth, 24);
                        mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_CL_FS"), fsRect));
                    }
                    //first add room navigation image
                    var roomRect = CalculateRectangle(0, topOffset, mGuiWidth, 45);
                    mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_CL_ROOMS"), roomRect));
                    //add icon position image
                    var iconRect = CalculateRectangle(0, topOffset + 45, 65, mGuiHeight - (topOffset + 45));
                    // The icon column fills the height below the room bar: at the default 768
                    // height in full screen it starts at 69 and is 699 high.
                    mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_CL_ICONS"), iconRect));
                    break;

                // Second skin: the room bar starts after any control tower column, and a 180 by
                // 180 icon block sits in the bottom-right corner.
                case 2:
                    imgTop = 45;
                    if (mFullScreen)
                    {
                        //add full screen bar
                        topOffset = 24;
                        imgTop += 24;
                        var fsRect = CalculateRectangle(0, 0, mGuiWidth, 24);
                        mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_SB_FS"), fsRect));
                    }
                    // The control tower column is 300 wide and 976 design units high from
                    // topOffset, independent of mGuiHeight. The room bar and background start to
                    // its right.
                    if (mControlTower)
                    {
                        //add control tower bar
                        imgLeft = 300;
                        var ctRect = CalculateRectangle(0, topOffset, 300, 976);
                        mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_SB_ALARMS"), ctRect));
                    }
                    //first add room navigation image
                    var roomsRect = CalculateRectangle(imgLeft, topOffset, mGuiWidth - imgLeft, 45);
                    mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_SB_ROOMS"), roomsRect));
                    //add icon position image
                    var icnRect = CalculateRectangle(mGuiWidth - 180, mGuiHeight - 180, 180, 180);
                    // At the default 1024 by 768 design size the icon block starts at 844, 588.
                    mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_SB_ICONS"), icnRect));
                    break;
            }
            //now remaining space is parted with background image
            if (mImage != null)
                mImageRect = CalculateRectangle(imgLeft, imgTop, mImage.Width, mImage.Height);
            // Any skin other than 1 or 2 leaves no overlays and keeps the background at the design
            // origin; either way the control repaints.
            Refresh();
        }

        private Rectangle CalculateRectangle(int x, int y, int w, int h)
        {
            var left = CalculateXNumber(x);
            var top = CalculateYNumber(y);
            var width = CalculateXNumber(w);
            var height = CalculateYNumber(h);
            return new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Scales by Width / mGuiWidth in double and rounds half to even: 67 at a 512-pixel width
        /// over 1024 gives 33.5, which becomes 34.
        /// </summary>
        private int CalculateXNumber(int nr)
        {
            var newval = (double)nr * Width / mGuiWidth;
            return (int)Math.Round(newval, 0);
        }

        /// <summary>
        /// Vertical counterpart: 55 at a 384-pixel height over 768 gives 27.5, which rounds to 28.
        /// </summary>
        private int CalculateYNumber(int nr)
        {
            var newval = (double)nr * Height / mGuiHeight;
            return (int)Math.Round(newval, 0);
        }

        #endregion

        #region "Variables"

        private readonly List<ImageRectangle> mRectangles = new List<ImageRectangle>();
        private Image mImage;
        private Rectangle mImageRect;
        /// <summary>
        /// The value -1 means no skin has been chosen, which makes Recalculate do nothing.
        /// </summary>
        private int mSkin = -1;
        private ResourceManager mRsmPic;
        private bool mFullScreen;


        private int mGuiWidth = 1024;
        private int mGuiHeight = 768;
        // Control tower variables
        private bool mControlTower = false;

        #endregion

        #region "Autogenerated by the designer"

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(GuiPreview));
            SuspendLayout();
            componentResourceManager.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "GuiPreview";
            ResumeLayout(false);
        }

        #endregion
    }
}
