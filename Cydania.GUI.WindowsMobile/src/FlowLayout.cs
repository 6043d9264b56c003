using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cydania.GUI.WindowsMobile
{
	/// <summary>
	/// Summary description for FlowLayout.
	/// </summary>
	public class FlowLayout : System.ComponentModel.Component
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// One delegate is kept so the same instance can be removed from a control that is being
        /// replaced.
        /// </summary>
        private EventHandler controlResizeHandler;

		public FlowLayout()
		{
			// This call is required by the Component Designer.
			InitializeComponent();

            controlResizeHandler = new EventHandler(control_Resize);
		}

		public FlowLayout(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();

            controlResizeHandler = new EventHandler(control_Resize);
		}

        protected int spacing = 4;

        #region Public Properties
        public Control Control
        {
            get
            {
                return control;
            }
            // Unhooks the old control, hooks the new one, then lays it out at once. Setting null
            // leaves the old children where they are. Layout reruns only on a resize or a Spacing
            // change, not when children are added.
            set
            {
                if (value == control)
                {
                    return;
                }

                if (null != control)
                {
                    // Unhook whatever we were connected to
                    control.Resize -= controlResizeHandler;
                }

                control = value;

                if (null != control)
                {
                    // Hook up to the new control
                    control.Resize += controlResizeHandler;
                    PerformLayout();
                }
                OnControlChanged();
            }
        }

        public event EventHandler ControlChanged;
        protected virtual void OnControlChanged()
        {
            if (null != ControlChanged)
            {
                ControlChanged(this, EventArgs.Empty);
            }
        }

        public int Spacing
        {
            get
            {
                return spacing;
            }
            set
            {
                // Validation comes before the equality check, so a negative value always throws.
                // Zero packs children edge to edge.
                if (value < 0)
                {
                    throw new ArgumentException("Negative value not allowed");
                }
                if (value == spacing)
                {
                    return;
                }
                spacing = value;
                PerformLayout();
                OnSpacingChanged();
            }
        }

        public event EventHandler SpacingChanged;
        protected virtual void OnSpacingChanged()
        {
            if (null != SpacingChanged)
            {
                SpacingChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        protected Control control;

        #region Auto Layout
        private void control_Resize(object sender, System.EventArgs evt)
        {
            PerformLayout();
        }

        /// <summary>
        /// Places children in Controls order, left to right, starting at (spacing, spacing) with
        /// spacing between them. A child fits only if its whole rectangle lies inside the
        /// container. With width 100, spacing 4 and children 40 wide, the children land at x = 4
        /// and x = 48. The third would end at 132, so it starts the next row at y = 4 + rowHeight +
        /// 4.
        /// </summary>
        private void PerformLayout()
        {
            if (null == control)
            {
                return;
            }
            Rectangle container = new Rectangle(0, 0, control.Width, control.Height);
            
            Point position = new Point(spacing, spacing);
            int controlsInRow = 0;
            int rowHeight = 0;
            foreach (Control c in control.Controls)
            {
                Rectangle itemRect = new Rectangle(position.X, position.Y, c.Width, c.Height);
                if (container.Contains(itemRect))
                {
                    // The item will fit in the remainder of this row, drop it in
                    c.Location = new Point(itemRect.X, itemRect.Y);
                    position.X += c.Width + spacing;
                    controlsInRow++;
                    rowHeight = Math.Max(rowHeight, c.Height);
                }
                else
                {
                    // Does not fit on the row, but check to see if we just started a new row
                    if (controlsInRow == 0)
                    {
                        // Overlaps the sides of the container, but put it here anyway
                        c.Location = new Point(itemRect.X, itemRect.Y);
                        // Prepare for the next control
                        position.X = spacing;
                        position.Y += c.Height + spacing;
                        // Y is already past this child, so the next row starts with no height.
                        rowHeight = 0;
                    }
                    else
                    {
                        // Just go to the next row and try again
                        position.X = spacing;
                        position.Y += rowHeight + spacing;
                        // The child is placed on the new row without checking its fit again.
                        c.Location = new Point(position.X, position.Y);
                        position.X += c.Width + spacing;
                        rowHeight = c.Height;
                        controlsInRow = 1;
                    }
                }
            }
        }
        #endregion
	}
}
