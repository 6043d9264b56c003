/*
 * Draws text with a drop shadow: OnPaintBackground draws it in the shadow colour, offset by
 * ShadowDistance, and OnPaint then draws it again in the fore colour, both at the position
 * GetTextPosition derives from TextAlign. Two brushes created in the constructor carry the
 * colours, and the ForeColor and ShadowColor setters recolour them in place. With AutoSize on, the
 * control is resized to the measured text whenever LabelText or AutoSize is set or the control is
 * resized, and a flag stops that resize from re-entering OnResize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Cydania.GUI.WindowsMobile;

namespace Cydania.GUI.WindowsMobile
{
    /// <summary>
    /// Summary description for Label.
    /// </summary>
    public class ShadowedLabel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Owned by this control and disposed in Dispose; the setters recolour these brushes
        /// instead of replacing them.
        /// </summary>
        private SolidBrush shadowBrush;
        private SolidBrush textBrush;
        /// <summary>
        /// Pixel offset added to both X and Y of the shadow; 1 puts it one pixel right of and below
        /// the text.
        /// </summary>
        protected float shadowDistance = 1;
        protected Color shadowColor = Color.DarkGray;
        protected ControlContentAlignment textAlign = ControlContentAlignment.TopLeft;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ShadowedLabel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Create brushes
            shadowBrush = new SolidBrush(this.ShadowColor);
            // Taken from ForeColor once here; afterwards only the ForeColor setter keeps it in
            // step.
            textBrush = new SolidBrush(this.ForeColor);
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
            // Both brushes are created unconditionally in the constructor, so they are disposed on
            // every explicit dispose, whether or not components exists.
            if (disposing)
            {
                shadowBrush.Dispose();
                textBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Window Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Label
            // 
            this.Name = "Label";
            this.Size = new System.Drawing.Size(95, 18);
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base fill comes first so the shadow lands on the cleared background, and OnPaint
            // then draws the main text over it.
            base.OnPaintBackground(e);

            // Draw rendering stuff here
            Point textPos = GetTextPosition(e.Graphics);
            // The rounded text position plus the unrounded distance: with text at (28, 2) and a
            // distance of 1.5, the shadow lands at (29.5, 3.5).
            e.Graphics.DrawString(this.Text, this.Font, shadowBrush, textPos.X + shadowDistance, textPos.Y + shadowDistance);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Point textPos = GetTextPosition(e.Graphics);
            e.Graphics.DrawString(this.Text, this.Font, textBrush, textPos.X, textPos.Y);
        }

        /// <summary>
        /// Measures the text and offsets it inside the control by TextAlign: Center splits the
        /// spare space in half, Right and Bottom use all of it, Left and Top use none. Example: a
        /// 95x18 label whose text measures 40x14, with MiddleCenter, gives x = (95 - 40) / 2 = 27.5
        /// and y = (18 - 14) / 2 = 2, returned as (28, 2). Text wider or taller than the control
        /// gives negative offsets, so it starts beyond the left or top edge.
        /// </summary>
        protected Point GetTextPosition(Graphics gfx)
        {
            SizeF textSize = gfx.MeasureString(this.LabelText, this.Font);

            float x = 0, y = 0;
            // An alignment outside these nine cases keeps (0, 0), the same as TopLeft.
            switch (this.TextAlign)
            {
                case ControlContentAlignment.TopCenter:
                    x = (this.Width - textSize.Width) / 2f;
                    break;
                case ControlContentAlignment.TopLeft:
                    break;
                case ControlContentAlignment.TopRight:
                    x = this.Width - textSize.Width;
                    break;
                case ControlContentAlignment.MiddleCenter:
                    x = (this.Width - textSize.Width) / 2f;
                    y = (this.Height - textSize.Height) / 2f;
                    break;
                case ControlContentAlignment.MiddleLeft:
                    y = (this.Height - textSize.Height) / 2f;
                    break;
                case ControlContentAlignment.MiddleRight:
                    x = this.Width - textSize.Width;
                    y = (this.Height - textSize.Height) / 2f;
                    break;
                case ControlContentAlignment.BottomCenter:
                    x = (this.Width - textSize.Width) / 2f;
                    y = (this.Height - textSize.Height);
                    break;
                case ControlContentAlignment.BottomLeft:
                    y = this.Height - textSize.Height;
                    break;
                case ControlContentAlignment.BottomRight:
                    x = (this.Width - textSize.Width);
                    y = (this.Height - textSize.Height);
                    break;
            }

            return new System.Drawing.Point((int)Math.Round(x), (int)Math.Round(y));
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // The brush colour is set before base.ForeColor, so any repaint the base raises
                // for the change already uses the new colour.
                if (value == this.ForeColor)
                {
                    return;
                }
                textBrush.Color = value;
                base.ForeColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// True only while AutoSizeDimensions is setting Size, so OnResize can tell that resize
        /// apart from one made elsewhere.
        /// </summary>
        private bool isAutoSizing = false;
        private void AutoSizeDimensions()
        {
            isAutoSizing = true;
            Graphics gfx = this.CreateGraphics();
            SizeF textSize = gfx.MeasureString(this.LabelText, this.Font);
            gfx.Dispose();
            // Ceiling keeps the whole text inside the control, so a measured 40.3x13.2 becomes
            // 41x14. Setting Size re-enters OnResize while the flag is still set.
            this.Size = new System.Drawing.Size((int)Math.Ceiling(textSize.Width), (int)Math.Ceiling(textSize.Height));
            isAutoSizing = false;
        }

        protected override void OnResize(EventArgs e)
        {
            // During an autosize, the base resize handling, and with it the Resize event, is
            // skipped.
            if (!isAutoSizing)
            {
                base.OnResize(e);
            }
            // Any other resize with AutoSize on snaps the size straight back to the text size, so
            // the label cannot be sized away from its text.
            if (AutoSize && !isAutoSizing)
            {
                AutoSizeDimensions();
            }
            // Repaints on every resize because the alignment offsets depend on the current width
            // and height.
            this.Refresh();
        }

        #region Public Properties
        /// <summary>
        /// Assigning Text directly bypasses this setter, so it neither autosizes nor raises
        /// LabelTextChanged; this class overrides neither Text nor OnTextChanged.
        /// </summary>
        public string LabelText
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (value == base.Text)
                {
                    return;
                }
                base.Text = value;
                if (AutoSize)
                {
                    AutoSizeDimensions();
                }
                this.Refresh();
                this.OnLabelTextChanged();
            }
        }

        public event EventHandler LabelTextChanged;
        protected virtual void OnLabelTextChanged()
        {
            if (null != LabelTextChanged)
            {
                LabelTextChanged(this, EventArgs.Empty);
            }
        }

        public float ShadowDistance
        {
            get
            {
                return shadowDistance;
            }
            set
            {
                if (value == shadowDistance)
                {
                    return;
                }
                // The equality check runs first, so the current value is accepted without
                // validation; fractional distances are allowed.
                if (value < 0)
                {
                    throw new ArgumentException("Must be >= 0", "ShadowDistance");
                }
                shadowDistance = value;
                this.Refresh();
                this.OnShadowDistanceChanged();
            }
        }

        public event EventHandler ShadowDistanceChanged;
        protected virtual void OnShadowDistanceChanged()
        {
            if (null != ShadowDistanceChanged)
            {
                ShadowDistanceChanged(this, EventArgs.Empty);
            }
        }

        public Color ShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                if (value == shadowColor)
                {
                    return;
                }
                shadowColor = value;
                // The field and the brush are updated together, so the getter and the drawn shadow
                // agree.
                shadowBrush.Color = value;
                this.Refresh();
                this.OnShadowColorChanged();
            }
        }

        public event EventHandler ShadowColorChanged;
        protected virtual void OnShadowColorChanged()
        {
            if (null != ShadowColorChanged)
            {
                ShadowColorChanged(this, EventArgs.Empty);
            }
        }

        public ControlContentAlignment TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                if (value == textAlign)
                {
                    return;
                }
                textAlign = value;
                this.Refresh();
                this.OnTextAlignChanged();
            }
        }

        public event EventHandler TextAlignChanged;
        protected virtual void OnTextAlignChanged()
        {
            if (null != TextAlignChanged)
            {
                TextAlignChanged(this, EventArgs.Empty);
            }
        }

        protected bool autoSize;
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
                autoSize = value;
                // Switching on resizes to the text at once; switching off leaves the current size
                // as it is.
                if (autoSize)
                {
                    AutoSizeDimensions();
                }
                OnAutoSizeChanged();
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
    }
}
