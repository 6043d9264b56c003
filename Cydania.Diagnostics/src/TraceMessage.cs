using System;

namespace Cydania.Diagnostics {
	/// <summary>
	/// Stellt eine Trace-Message zur Verfügung, bestehend aus Kategorie, Nachricht,
	/// Zeitpunkt und einer eventuellen Exception.
	/// </summary>
	public class TraceMessage {
		
		/// <summary>
		/// Erstellt eine neue TraceMessage
		/// </summary>
		internal TraceMessage() {
			Time = DateTime.Now;
			Message = "";
		}

		/// <summary>
		/// Erstellt eine neue TraceMessage mit einer vorgegebenen Nachricht und einer Kategorie.
		/// </summary>
		/// <param name="category">Die Kategorie</param>
		/// <param name="message">Die Nachricht</param>
		internal TraceMessage (TraceCategory category, object message) {
			Category = category; 
			Time = DateTime.Now;
			Message = message;
		}
		
		/// <summary>
		/// Erstellt eine neue TraceMessage mit einer vorgegebenen Nachricht und einer Exception. Die Kategorie ist ERROR.
		/// </summary>
		internal TraceMessage (object message, Exception exception) {
			Exception = exception;
			Category = TraceCategory.ERROR;
			Time = DateTime.Now;
			Message = message;
		}

		/// <summary>
		/// Die Kategorie der Message
		/// </summary>
		public TraceCategory Category = TraceCategory.INFO;


		/// <summary>
		/// Die Nachricht
		/// </summary>
		public object Message;

		/// <summary>
		/// Der Zeitpunkt
		/// </summary>
		public DateTime Time;


		/// <summary>
		/// Eine ev. exception
		/// </summary>
		public Exception Exception;

		/// <summary>
		/// Gibt eine TraceMessage als String zurück
		/// </summary>
		public override string ToString() {
			// Time.ToString treats the letters of the pattern as date parts; "{0}" and "{1}" pass
			// through unchanged, so 09:05:03.120 becomes "[09:05:03.120]: {0} - {1}" before
			// String.Format fills in category and message.
			string s = Time.ToString(Format);
			// A brace inside Message needs no escaping here because it is an argument, not part of
			// the pattern.
			s = String.Format(s, Category, Message);
			if (Exception != null) {
				s += ": " + Exception.ToString();
			}
			return s;
		}
		
		protected static string preFormat = "[HH:mm:ss.fff]: %CAT% - %MSG%";

		protected static string format;

		/// <summary>
		/// Built once and cached; preFormat is read only on the first access, so later changes to
		/// it have no effect.
		/// </summary>
		internal static string Format {
			get {
				if(format != null) {
					return format;
				}
				format = preFormat;
				// The placeholders are swapped for composite-format slots after the pattern
				// letters are chosen, so CAT and MSG letters never reach DateTime formatting.
				format = format.Replace("%CAT%", "{0}");
				format = format.Replace("%MSG%", "{1}");
				return format;
			}
		}
	}
}
