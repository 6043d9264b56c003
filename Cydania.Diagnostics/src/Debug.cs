/*
 * Turns a category and message into one timestamped line, "[time]: category - message", from a
 * pattern converted once into a cached format string.
 */
using System;
using System.Diagnostics;

namespace Cydania.Diagnostics {

	/// <summary>
	/// Debug-Klasse
	/// </summary>
	public class Debug {
		
		protected static string format;

		protected static string Format {
			get {
				if(format != null) {
					return format;
				}
				// The result is kept in format, so the replacements run only on first use.
				format = preFormat;
				format = format.Replace("%CAT%", "{0}");
				format = format.Replace("%MSG%", "{1}");
				return format;
			}
		}

		protected static string FormatMessage(string cat, object msg) {
			// Date formatting runs first, expanding the time codes while {0} and {1} pass through
			// unchanged; at 14:05:09.123 this yields "[14:05:09.123]: {0} - {1}" before
			// String.Format inserts the category and message.
			string formatText = DateTime.Now.ToString(Format);
			formatText = String.Format(formatText, cat, msg);
			return formatText;
		}


		/// <summary>
		/// Calls to these methods are removed unless the caller compiles with DEBUG defined.
		/// </summary>
		[ Conditional("DEBUG")]
		public static void WriteLine(object msg) {
		}

		[ Conditional("DEBUG")]
		public static void Write(object msg) {
		}


		[ Conditional("DEBUG")]
		public static void WriteIf(bool cond, object msg) {
		}

		[ Conditional("DEBUG")]
		public static void WriteLineIf(bool cond, object msg) {
		}
		protected static string preFormat = "[HH:mm:ss.fff]: %CAT% - %MSG%";
	}
}
