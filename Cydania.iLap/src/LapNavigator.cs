/*
 * Tracks which lap and which split a viewer is looking at among a lap manager's laps, and follows
 * new laps and splits as the manager reports them. Split positions are -1 for Start, 0 to
 * Splits.Count - 1 for the intermediate splits, and Splits.Count (FinishSplitIndex) for Finish.
 * When the lap changes, the split position carries over by matching the previous split's name in
 * the new lap. This is skipped while keepSplitIndex is set by a handler that has already chosen
 * the index. Close detaches the navigator from the manager's events.
 */
using System;

namespace Cydania.iLap
{
	/// <summary>
	/// Summary description for LapNavigator.
	/// </summary>
	public class LapNavigator
	{
		public LapNavigator(ILapManager lapManager)
		{
			LapManager = lapManager;
			lapManager.LapCompleted += new LapCompletedEventHandler(lapManager_LapCompleted);
			lapManager.LapsCleared += new LapManagerEventHandler(lapManager_LapsCleared);
			lapManager.SplitPassed += new SplitPassedEventHandler(lapManager_SplitPassed);
            // Starts on the last lap without raising CurrentLapChanged. With no laps the index is
            // -1 and CurrentLap is null.
            currentLapIndex = lapManager.NumberOfLaps - 1;
		}

		public void Close()
		{
			// Removal works with new delegate instances because delegates compare equal by target
			// and method.
			lapManager.LapCompleted -= new LapCompletedEventHandler(lapManager_LapCompleted);
			lapManager.LapsCleared -= new LapManagerEventHandler(lapManager_LapsCleared);
			lapManager.SplitPassed -= new SplitPassedEventHandler(lapManager_SplitPassed);
		}

		/// <summary>
		/// Moves to the newest lap while keeping the old split index, then points the index at the
		/// matching split in that lap. CurrentSplit is set to the reported split object itself.
		/// </summary>
		void lapManager_SplitPassed(ILapManager lapManager, Split split)
		{
            keepSplitIndex = true;
			PrivateLapIndex = lapManager.NumberOfLaps - 1;
            keepSplitIndex = false;
            // The index follows the passed split, matched by name in the current lap as when
            // moving between laps.
            Split passed = GetSplitByName(split.Name);
            if (passed != null)
                splitIndex = CurrentLap.Splits.IndexOf(passed);
            CurrentSplit = split;
		}

		/// <summary>
		/// Clearing the lap index leaves no lap, so the split index falls to -1. The SplitIndex
		/// setter then clamps -2 to -1 as well.
		/// </summary>
		void lapManager_LapsCleared(ILapManager lapManager)
		{
			PrivateLapIndex = -1;
			SplitIndex = -2;
		}
		
		/// <summary>
		/// Sets the index to the completed lap's finish position before moving to the newest lap,
		/// so the split index is not recomputed. The finish becomes current when that lap is the
		/// newest.
		/// </summary>
		void lapManager_LapCompleted(ILapManager lapManager, Lap lap)
		{
			splitIndex = lap.Splits.Count;
			keepSplitIndex = true;
			PrivateLapIndex = lapManager.NumberOfLaps - 1;
			keepSplitIndex = false;
		}
		
		private Split GetCurrentSplit()
		{
			if (CurrentLap == null) return null;
			if (splitIndex == -1) return CurrentLap.Start;
			if (splitIndex == FinishSplitIndex) return CurrentLap.Finish;
			if (splitIndex >= 0 && splitIndex < FinishSplitIndex)  return CurrentLap.Splits[splitIndex];
			return null;
		}
		
		private Split GetSplitByName(string name)
		{
			if (CurrentLap == null) return null;
			foreach (Split split in CurrentLap.Splits)
			{
				if (split.Name == name) return split;
			}
			
			if (CurrentLap.Start.Name == name) return CurrentLap.Start;
			if (CurrentLap.Finish.Name == name) return CurrentLap.Finish;
			return null;
		}
		
		/// <summary>
		/// Returns the highest index below the given one that lies within -1..FinishSplitIndex, or
		/// -1 if there is none. Example: with two splits the finish is 2, so for index 5 the values
		/// 4 and 3 are skipped and 2 is returned. For index 0 it returns -1, the Start.
		/// </summary>
		private int GetFirstExistingSplitIndexBefore(int index)
		{
			if (CurrentLap == null) return -1;
			for (int i = index - 1; i > -1; i--)
			{
				if (i >= -1 && i <= FinishSplitIndex)
				{
					return i;
				}
			}
			return -1;
		}
		
		#region LapIndex
		
		protected int currentLapIndex = -1;
		
