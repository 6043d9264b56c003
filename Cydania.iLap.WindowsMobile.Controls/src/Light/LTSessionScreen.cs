/*
 * Offers the user three choices: start a new session, open a saved track, or go back to the
 * current lap-time display. Services are fetched from the Site when it is assigned, and Activate
 * refreshes the label and button states from the track manager. The New and Open clicks set
 * openSession and then pass through up to two confirmation dialogs: first clearing recorded laps,
 * then saving an unsaved track. The dialogs' close handlers read openSession to pick the
 * destination. Each destination clears runs and laps before it navigates by screen name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;
using Cydania.LapTimer;

namespace Cydania.iLap.WindowsMobile.Controls.Light
{
    public partial class LTSessionScreen : UserControl, IScreen
    {
        public LTSessionScreen()
        {
            InitializeComponent();
            
            // Both dialogs are built once and reused; their DialogClosed handlers carry on the
            // flow that a button click started.
            sessionDeleteConfirmDlg = new MsgBoxScreen(
                "Clear Old Session?",
                "There is allready a session with recorded laps. Starting a new session will remove all previously recorded laps!"
                );
            sessionDeleteConfirmDlg.DialogClosed += new EventHandler(sessionDeleteConfirmDlg_DialogClosed);

            trackSaveConfirmDlg = new MsgBoxScreen("Save Current Track?", "");
            trackSaveConfirmDlg.DialogClosed += new EventHandler(trackSaveConfirmDlg_DialogClosed);
        }

        public void OnKeyDownEx(KeyEventArgs e)
        {
            // Not used
        }

        /// <summary>
        /// SynchronizeGUI runs on every activation so the buttons reflect track changes made on
        /// other screens.
        /// </summary>
        public void Activate()
        {
            // Display close button
            titleBar.CloseButtonVisible = true;

            SynchronizeGUI();
        }

        public bool Deactivate()
        {
            return true;
        }

        public IScreenController ScreenController
        {
            get { return screenController; }
            set { screenController = value; }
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
            get { return ScreenOrientation.Landscape; }
        }

        /// <summary>
        /// Services are looked up only when a non-null site is assigned; until then the fields stay
        /// null, which is why SynchronizeGUI checks trackManager first.
        /// </summary>
        public override System.ComponentModel.ISite Site
        {
            set
            {
                base.Site = value;
                if (Site != null)
                {
                    lapTimer = Site.GetService(typeof(ILapTimer)) as ILapTimer;
                    trackManager = Site.GetService(typeof(ITrackManager)) as ITrackManager;
                    titleBar = Site.GetService(typeof(ITitleBar)) as ITitleBar;
                    lapManager = Site.GetService(typeof(ILapManager)) as ILapManager;
                }
            }
        }

        private void SynchronizeGUI()
        {
            // The track manager may not have been initialized
            if (trackManager == null)
                return;

            if (HasTrack())
            {
                lblSessionName.LabelText = trackManager.CurrentTrack.Name;
                btnCurrentSession.Enabled = true;
            }
            else
            {
                lblSessionName.LabelText = "<No Track>";
                btnCurrentSession.Enabled = false;
            }

            // Open is enabled only when at least one user track exists; zero tracks disables it.
            btnOpenSession.Enabled = trackManager.NrOfUserTracks > 0;
        }

        /// <summary>
        /// A track counts only if its first gate set holds at least one gate. For example, a track
        /// with one gate set but an empty Gates list is treated as no track, so Current stays
        /// disabled.
        /// </summary>
        private bool HasTrack()
        {
            return
                trackManager.CurrentTrack != null &&
                trackManager.CurrentTrack.GateSets != null &&
                trackManager.CurrentTrack.GateSets.Count > 0 &&
                trackManager.CurrentTrack.GateSets[0].Gates != null &&
                trackManager.CurrentTrack.GateSets[0].Gates.Count > 0;
        }

        private bool IsLapsRecorded()
        {
          return lapManager.NumberOfLaps > 0;
        }

        private void btnNewSession_Click(object sender, EventArgs e)
        {
            // Records which button started the flow, because both buttons share the same dialog
            // handlers.
            openSession = false;

            // Recorded laps are checked first; the save question is asked afterwards from
            // sessionDeleteConfirmDlg_DialogClosed, so the user can face both dialogs in turn.
            if (IsLapsRecorded())
            {
                screenController.ShowDialog(sessionDeleteConfirmDlg);
            }
            else if (HasTrack() && trackManager.NeedsSave)
            {
                screenController.ShowDialog(trackSaveConfirmDlg);
            }
            else
            {
                GoToGateEditScreen();
            }
        }

        private void btnOpenSession_Click(object sender, EventArgs e)
        {
            openSession = true;

            if (IsLapsRecorded())
            {
                screenController.ShowDialog(sessionDeleteConfirmDlg);
            }
            else if (HasTrack() && trackManager.NeedsSave)
            {
                screenController.ShowDialog(trackSaveConfirmDlg);
            }
            else
            {
                GoToOpenTrackScreen();
            }
        }

        void sessionDeleteConfirmDlg_DialogClosed(object sender, EventArgs e)
        {
            IDialogBox dlg = sender as IDialogBox;

            // No cancels the whole action and leaves the laps untouched; any other result goes on.
            if (dlg.DialogResult == DialogResult.No)
            {
                return;
            }

            if (HasTrack() && trackManager.NeedsSave)
            {
                screenController.ShowDialog(trackSaveConfirmDlg);
            }
            else
            {
                if (openSession)
                    GoToOpenTrackScreen();
                else
                    GoToGateEditScreen();
            }

        }

        void trackSaveConfirmDlg_DialogClosed(object sender, EventArgs e)
        {
            IDialogBox dlg = sender as IDialogBox;
            // No discards the unsaved track and goes straight to the chosen screen; any other
            // result goes to the save screen first.
            if (dlg.DialogResult == DialogResult.No)
            {
                if (openSession)
                {
                    GoToOpenTrackScreen();
                }
                else
                {
                    GoToGateEditScreen();
                }
            }
            else
            {
                // Hands the controller the follow-up screen name chosen by openSession, together
                // with DialogResult.OK, before it navigates to SaveTrack.
                screenController.SetDialogNavigationTarget(openSession ? "OpenTrack" : "EditGates", DialogResult.OK);
                GoToSaveTrackScreen();
            }
        }

        private void GoToSaveTrackScreen()
        {
            lapTimer.ClearRuns();
            lapManager.ClearLaps();
            screenController.NavigateTo("SaveTrack");
        }

        private void btnCurrentSession_Click(object sender, EventArgs e)
        {
            GoToHorizontalLapTimeScreen();
        }

        private void GoToHorizontalLapTimeScreen()
        {
            screenController.NavigateTo("HorizontalLapTime");
        }

        /// <summary>
        /// Starts a fresh track: gates, runs and laps are all cleared, and the current track gets a
        /// default name before the gate editor opens.
        /// </summary>
        private void GoToGateEditScreen()
        {
            lapTimer.ClearGates();
            lapTimer.ClearRuns();
            lapManager.ClearLaps();

            trackManager.CurrentTrack.Name = "MyTrack";

            screenController.NavigateTo("EditGates");
        }

        /// <summary>
        /// Unlike the new-session path, gates are kept here; only runs and laps are cleared.
        /// </summary>
        private void GoToOpenTrackScreen()
        {
            lapTimer.ClearRuns();
            lapManager.ClearLaps();

            screenController.NavigateTo("OpenTrack");
        }

        private IScreenController screenController = null;
        private ITitleBar titleBar = null;

        private ITrackManager trackManager = null;
        private ILapManager lapManager = null;

        private ILapTimer lapTimer = null;

        private MsgBoxScreen sessionDeleteConfirmDlg;
        private MsgBoxScreen trackSaveConfirmDlg;

        /// <summary>
        /// Read by both dialog close handlers to choose between OpenTrack and EditGates.
        /// </summary>
        private bool openSession = false;
    }
}
