using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Cydania.GUI.WindowsMobile;

namespace Cydania.GUI.WindowsMobile
{
	/// <summary>
	/// Summary description for ListViewEx.
	/// </summary>
	public class ListViewEx : System.Windows.Forms.ListView
	{
		/// <summary>
		/// The brush takes BackColor once, at construction; nothing in this class recolours it
		/// later.
		/// </summary>
		private Brush bgBrush;
        protected BorderStyle borderStyle;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ListViewEx()
		{
			InitializeComponent();
			bgBrush = new SolidBrush(this.BackColor);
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
			if (disposing)
			{
				bgBrush.Dispose();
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

        #region Public Properties
        /// <summary>
        /// Keeps its own value and repaints; it hides ListView.BorderStyle, so the base property is
        /// not set by this.
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                if (value == borderStyle)
                {
                    return;
                }
                borderStyle = value;
                this.Refresh();
                this.OnBorderStyleChanged();
            }
        }

        public event EventHandler BorderStyleChanged;
        protected virtual void OnBorderStyleChanged()
        {
            if (null != BorderStyleChanged)
            {
                BorderStyleChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Fills the whole control with the one brush and never calls the base.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(bgBrush, 0, 0, this.Width, this.Height);
        }
	}
}
