/*
 * Adds and removes timing gates for the lap timer and keeps the labels and buttons in step with
 * the gate count and GPS state. When the screen is sited it gets the lap timer and GPS receiver
 * services. Activate subscribes one shared handler to three events: GPS position changes, gate
 * added and gate removed. Deactivate unsubscribes it. Each of those events reruns SynchronizeGUI,
 * so a gate added by the Add button shows up in the count and the next-gate label through the
 * event, not through a direct refresh. The Site setter must run before Activate, because the
 * subscriptions and labels use both services.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Cydania.Gps;
using Cydania.LapTimer;
using Cydania.GUI.WindowsMobile;
using Cydania.GUI;


namespace Cydania.iLap.WindowsMobile.Controls
{
	/// <summary>
	/// Lets the driver add or remove timing gates at the current GPS position and shows the gate
	/// count and the next gate name.
	/// </summary>
	public class LTEditGatesScreen : System.Windows.Forms.UserControl, IScreen
	{
		IScreenController screenController;
		private Cydania.LapTimer.ILapTimer lapTimer;
		private Cydania.Gps.IGpsReceiver gps;
		/// <summary>
		/// A single delegate instance serves all three subscriptions, and DisconnectLapTimer
		/// unsubscribes this same instance.
		/// </summary>
		private System.EventHandler lapTimerValueChangedHandler;

		private System.ComponentModel.IContainer components;
		private ImageButton btnRemoveGate;
		private ImageButton btnAddGate;
		private ImageButton btnDone;
		private ShadowedLabel lblNrOfGates;
		private ShadowedLabel lblGatesTitle;
		private ShadowedLabel lblNextGate;
		private iLap.WindowsMobile.Controls.DisplayPanel displayPanel1;
		private System.Windows.Forms.Panel pnlButtons;
		private Cydania.GUI.WindowsMobile.FlowLayout flowLayout;
		private iLap.WindowsMobile.Controls.TitleBar titleBar1;

		public LTEditGatesScreen()
		{
			InitializeComponent();

			// Hook up ValueChanged event handler
			lapTimerValueChangedHandler = new EventHandler(lapTimer_ValueChanged);
		}

		#region IScreen Members

		public void OnKeyDownEx(KeyEventArgs e)
		{
		}

		/// <summary>
		/// Requires lapTimer and gps to have been resolved by the Site setter, since
		/// ConnectLapTimer and SynchronizeGUI use them without null checks.
		/// </summary>
		public void Activate()
		{
			// Hook up ValueChanged event handler
			ConnectLapTimer();

			// Cleared first, so SynchronizeGUI fills in the next gate at once.
			lblNextGate.LabelText = "";
			SynchronizeGUI();
		}

		/// <summary>
		/// Unsubscribing here stops GPS position updates from repainting this screen while another
		/// screen is shown.
		/// </summary>
		public bool Deactivate()
		{
			// Unhook ValueChanged event handler
			DisconnectLapTimer();

			return true;	// allow to leave this screen
		}

		public IScreenController ScreenController
		{
			get { return screenController; }
			set { screenController = value; }
		}

		public bool OnOKClicked()
		{
			return true;	// allow to leave this screen
		}

		public bool OnCloseClicked()
		{
			return true;	// allow to leave this screen
		}

		public ScreenOrientation Orientation
		{
			get { return ScreenOrientation.Landscape; }
		}

		public override ISite Site
		{
			get 
			{
				return base.Site;
			}
			set 
			{
				base.Site = value;

				if (Site != null)
				{
					// The 'as' casts leave a field null when the site does not provide that
					// service.
					lapTimer = Site.GetService(typeof(ILapTimer)) as ILapTimer;
					gps = Site.GetService(typeof(IGpsReceiver)) as IGpsReceiver;
				}
			}
		}

		#endregion

		#region IObservable implementation
		private void ConnectLapTimer()
		{
			// Position changes matter because the Add button depends on GPS position and heading
			// validity.
			gps.PositionChanged += lapTimerValueChangedHandler;
			lapTimer.GateAdded += lapTimerValueChangedHandler;
			lapTimer.GateRemoved += lapTimerValueChangedHandler;
		}

		private void DisconnectLapTimer()
		{
			gps.PositionChanged -= lapTimerValueChangedHandler;
            lapTimer.GateAdded -= lapTimerValueChangedHandler;
            lapTimer.GateRemoved -= lapTimerValueChangedHandler;
		}
		#endregion IObservable implementation

		#region Observer implementation
		private void lapTimer_ValueChanged(object sender, EventArgs e)
		{
			SynchronizeGUI();
		}
		#endregion Observer implementation


		/// <summary>
		/// With zero gates the count shows "None" and Remove is disabled. With three gates the
		/// count shows "3" and the next label reads "Next Gate: T3".
		/// </summary>
		private void SynchronizeGUI()
		{
			if (lapTimer.NumberOfGates > 0)
            {
                lblNrOfGates.LabelText = lapTimer.NumberOfGates.ToString();
                // Shows the name AddGate will give next; with 2 gates this reads "Next Gate: T2".
                lblNextGate.LabelText = "Next Gate: T" + (lapTimer.NumberOfGates ).ToString();
            }
			else
			{
				lblNrOfGates.LabelText = "None";
				lblNextGate.LabelText = "Next Gate: Start/Finish";
			}

			btnRemoveGate.Enabled = (lapTimer.NumberOfGates > 0 );
            // A gate can only be added with both a valid position and heading.
            btnAddGate.Enabled = gps.HasValidPosition && gps.HasValidHeading;
		}


		private void AddGate()
		{
            string gateName;

            // Names come from the current count: first "Start", then T1, T2; with 3 gates the next
            // is "T3".
            int numGates = lapTimer.NumberOfGates;

            if (numGates == 0 ) {
                gateName = "Start";
            } else {
                gateName = "T" + numGates.ToString();
            }

			// No refresh is called here; the lap timer's GateAdded event reaches
			// lapTimer_ValueChanged, which runs SynchronizeGUI.
			lapTimer.AddGate(gateName);
		}

		private void RemoveGate()
		{
			// Guards the direct call path; an empty timer would otherwise give index -1.
			if (lapTimer.NumberOfGates == 0)
				return;

			// Only the last gate is removed, so the count-based names stay contiguous.
			lapTimer.RemoveGate(lapTimer.NumberOfGates - 1);
		}

		private void btnDone_Click(object sender, System.EventArgs e)
		{
			// Without any gates there is nothing to time, so Done returns to the main screen.
			if (HasGates)
			{
				GoToHorizontalLapTimeScreen();
				return;
			}

			GoToMainScreen();
		}

		private bool HasGates
		{
			// A null lapTimer counts as having no gates, so Done leads to the main screen instead
			// of throwing.
			get { return (lapTimer != null && lapTimer.NumberOfGates > 0); }
		}

		private void GoToMainScreen()
		{
			// Navigation targets are screen keys passed as strings to the screen controller.
			screenController.NavigateTo("Main");
		}

		private void GoToHorizontalLapTimeScreen()
		{
			screenController.NavigateTo("HorizontalLapTime");
		}

		private void btnAddGate_Click(object sender, System.EventArgs e)
		{
			AddGate();
		}

		private void btnRemoveGate_Click(object sender, System.EventArgs e)
		{
			RemoveGate();
		}

		/// <summary>
		/// Only the designer components container is disposed here; the event subscriptions are
		/// removed in Deactivate.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LTEditGatesScreen));
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnRemoveGate = new Cydania.GUI.WindowsMobile.ImageButton();
			this.btnAddGate = new Cydania.GUI.WindowsMobile.ImageButton();
			this.btnDone = new Cydania.GUI.WindowsMobile.ImageButton();
			this.lblNrOfGates = new Cydania.GUI.WindowsMobile.ShadowedLabel();
			this.lblGatesTitle = new Cydania.GUI.WindowsMobile.ShadowedLabel();
			this.lblNextGate = new Cydania.GUI.WindowsMobile.ShadowedLabel();
			this.flowLayout = new Cydania.GUI.WindowsMobile.FlowLayout(this.components);
			this.displayPanel1 = new iLap.WindowsMobile.Controls.DisplayPanel();
			this.titleBar1 = new Cydania.iLap.WindowsMobile.Controls.TitleBar();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.pnlButtons.Controls.Add(this.btnRemoveGate);
			this.pnlButtons.Controls.Add(this.btnAddGate);
			this.pnlButtons.Controls.Add(this.btnDone);
			this.pnlButtons.Location = new System.Drawing.Point(2, 107);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(316, 99);
			// 
			// btnRemoveGate
			// 
			this.btnRemoveGate.AutoSize = false;
			this.btnRemoveGate.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveGate.ButtonDisabledImage")));
			this.btnRemoveGate.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveGate.ButtonDownImage")));
			this.btnRemoveGate.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveGate.ButtonSelectedImage")));
			this.btnRemoveGate.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveGate.ButtonUpImage")));
			this.btnRemoveGate.Enabled = false;
			this.btnRemoveGate.Location = new System.Drawing.Point(1, 1);
			this.btnRemoveGate.Name = "btnRemoveGate";
			this.btnRemoveGate.Size = new System.Drawing.Size(103, 85);
			this.btnRemoveGate.TabIndex = 2;
			this.btnRemoveGate.Click += new System.EventHandler(this.btnRemoveGate_Click);
			// 
			// btnAddGate
			// 
			this.btnAddGate.AutoSize = false;
			this.btnAddGate.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnAddGate.ButtonDisabledImage")));
			this.btnAddGate.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnAddGate.ButtonDownImage")));
			this.btnAddGate.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnAddGate.ButtonSelectedImage")));
			this.btnAddGate.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnAddGate.ButtonUpImage")));
			this.btnAddGate.Location = new System.Drawing.Point(105, 1);
			this.btnAddGate.Name = "btnAddGate";
			this.btnAddGate.Size = new System.Drawing.Size(104, 85);
			this.btnAddGate.TabIndex = 0;
			this.btnAddGate.Click += new System.EventHandler(this.btnAddGate_Click);
			// 
			// btnDone
			// 
			this.btnDone.AutoSize = false;
			this.btnDone.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnDone.ButtonDisabledImage")));
			this.btnDone.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnDone.ButtonDownImage")));
			this.btnDone.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnDone.ButtonSelectedImage")));
			this.btnDone.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnDone.ButtonUpImage")));
			this.btnDone.Location = new System.Drawing.Point(210, 1);
			this.btnDone.Name = "btnDone";
			this.btnDone.Size = new System.Drawing.Size(105, 85);
			this.btnDone.TabIndex = 1;
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			// 
			// lblNrOfGates
			// 
			this.lblNrOfGates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNrOfGates.AutoSize = false;
			this.lblNrOfGates.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
			this.lblNrOfGates.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
			this.lblNrOfGates.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
			this.lblNrOfGates.LabelText = "-";
			this.lblNrOfGates.Location = new System.Drawing.Point(101, 39);
			this.lblNrOfGates.Name = "lblNrOfGates";
			this.lblNrOfGates.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.lblNrOfGates.ShadowDistance = 2F;
			this.lblNrOfGates.Size = new System.Drawing.Size(206, 29);
			this.lblNrOfGates.TabIndex = 6;
			this.lblNrOfGates.TabStop = false;
			this.lblNrOfGates.TextAlign = ((Cydania.GUI.WindowsMobile.ControlContentAlignment) (((Cydania.GUI.WindowsMobile.ControlContentAlignment.CenterRight | Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleRight) 
				| Cydania.GUI.WindowsMobile.ControlContentAlignment.BottomRight)));
			// 
			// lblGatesTitle
			// 
			this.lblGatesTitle.AutoSize = false;
			this.lblGatesTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
			this.lblGatesTitle.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
			this.lblGatesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
			this.lblGatesTitle.LabelText = "Gates:";
			this.lblGatesTitle.Location = new System.Drawing.Point(12, 39);
			this.lblGatesTitle.Name = "lblGatesTitle";
			this.lblGatesTitle.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.lblGatesTitle.ShadowDistance = 2F;
			this.lblGatesTitle.Size = new System.Drawing.Size(92, 29);
			this.lblGatesTitle.TabIndex = 5;
			this.lblGatesTitle.TabStop = false;
			this.lblGatesTitle.TextAlign = ((Cydania.GUI.WindowsMobile.ControlContentAlignment) (((Cydania.GUI.WindowsMobile.ControlContentAlignment.CenterRight | Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleRight) 
				| Cydania.GUI.WindowsMobile.ControlContentAlignment.BottomRight)));
			// 
			// lblNextGate
			// 
			this.lblNextGate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNextGate.AutoSize = false;
			this.lblNextGate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
			this.lblNextGate.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
			this.lblNextGate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
			this.lblNextGate.LabelText = "Next Gate: Start/Finish";
			this.lblNextGate.Location = new System.Drawing.Point(12, 69);
			this.lblNextGate.Name = "lblNextGate";
			this.lblNextGate.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.lblNextGate.ShadowDistance = 2F;
			this.lblNextGate.Size = new System.Drawing.Size(295, 29);
			this.lblNextGate.TabIndex = 5;
			this.lblNextGate.TabStop = false;
			this.lblNextGate.TextAlign = ((Cydania.GUI.WindowsMobile.ControlContentAlignment) (((Cydania.GUI.WindowsMobile.ControlContentAlignment.CenterRight | Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleRight) 
				| Cydania.GUI.WindowsMobile.ControlContentAlignment.BottomRight)));
			// 
			// flowLayout
			// 
			this.flowLayout.Control = this.pnlButtons;
			this.flowLayout.Spacing = 1;
			// 
			// displayPanel1
			// 
			this.displayPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.displayPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
			this.displayPanel1.Location = new System.Drawing.Point(5, 34);
			this.displayPanel1.Name = "displayPanel1";
			this.displayPanel1.Size = new System.Drawing.Size(308, 68);
			this.displayPanel1.TabIndex = 8;
			this.displayPanel1.TabStop = false;
			// 
			// titleBar1
			// 
			this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleBar1.Location = new System.Drawing.Point(0, 0);
			this.titleBar1.Name = "titleBar1";
			this.titleBar1.Size = new System.Drawing.Size(320, 30);
			this.titleBar1.TabIndex = 10;
			this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
			// 
			// LTEditGatesScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.Controls.Add(this.titleBar1);
			this.Controls.Add(this.lblNrOfGates);
			this.Controls.Add(this.lblGatesTitle);
			this.Controls.Add(this.lblNextGate);
			this.Controls.Add(this.displayPanel1);
			this.Controls.Add(this.pnlButtons);
			this.Name = "LTEditGatesScreen";
			this.Size = new System.Drawing.Size(320, 210);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
