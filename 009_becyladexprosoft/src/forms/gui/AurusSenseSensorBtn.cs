/*
 * Draws a button as one of three images from a picture resource set, chosen from a selection flag
 * and a hover flag. Mouse enter and leave events update the hover flag and force an immediate
 * repaint. The selection flag is set from outside and takes priority over hover when painting.
 */
using be.cyladex.prosoft.OLED;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms.gui
{
    public class AurusSenseSensorBtn : TransparantButton
    {
        bool mIsSelected;

        public bool IsSelected
        {
            get { return mIsSelected; }
            // Setting this does not repaint; the new image shows at the next paint.
            set { mIsSelected = value; }
        }
        bool mIsMouseOver;
        /// <summary>
        /// Resource manager for the picture resources; each paint looks its image up by name.
        /// </summary>
        System.Resources.ResourceManager RsmPic = new System.Resources.ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
        private System.ComponentModel.IContainer components = null;

        public AurusSenseSensorBtn()
            : base()
        {
            
        }

        /// <summary>
        /// Draws the chosen image stretched over the whole client rectangle; a selected button
        /// shows the active image even while the mouse is over it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;
            if(IsSelected)
            {
                graphics.DrawImage((Image)RsmPic.GetObject("sense_btn_active"), 0, 0,this.ClientRectangle.Width, this.ClientRectangle.Height);
            }
            else
            {
                if (mIsMouseOver) graphics.DrawImage((Image)RsmPic.GetObject("sense_btn_hover"), 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                else graphics.DrawImage((Image)RsmPic.GetObject("sense_btn_normal"), 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mIsMouseOver = true;
            this.Refresh();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mIsMouseOver = false;
            this.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AurusSenseSensorBtn));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AurusSenseSensorBtn";
            this.ResumeLayout(false);
        }
    }
}
