/*
 * A landscape yes/no message screen: a title label and a multiline text box sit above two image
 * buttons. Pressing either button records Yes or No, asks the assigned screen controller to
 * navigate back, then raises DialogClosed. The screen lifecycle callbacks do nothing, and those
 * returning bool always return true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
	public class MsgBoxScreen : System.Windows.Forms.UserControl, IDialogBox, IScreen
	{
		private System.ComponentModel.IContainer components;

		private ImageButton btnNo;
		private ImageButton btnYes;
		private DisplayPanel displayPanel1;
		private ShadowedLabel lblTitle;
		private TextBox txtMessage;
		private TitleBar titleBar1;
		private IScreenController screenController;
		/// <summary>
		/// Written only by CloseDialog, so it reads None until one of the two buttons is pressed.
		/// </summary>
		private DialogResult dialogResult;

		protected override void Dispose( bool disposing )
		{			
			if( disposing )
			{
				 if(components != null)
				 {
					 components.Dispose();
				 }
			}
			
			base.Dispose( disposing );
		}
		#region Code généré par le Concepteur de composants
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager( typeof( MsgBoxScreen ) );
			this.btnNo = new ImageButton();
			this.btnYes = new ImageButton();
			this.lblTitle = new ShadowedLabel();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.displayPanel1 = new DisplayPanel();
			this.titleBar1 = new TitleBar();
			this.SuspendLayout();
			// 
			// btnNo
			// 
			this.btnNo.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
			this.btnNo.AutoSize = false;
			this.btnNo.ButtonDisabledImage = ( (Image)( resources.GetObject( "btnNo.ButtonDisabledImage" ) ) );
			this.btnNo.ButtonDownImage = ( (Image)( resources.GetObject( "btnNo.ButtonDownImage" ) ) );
			this.btnNo.ButtonSelectedImage = ( (Image)( resources.GetObject( "btnNo.ButtonSelectedImage" ) ) );
			this.btnNo.ButtonUpImage = ( (Image)( resources.GetObject( "btnNo.ButtonUpImage" ) ) );
			this.btnNo.Location = new System.Drawing.Point( 92, 166 );
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size( 112, 72 );
			this.btnNo.TabIndex = 1;
			this.btnNo.Click += new EventHandler( this.btnNo_Click );
			// 
			// btnYes
			// 
			this.btnYes.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
			this.btnYes.AutoSize = false;
			this.btnYes.ButtonDisabledImage = ( (Image)( resources.GetObject( "btnYes.ButtonDisabledImage" ) ) );
			this.btnYes.ButtonDownImage = ( (Image)( resources.GetObject( "btnYes.ButtonDownImage" ) ) );
			this.btnYes.ButtonSelectedImage = ( (Image)( resources.GetObject( "btnYes.ButtonSelectedImage" ) ) );
			this.btnYes.ButtonUpImage = ( (Image)( resources.GetObject( "btnYes.ButtonUpImage" ) ) );
			this.btnYes.Location = new System.Drawing.Point( 205, 166 );
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size( 113, 72 );
			this.btnYes.TabIndex = 0;
			this.btnYes.Click += new EventHandler( this.btnYes_Click );
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = false;
			this.lblTitle.BackColor = Color.FromArgb( ( (System.Byte)( 101 ) ), ( (System.Byte)( 101 ) ), ( (System.Byte)( 101 ) ) );
			this.lblTitle.Font = new Font( "Arial", 14F, FontStyle.Regular );
			this.lblTitle.ForeColor = Color.FromArgb( ( (System.Byte)( 250 ) ), ( (System.Byte)( 206 ) ), ( (System.Byte)( 1 ) ) );
			this.lblTitle.LabelText = "Caption";
			this.lblTitle.Location = new System.Drawing.Point( 10, 43 );
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.ShadowColor = Color.FromArgb( ( (System.Byte)( 50 ) ), ( (System.Byte)( 50 ) ), ( (System.Byte)( 50 ) ) );
			this.lblTitle.ShadowDistance = 2F;
			this.lblTitle.Size = new System.Drawing.Size( 218, 26 );
			this.lblTitle.TabIndex = 3;
			this.lblTitle.TabStop = false;
			this.lblTitle.TextAlign = ControlContentAlignment.MiddleCenter;
			// 
			// txtMessage
			// 
			this.txtMessage.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
				| AnchorStyles.Left )
				| AnchorStyles.Right ) ) );
			this.txtMessage.BackColor = Color.FromArgb( ( (System.Byte)( 101 ) ), ( (System.Byte)( 101 ) ), ( (System.Byte)( 101 ) ) );
			this.txtMessage.BorderStyle = BorderStyle.None;
			this.txtMessage.Font = new Font( "Arial", 10F, FontStyle.Regular );
			this.txtMessage.ForeColor = Color.FromArgb( ( (System.Byte)( 250 ) ), ( (System.Byte)( 206 ) ), ( (System.Byte)( 1 ) ) );
			this.txtMessage.Location = new System.Drawing.Point( 11, 69 );
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size( 297, 83 );
			this.txtMessage.TabIndex = 2;
			this.txtMessage.TabStop = false;
			this.txtMessage.Text = "Message";
			// 
			// displayPanel1
			// 
			this.displayPanel1.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
				| AnchorStyles.Left )
				| AnchorStyles.Right ) ) );
			this.displayPanel1.BackColor = Color.FromArgb( ( (System.Byte)( 101 ) ), ( (System.Byte)( 101 ) ), ( (System.Byte)( 101 ) ) );
			this.displayPanel1.Location = new System.Drawing.Point( 3, 36 );
			this.displayPanel1.Name = "displayPanel1";
			this.displayPanel1.Size = new System.Drawing.Size( 314, 124 );
			this.displayPanel1.TabIndex = 4;
			this.displayPanel1.TabStop = false;
			// 
			// titleBar1
			// 
			this.titleBar1.Dock = DockStyle.Top;
			this.titleBar1.Location = new System.Drawing.Point( 0, 0 );
			this.titleBar1.Name = "titleBar1";
			this.titleBar1.Size = new System.Drawing.Size( 320, 30 );
			this.titleBar1.TabIndex = 5;
			this.titleBar1.TitleImage = ( (Image)( resources.GetObject( "titleBar1.TitleImage" ) ) );
			// 
			// MsgBoxScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb( ( (System.Byte)( 120 ) ), ( (System.Byte)( 120 ) ), ( (System.Byte)( 120 ) ) );
			this.Controls.Add( this.titleBar1 );
			this.Controls.Add( this.txtMessage );
			this.Controls.Add( this.lblTitle );
			this.Controls.Add( this.btnYes );
			this.Controls.Add( this.btnNo );
			this.Controls.Add( this.displayPanel1 );
			this.Name = "MsgBoxScreen";
			this.Size = new System.Drawing.Size( 320, 240 );
			this.ResumeLayout( false );

		}
		#endregion

		public MsgBoxScreen()
		{
			// Keeps the placeholder caption and message; only the message can be changed
			// afterwards, since no member sets the caption.
			InitializeComponent();
		}

		/// <summary>
		/// Replaces the placeholder texts "Caption" and "Message" set by InitializeComponent.
		/// </summary>
		public MsgBoxScreen( string caption, string message )
		{
			InitializeComponent();
			lblTitle.LabelText = caption;
			txtMessage.Text = message;
		}

		/// <summary>
		/// Reads and writes the text box directly, so it can replace the message passed to the
		/// constructor.
		/// </summary>
		public string Message
		{
			get
			{
				return this.txtMessage.Text;
			}

			set
			{
				this.txtMessage.Text = value;
			}
		}

		/// <summary>
		/// Key presses are ignored; an answer can only come from the two buttons' Click handlers.
		/// </summary>
		public void OnKeyDownEx( KeyEventArgs e )
		{
		}

		#region IScreen Members

		public void Activate()
		{
		}

		public bool Deactivate()
		{
			return true;
		}

		public IScreenController ScreenController
		{
			get
			{
				return screenController;
			}

			set
			{
				screenController = value;
			}
		}

		public bool OnOKClicked()
		{
			return true;
		}

		public bool OnCloseClicked()
		{
			return true;
		}

		public ScreenOrientation Orientation
		{
			get
			{
				// Always landscape, which matches the 320x240 layout built in InitializeComponent.
				return ScreenOrientation.Landscape;
			}
		}

		#endregion

		#region IDialogBox Member


		/// <summary>
		/// Stays DialogResult.None until a button is pressed.
		/// </summary>
		public DialogResult DialogResult
		{
			get
			{
				return dialogResult;
			}
		}

		/// <summary>
		/// Backing delegate for DialogClosed; add and remove only forward to it, and OnCloseDialog
		/// invokes it.
		/// </summary>
		private EventHandler m_DialogClosed;
		public event EventHandler DialogClosed
		{
			add
			{
				m_DialogClosed += value;
			}
			remove
			{
				m_DialogClosed -= value;
			}
		}

		#endregion

		private void btnNo_Click( object sender, System.EventArgs e )
		{
			this.CloseDialog( DialogResult.No );
		}

		private void btnYes_Click( object sender, System.EventArgs e )
		{
			this.CloseDialog( DialogResult.Yes );
		}

		/// <summary>
		/// Stores the answer before navigating back and before raising DialogClosed, so listeners
		/// that read DialogResult see Yes or No. ScreenController must be set before either button
		/// is pressed.
		/// </summary>
		private void CloseDialog( DialogResult result )
		{
			this.dialogResult = result;
			// Runs before the event, so subscribers are notified after the controller has been
			// asked to navigate back.
			screenController.NavigateBack();
			OnCloseDialog();
		}

		private void OnCloseDialog()
		{
			// With no subscribers, closing only navigates back.
			if ( m_DialogClosed != null )
			{
				m_DialogClosed( this, EventArgs.Empty );
			}
		}
	}
}
