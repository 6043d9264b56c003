using System;

namespace Cydania.WindowsMobile
{
	/// <summary>
	/// A handle class that manages a power requirement to a single device.
	/// </summary>
	public class PowerManagedDevice : IDisposable
	{
		/// <summary>
		/// Named values for the forceOnInSuspendedMode argument.
		/// </summary>
		public const bool ForceOnInSuspendState = true;
		public const bool DoNotForceOnInSuspendState = false;

		private int requirementHandle;
		
		/// <summary>
		/// This is the name of the object requiring power.
		/// </summary>
		protected string name;


		public PowerManagedDevice(string name)
		{
			this.name = name;
		}

		~PowerManagedDevice()
		{
			Dispose();
		}

		public void Dispose()
		{
			// After an explicit Dispose, the finalizer no longer runs.
			System.GC.SuppressFinalize(this);
			ReleasePowerRequirement();
		}

		/// <summary>
		/// Accesses the name of the object requesting/requiring power.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Release the power requirement previously set with SetPowerRequirement
		/// </summary>
		public void ReleasePowerRequirement()
		{
			if (requirementHandle != 0)
			{
				Cydania.WindowsMobile.PIA.PowerManagement.ReleasePowerRequirement(requirementHandle);
				// Zeroing the handle makes any later release, from Dispose or the finalizer, do
				// nothing.
				requirementHandle = 0;
			}
		}

		/// <summary>
		/// Set a power requirement for this device.
		/// </summary>
		/// <param name="powerState">
		/// The power level required (on, off etc).  This is one of the Cydania.WindowsMobile.PIA.PowerManagement.DevicePowerState enumeration.
		/// </param>
		/// <param name="forceOnInSuspendedMode">
		/// Force the device to be on even if suspending the device.
		/// </param>
		public bool SetPowerRequirement(Cydania.WindowsMobile.PIA.PowerManagement.DevicePowerState powerState, bool forceOnInSuspendedMode)
		{
			// make sure any old power requirement is released.
			ReleasePowerRequirement();

			// POWER_NAME is always requested. POWER_FORCE is added only when forceOnInSuspendedMode
			// is true.
			requirementHandle = Cydania.WindowsMobile.PIA.PowerManagement.SetPowerRequirement(name, powerState, Cydania.WindowsMobile.PIA.PowerManagement.PowerRequirementFlags.POWER_NAME | (forceOnInSuspendedMode ? Cydania.WindowsMobile.PIA.PowerManagement.PowerRequirementFlags.POWER_FORCE : 0), null, 0);

			// A zero handle means the request failed, and zero is also the "nothing held" marker
			// that ReleasePowerRequirement checks.
			return (requirementHandle != 0);
		}
	}
}
