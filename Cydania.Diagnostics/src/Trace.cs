using System;
using System.Diagnostics;

namespace Cydania.Diagnostics {
	public class Trace {
		/// <summary>
		/// Calls are removed unless the caller defines TRACE. Each message goes as a TraceMessage
		/// of its category to every listener of System.Diagnostics.Trace.
		/// </summary>
		[ Conditional("TRACE")]
		public static void Info(object msg) {
			System.Diagnostics.Trace.WriteLine(new TraceMessage(TraceCategory.INFO, msg));
		}

		[ Conditional("TRACE")]
		public static void Error(object msg) {
			System.Diagnostics.Trace.WriteLine(new TraceMessage(TraceCategory.ERROR, msg));
		}

		[ Conditional("TRACE")]
		public static void Error(bool condition, object info, object error) {
			if(condition) {}
		}

		[ Conditional("TRACE")]
		public static void Error(object msg, Exception exception) {
			System.Diagnostics.Trace.WriteLine(new TraceMessage(msg, exception));
		}

		[ Conditional("TRACE")]
		public static void Warning(object msg) {
			System.Diagnostics.Trace.WriteLine(new TraceMessage(TraceCategory.WARNING, msg));
		}

		[ Conditional("TRACE")]
		public static void Warning(bool condition, object info, object warning) {
			if(condition) {}
		}
	}
}
