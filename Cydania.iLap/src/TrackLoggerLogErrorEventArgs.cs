/*
 * Carries a logged error as any object, which handlers can replace after construction.
 */
using System;

namespace Cydania.iLap {
	/// <summary>
	/// Summary description for TrackLoggerLogErrorEventArgs.
	/// </summary>
	public class TrackLoggerLogErrorEventArgs : EventArgs
	{
		public TrackLoggerLogErrorEventArgs(Object message)
		{
			this.message = message;
		}
		
		protected object message;
		
		public Object Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}
	}
}
