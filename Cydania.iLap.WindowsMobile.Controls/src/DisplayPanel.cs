/*
 * Draws a framed box from four 8-pixel strips docked to the control's edges, each filled with
 * stretched border and corner images from the resource file. The interior is left empty and shows
 * the gray background, so callers lay their own controls over it. The control keeps no state
 * beyond what InitializeComponent builds.
 */
namespace Cydania.iLap.WindowsMobile.Controls
{
    public class DisplayPanel : global::System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// At the default 229×153 size, the side panels are 137 tall (153 − 8 − 8), so they fit
        /// between the top and bottom strips.
        /// </summary>
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.PictureBox picUpperBorder;
        private System.Windows.Forms.PictureBox picTipRightCorner;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.PictureBox picLeftBorder;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.PictureBox picRightBorder;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.PictureBox picLowerBorder;
        private System.Windows.Forms.PictureBox picLowerRightCorner;
        private System.Windows.Forms.PictureBox picTopRightCorner;
        private System.Windows.Forms.PictureBox picBottomLeftCorner;

        public DisplayPanel()
        {
            InitializeComponent();
        }

        /// <summary> 
		/// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayPanel));
            this.panelTop = new System.Windows.Forms.Panel();
            this.picTopRightCorner = new System.Windows.Forms.PictureBox();
            this.picTipRightCorner = new System.Windows.Forms.PictureBox();
            this.picUpperBorder = new System.Windows.Forms.PictureBox();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.picLeftBorder = new System.Windows.Forms.PictureBox();
            this.panelRight = new System.Windows.Forms.Panel();
            this.picRightBorder = new System.Windows.Forms.PictureBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.picLowerRightCorner = new System.Windows.Forms.PictureBox();
            this.picBottomLeftCorner = new System.Windows.Forms.PictureBox();
            this.picLowerBorder = new System.Windows.Forms.PictureBox();
            this.panelTop.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.picTopRightCorner);
            this.panelTop.Controls.Add(this.picTipRightCorner);
            this.panelTop.Controls.Add(this.picUpperBorder);
            this.panelTop.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new global::System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new global::System.Drawing.Size(229, 8);
            // 
            // picTopRightCorner
            // 
            this.picTopRightCorner.Image = ((global::System.Drawing.Image)(resources.GetObject("picTopRightCorner.Image")));
            this.picTopRightCorner.Location = new global::System.Drawing.Point(0, 0);
            this.picTopRightCorner.Name = "picTopRightCorner";
            this.picTopRightCorner.Size = new global::System.Drawing.Size(8, 8);
            this.picTopRightCorner.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picTipRightCorner
            // 
            this.picTipRightCorner.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.picTipRightCorner.Image = ((global::System.Drawing.Image)(resources.GetObject("picTipRightCorner.Image")));
            this.picTipRightCorner.Location = new global::System.Drawing.Point(221, 0);
            this.picTipRightCorner.Name = "picTipRightCorner";
            this.picTipRightCorner.Size = new global::System.Drawing.Size(8, 8);
            this.picTipRightCorner.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picUpperBorder
            // 
            this.picUpperBorder.Image = ((global::System.Drawing.Image)(resources.GetObject("picUpperBorder.Image")));
            this.picUpperBorder.Location = new global::System.Drawing.Point(8, 0);
            this.picUpperBorder.Name = "picUpperBorder";
            this.picUpperBorder.Size = new global::System.Drawing.Size(400, 8);
            this.picUpperBorder.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.picLeftBorder);
            this.panelLeft.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new global::System.Drawing.Point(0, 8);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new global::System.Drawing.Size(8, 137);
            // 
            // picLeftBorder
            // 
            this.picLeftBorder.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.picLeftBorder.Image = ((global::System.Drawing.Image)(resources.GetObject("picLeftBorder.Image")));
            this.picLeftBorder.Location = new global::System.Drawing.Point(0, 0);
            this.picLeftBorder.Name = "picLeftBorder";
            this.picLeftBorder.Size = new global::System.Drawing.Size(8, 137);
            this.picLeftBorder.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.picRightBorder);
            this.panelRight.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new global::System.Drawing.Point(221, 8);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new global::System.Drawing.Size(8, 137);
            // 
            // picRightBorder
            // 
            this.picRightBorder.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.picRightBorder.Image = ((global::System.Drawing.Image)(resources.GetObject("picRightBorder.Image")));
            this.picRightBorder.Location = new global::System.Drawing.Point(0, 0);
            this.picRightBorder.Name = "picRightBorder";
            this.picRightBorder.Size = new global::System.Drawing.Size(8, 137);
            this.picRightBorder.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.picLowerRightCorner);
            this.panelBottom.Controls.Add(this.picBottomLeftCorner);
            this.panelBottom.Controls.Add(this.picLowerBorder);
            this.panelBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new global::System.Drawing.Point(0, 145);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new global::System.Drawing.Size(229, 8);
            // 
            // picLowerRightCorner
            // 
            this.picLowerRightCorner.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.picLowerRightCorner.Image = ((global::System.Drawing.Image)(resources.GetObject("picLowerRightCorner.Image")));
            this.picLowerRightCorner.Location = new global::System.Drawing.Point(221, 0);
            this.picLowerRightCorner.Name = "picLowerRightCorner";
            this.picLowerRightCorner.Size = new global::System.Drawing.Size(8, 8);
            this.picLowerRightCorner.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picBottomLeftCorner
            // 
            this.picBottomLeftCorner.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.picBottomLeftCorner.Image = ((global::System.Drawing.Image)(resources.GetObject("picBottomLeftCorner.Image")));
            this.picBottomLeftCorner.Location = new global::System.Drawing.Point(0, 0);
            this.picBottomLeftCorner.Name = "picBottomLeftCorner";
            this.picBottomLeftCorner.Size = new global::System.Drawing.Size(8, 8);
            this.picBottomLeftCorner.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picLowerBorder
            // 
            this.picLowerBorder.Image = ((global::System.Drawing.Image)(resources.GetObject("picLowerBorder.Image")));
            this.picLowerBorder.Location = new global::System.Drawing.Point(8, 0);
            this.picLowerBorder.Name = "picLowerBorder";
            this.picLowerBorder.Size = new global::System.Drawing.Size(400, 8);
            this.picLowerBorder.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // DisplayPanel
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Name = "DisplayPanel";
            this.Size = new global::System.Drawing.Size(229, 153);
            this.panelTop.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
