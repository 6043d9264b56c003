using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Cydania.GUI.WindowsMobile;

namespace Cydania.GUI.WindowsMobile
{
	/// <summary>
	/// Summary description for Menu.
	/// </summary>
    public class Menu : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Height the menu grows to when opening. It starts as the designer height and is replaced
        /// by the current height on every close.
        /// </summary>
        protected int menuHeight;
        protected const int AnimationSteps = 15;
        protected const int AnimationTime = 200;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            // 
            // Menu
            // 
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "Menu";
            this.Size = new System.Drawing.Size(120, 102);
            this.ResumeLayout(false);
		}
		#endregion

		public Menu()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // The height must be read before hiding. The menu starts hidden with IsClosed true.
            menuHeight = this.Height;
            this.Hide();
		}

        protected bool isClosed = true;
        #region Public Properties
        public bool IsClosed
        {
            get
            {
                return isClosed;
            }
            private set
            {
                isClosed = value;
            }
        }
        #endregion

        /// <summary>
        /// position is the screen point for the menu's bottom-left corner; the menu grows upward
        /// from it. Parent must be set. Each frame sleeps 13 ms on the UI thread, so input waits
        /// until the animation ends.
        /// </summary>
        public void OpenMenu(Point position)
        {
            // Found we need to add in the parent's offset, used to be on the screen but since this is a control within the parent's client area it expects to be in the parent's coordinate system
            this.Location = this.Parent.PointToClient(position);
            // Capture keeps mouse events coming here even outside the bounds, so OnMouseUp can
            // close the menu on an outside click.
            Capture = true;
            this.Size = new Size(this.Width, 0);
            this.Show();

            Animation animation = new Animation(0f, ((menuHeight > 0) ? menuHeight : this.Height), AnimationSteps);
            do
            {
                this.Size = new Size(this.Width, (int)Math.Round(animation.Next));
                // Found we need to add in the parent's offset, used to be on the screen but since this is a control within the parent's client area it expects to be in the parent's coordinate system
                this.Location = this.Parent.PointToClient(new Point(position.X, position.Y - this.Height));
                this.Refresh();
                Thread.Sleep(AnimationTime / AnimationSteps);
            }
            while (!animation.IsFinished);
            this.Focus();
            IsClosed = false;
        }

        public void CloseMenu()
        {
            if (IsClosed)
            {
                return;
            }
            menuHeight = this.Height;

            // Transform our bottom-left corner into screen coordinates so we can control the shrink direction
            Point bottomLeft = this.Parent.PointToScreen(new Point(this.Location.X, this.Location.Y + this.Height));

            if (0 == this.Height)
            {
                return;
            }
            Animation animation = new Animation(this.Height, 0, AnimationSteps);
            do
            {
                this.Size = new Size(this.Width, (int)Math.Round(animation.Next));
                this.Location = this.Parent.PointToClient(new Point(bottomLeft.X, bottomLeft.Y - this.Height));
                // The parent is refreshed so the area the menu uncovers is redrawn.
                this.Parent.Refresh();
                Thread.Sleep(AnimationTime / AnimationSteps);
            }
            while (!animation.IsFinished);
            this.Hide();
            Capture = false;

            IsClosed = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Let the base do something if the mouse was outside the menu
            if (!InsideMenu(e.X, e.Y))
            {
                base.OnMouseDown(e);
                return;
            }

            // If we're here then we got a mouse down event for a control in our Controls collection
            foreach (Control c in this.Controls)
            {
                if (c is IMenuItem)
                {
                    if (c.Bounds.Contains(e.X, e.Y))
                    {
                        // Make a version of the Mouse Event args for the enclosed control
                        Point createPoint = this.PointToScreen(new Point(e.X, e.Y));
                        createPoint = c.PointToClient(createPoint);
                        MouseEventArgs innerArgs = new MouseEventArgs(e.Button, 1, createPoint.X, createPoint.Y, 0);
                        (c as IMenuItem).OnMenuMouseDown(innerArgs);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!InsideMenu(e.X, e.Y))
            {
                // This relies on Capture: a release outside the bounds only arrives because the
                // mouse is captured.
                CloseMenu();
                base.OnMouseUp(e);
                return;
            }

            foreach (Control c in this.Controls)
            {
                if (c is IMenuItem)
                {
                    if (c.Bounds.Contains(e.X, e.Y))
                    {
                        // Make a version of the Mouse Event args for the enclosed control
                        Point createPoint = this.PointToScreen(new Point(e.X, e.Y));
                        createPoint = c.PointToClient(createPoint);
                        MouseEventArgs innerArgs = new MouseEventArgs(e.Button, 1, createPoint.X, createPoint.Y, 0);
                        (c as IMenuItem).OnMenuMouseUp(innerArgs);
                    }
                }
            }
            base.OnMouseUp(e);
        }

        protected bool InsideMenu(int x, int y)
        {
            return this.ClientRectangle.Contains(x, y);
        }
	}
}