		public int LapIndex
		{
			get
			{
				return currentLapIndex;
			}
			set
			{
				// Example with three laps: 7 becomes 2 and -4 becomes 0. With no laps any value
				// becomes -1. The event is raised even when the index is unchanged.
				int newValue = value;
				// Check for out of bounds indexes
				if (newValue > lapManager.NumberOfLaps - 1)
				{
					newValue = lapManager.NumberOfLaps - 1;
				}
				if (newValue < 0)
				{
					if (lapManager.NumberOfLaps > 0)
					{
						newValue = 0;
					}
					else
					{
						newValue = -1;
					}
				}
				// End Of out of bounds Index check	
				currentLapIndex = newValue;
				OnCurrentLapChanged(CurrentLap);
			}
		}
		
		/// <summary>
		/// Sets the index without clamping, for the manager handlers that already pass a valid
		/// index or -1.
		/// </summary>
		private int PrivateLapIndex
		{
			get
			{
				return currentLapIndex;
			}
			set
			{
				currentLapIndex = value;
				OnCurrentLapChanged(CurrentLap);
			}
		}
		#endregion
		
		#region LapManager
		
		protected ILapManager lapManager;
		
		public ILapManager LapManager
		{
			get
			{
				return lapManager;
			}
			private set
			{
				lapManager = value;
			}
		}
		
		#endregion
		
		#region CurrentLap
		
		public Lap CurrentLap
		{
			get
			{
				if (currentLapIndex >= 0 && currentLapIndex < lapManager.NumberOfLaps && lapManager.NumberOfLaps > 0)
				{
					return lapManager[currentLapIndex];
				}
				else
				{
					return null;
				}
			}
		}		
		#endregion
		
		#region CurrentLapChanged
        public delegate void CurrentLapChangedEventHandler(LapNavigator navigator, Lap lap);

        public event CurrentLapChangedEventHandler CurrentLapChanged;

        private bool keepSplitIndex;

        /// <summary>
        /// Subscribers see the new lap before the split index is recomputed and CurrentSplit is
        /// updated.
        /// </summary>
        protected virtual void OnCurrentLapChanged(Lap lap)
        {
            if (CurrentLapChanged != null)
            {
                CurrentLapChanged(this, lap);
            }
            if (!keepSplitIndex)
            {
                Split prevSplit = null;
                if (currentSplit != null)
                {
                    prevSplit = GetSplitByName(currentSplit.Name);
                }
                if (prevSplit == null)
                {
                    // The previous split's name is not in the new lap, so the index steps down to
                    // the nearest position that exists there.
                    splitIndex = GetFirstExistingSplitIndexBefore(SplitIndex);
                }
                else
                {
                    if (prevSplit == CurrentLap.Start)
                    {
                        splitIndex = -1;
                    }
                    else if (prevSplit == CurrentLap.Finish)
                    {
                        splitIndex = CurrentLap.Splits.Count;
                    }
                    else
                    {
                        splitIndex = lap.Splits.IndexOf(prevSplit);
                    }
                }
            }
            CurrentSplit = GetCurrentSplit();
        }

		#endregion
		
		#region Current Split
		
		protected Split currentSplit;
		
		public Split CurrentSplit
		{
			get
			{
				return currentSplit;
			}
			private set
			{
				if (value == currentSplit) return;
				currentSplit = value;
				OnCurrentSplitChanged();
			}
		}
        public delegate void CurrentSplitChangedEventHandler(LapNavigator navigator, Split split);

        public event CurrentSplitChangedEventHandler CurrentSplitChanged;

        protected virtual void OnCurrentSplitChanged()
        {
            if (CurrentSplitChanged != null)
            {
                CurrentSplitChanged(this, CurrentSplit);
            }

        }
		
		#endregion
		
		#region SplitIndex
		
		protected int splitIndex = 0;
		
		public int SplitIndex
		{
			get
			{
				return splitIndex;
			}
			set
			{
				// Values below -1 clamp to -1. When a lap is shown, values above the finish
				// position clamp to it; with no lap only the lower bound applies.
				if (value == splitIndex) return;
				int newValue = value;
				if (newValue < -1)
				{
					newValue = -1;
				}
				else if (CurrentLap != null && newValue > FinishSplitIndex)
				{
					newValue = FinishSplitIndex;
				}
				splitIndex = newValue;
				CurrentSplit = GetCurrentSplit();
			}
		}
		
		public int FinishSplitIndex	
		{
			get
			{
				if (CurrentLap != null)
				{
					return CurrentLap.Splits.Count;
				}
				else
				{
					return 0;
				}
			}
		}
		
		public int LastLapIndex
		{
			get
			{
				return lapManager.NumberOfLaps - 1;
			}
		}
		
		#endregion
		
		public bool IsFinishSplit(Split split)
		{
			return (CurrentLap != null && CurrentLap.Finish == split);
		}
	}
}
