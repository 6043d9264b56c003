using System;
using System.Diagnostics;

namespace Cydania.Diagnostics {
	public class Trace {
		/// <summary>
		/// Calls are removed unless the caller defines TRACE; the bodies write nothing.
		/// </summary>
		[ Conditional("TRACE")]
		public static void Info(object msg) { }

		[ Conditional("TRACE")]
		public static void Error(object msg) { }

		[ Conditional("TRACE")]
		public static void Error(bool condition, object info, object error) {
			if(condition) {}
		}

		[ Conditional("TRACE")]
		public static void Error(object msg, Exception exception) { }

		[ Conditional("TRACE")]
		public static void Warning(object msg) { }

		[ Conditional("TRACE")]
		public static void Warning(bool condition, object info, object warning) {
			if(condition) {}
		}
	}
}
