/*
 * Draws a button from up to four images, picking one by the Enabled flag and by a State value that
 * the mouse, focus and Return key handlers move between Up, Down and Selected. Each State change
 * repaints at once, and OnPaint stretches the chosen image over the whole control, with a missing
 * down, selected or disabled image replaced by the up image. Right and Down arrows move focus
 * forward through the top-level control's tab stops, Up and Left move it back, both wrapping at
 * the ends. Return, or a release forwarded by Menu through OnMenuMouseUp, raises Click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Cydania.GUI.WindowsMobile;

namespace Cydania.GUI.WindowsMobile
{
	/// <summary>
	/// Summary description for ImageButton.
	/// </summary>
    public class ImageButton : System.Windows.Forms.UserControl, IMenuItem
    {
        /// <summary>
        /// Dispose here does not dispose any of these images, so whoever assigns them keeps
        /// responsibility for them.
        /// </summary>
        protected Image buttonDownImage;
        protected Image buttonDisabledImage;
        protected Image buttonUpImage;
        protected Image buttonSelectedImage;
        /// <summary>
        /// Written only through the State setter in this class, which repaints on each real change.
        /// </summary>
        protected ButtonState state;
        /// <summary>
        /// Backing value for AutoSize; it is read only when ButtonUpImage is assigned.
        /// </summary>
        protected bool autoSize;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ImageButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Window Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            // 
            // ImageButton
            // 
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ImageButton";
            this.Size = new System.Drawing.Size(104, 29);
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// The image is stretched from its full pixel size onto the control's full size, so a 48x24
        /// image on the default 104x29 control is drawn scaled to 104x29. Base painting is used
        /// only when no image was chosen.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = null;

            if (this.Enabled)
            {
                switch (State)
                {
                    case ButtonState.Up:
                        image = buttonUpImage;
                        break;
                    case ButtonState.Down:
                        image = (buttonDownImage != null) ? buttonDownImage : buttonUpImage;
                        break;
                    case ButtonState.Selected:
                        image = (buttonSelectedImage != null) ? buttonSelectedImage : buttonUpImage;
                        break;
                }
            }
            else
            {
                // We want a disabled image, but if we don't have one default to the up image
                image = (buttonDisabledImage != null) ? buttonDisabledImage : buttonUpImage;
            }

            if (null != image)
            {
                Rectangle imageRect = new Rectangle(0, 0, image.Width, image.Height);
                Rectangle drawRect = new Rectangle(0, 0, this.Width, this.Height);

                e.Graphics.DrawImage(image, drawRect, imageRect, GraphicsUnit.Pixel);

                return;
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The background fill is skipped whenever an up image exists, because each branch in
        /// OnPaint falls back to it and the stretched image then covers the whole control.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (null == buttonUpImage)
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Refresh repaints immediately, so the disabled image, or the state image after
            // re-enabling, appears without waiting for another invalidation.
            this.Refresh(); 
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.State = ButtonState.Down;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release returns to Selected while the button still has focus, otherwise to Up.
            this.State = (this.Focused) ? ButtonState.Selected : ButtonState.Up;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.State = ButtonState.Selected;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.State = ButtonState.Up;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // The D-pad's arrows reach OnKeyDown, as on the device, instead of moving the focus.
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right
                || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Return shows the pressed image for 100 ms: the State setter repaints synchronously,
            // and Thread.Sleep holds the UI thread so the press stays visible before the state is
            // restored. Click itself is raised later, in OnKeyUp.
            if (e.KeyCode == Keys.Return)
            {
                this.State = ButtonState.Down;
                Thread.Sleep(100);
                this.State = (this.Focused) ? ButtonState.Selected : ButtonState.Up;
            }
            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Down)
            {
                if (null != this.TopLevelControl)
                {
                    // Moves forward through tab stops, including nested children, and wraps from
                    // the last control back to the first.
                    this.TopLevelControl.SelectNextControl(this, true, true, true, true);
                }
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
            {
                if (null != this.TopLevelControl)
                {
                    // Same search run backwards, wrapping from the first control to the last.
                    this.TopLevelControl.SelectNextControl(this, false, true, true, true);
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Click is raised on release, after OnKeyDown has already shown and cleared the press.
            if (e.KeyCode == Keys.Return)
            {
                this.OnClick(EventArgs.Empty);
            }
        }

        #region
        public Image ButtonDownImage
        {
            get
            {
                return buttonDownImage;
            }
            set
            {
                if (value == buttonDownImage)
                {
                    return;
                }
                buttonDownImage = value;
                // Unlike ButtonUpImage, this setter neither resizes nor repaints; the new image is
                // first drawn at the next paint in the Down state.
                this.OnButtonDownImageChanged();
            }
        }

        public event EventHandler ButtonDownImageChanged;
        protected virtual void OnButtonDownImageChanged()
        {
            if (null != ButtonDownImageChanged)
            {
                ButtonDownImageChanged(this, EventArgs.Empty);
            }
        }

        public Image ButtonDisabledImage
        {
            get
            {
                return buttonDisabledImage;
            }
            set
            {
                if (value == buttonDisabledImage)
                {
                    return;
                }
                buttonDisabledImage = value;
                this.OnButtonDisabledImageChanged();
            }
        }

        public event EventHandler ButtonDisabledImageChanged;
        protected virtual void OnButtonDisabledImageChanged()
        {
            if (null != ButtonDisabledImageChanged)
            {
                ButtonDisabledImageChanged(this, EventArgs.Empty);
            }
        }

        public Image ButtonUpImage
        {
            get
            {
                return buttonUpImage;
            }
            set
            {
                if (value == buttonUpImage)
                {
                    return;
                }
                buttonUpImage = value; 
                // With AutoSize on, the control takes the up image's exact size, so a 64x64 image
                // turns the default 104x29 control into 64x64. If resizing throws, the exception
                // is swallowed and the old size stays.
                if (null != buttonUpImage && this.AutoSize)
                {
                    try
                    {
                        this.Size = buttonUpImage.Size;
                    }
                    catch
                    {
                        // Here it seems unable to change the size
                    }
                }
                try
                {
                    // Repaints even when the size did not change; an exception from Refresh is
                    // swallowed so the change event below still fires.
                    this.Refresh();
                }
                catch
                {
                }
                this.OnButtonUpImageChanged();
            }
        }

        public event EventHandler ButtonUpImageChanged;
        protected virtual void OnButtonUpImageChanged()
        {
            if (null != ButtonUpImageChanged)
            {
                ButtonUpImageChanged(this, EventArgs.Empty);
            }
        }

        public Image ButtonSelectedImage
        {
            get
            {
                return buttonSelectedImage;
            }
            set
            {
                if (value == buttonSelectedImage)
                {
                    return;
                }
                buttonSelectedImage = value;
                this.OnButtonSelectedImageChanged();
            }
        }

        public event EventHandler ButtonSelectedImageChanged;
        protected virtual void OnButtonSelectedImageChanged()
        {
            if (null != ButtonSelectedImageChanged)
            {
                ButtonSelectedImageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Assigning the current value does nothing; each real change repaints synchronously
        /// through Refresh and only then calls OnStateChanged.
        /// </summary>
        protected ButtonState State
        {
            get
            {
                return state;
            }
            set
            {
                if (value == state)
                {
                    return;
                }
                state = value;
                this.Refresh();
                OnStateChanged();
            }
        }

        /// <summary>
        /// Empty hook for subclasses, called after the repaint for every real state change.
        /// </summary>
        protected virtual void OnStateChanged()
        { }

        public bool AutoSize
        {
            get
            {
                return autoSize;
            }
            set
            {
                if (value == autoSize)
                {
                    return;
                }
                // Only records the flag and raises the event; the resize to the up image happens
                // the next time ButtonUpImage is assigned.
                autoSize = value;
                this.OnAutoSizeChanged();
            }
        }

        public event EventHandler AutoSizeChanged;
        protected virtual void OnAutoSizeChanged()
        {
            if (null != AutoSizeChanged)
            {
                AutoSizeChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region IMenuItem Members

        /// <summary>
        /// Menu passes coordinates already converted into this button's client space, and the press
        /// runs the same state change as a direct mouse down.
        /// </summary>
        public void OnMenuMouseDown(MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        public void OnMenuMouseUp(MouseEventArgs e)
        {
            // Click is raised here explicitly because this release arrives through Menu's
            // forwarding rather than as this control's own mouse input.
            this.OnMouseUp(e);
            this.OnClick(EventArgs.Empty);
        }

        #endregion
    }
}
