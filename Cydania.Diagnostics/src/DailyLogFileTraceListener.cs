using System;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Cydania.Diagnostics {
	/// <summary>
	/// Ein DailyLogFileTraceListener - Listener schreibt in eine taeglich andere Datei. Das Dateiformat, das Verzeichnis
	/// und einige andere Parameter sind konfigurierbar.
	/// </summary>
	/// <example>
	/// <configuration>
	///   <system.diagnostics>
	///		<trace autoflush="false" indentsize="4">
	///		  <listeners>
	///			<add name="TextLog" type="Cydania.Diagnostics.DailyLogFileTraceListener, Cydania.Diagnostics" 
	///				 initializeData="Dir=log,File=MyLog.%TIME%.log,Filter=DEBUG,Include=.*" />
	///		  </listeners>
	///	    </trace>
	///    </system.diagnostics>
	///   </configuration>
	/// </example>
	public class DailyLogFileTraceListener : TraceListener {

		private DateTime				logDate;
		private FileInfo				file;		
		private DirectoryInfo			dir;		
		private StreamWriter			logWriter;
		private IDictionary				parameters;
		private TraceCategory			logLevel = TraceCategory.ALL;

		/// <param name="initData">Komma-separierter Initialisierungs-String. Parameter folgen dem Muster
		/// [Parameter Name]=[Parameter Wert]. D.h. den Paramter Namen bzw. die Option, gefolgt von einem '=',
		/// gefolgt vom Parameter Wert. <para />
		/// Bei Dubletten gilt der letzte Wert. <para /> Folgende Parameter stehen zur Verfügung:
		/// <list type="bullet">
		///    <item>
		///		 <term>Dir</term>
		///		 <description>
		///		 	Verzeichnis, in das die Logs geschrieben werden sollen
		///		 </description>
		///	   </item>
		///	   <item>
		///		 	<term>File</term>
		///		 	<description>
		///		 		Formatierbarer Dateiname für die Files. %TIME% wird durch einen Zeitstempel ersetzt
		///		 	</description>
		///	   </item>
		///	   <item>
		///		 	<term>Filter</term>
		///		 	<description>
		///		 		Loglevel für Nachrichten. Siehe Cydania.Diagnostics.TraceCategory  
		///		 	</description>
		///	  </item>
		///	  <item>
		///		 	<term>Include</term>
		///		 	<description>
		///		 		Regular-Expression, die Klassennamen matched, um diese in das Log zu schreiben. 
		///				Wenn dieser Parameter weggelassen wird, so werden alle Klassen akzeptiert.
		///		 	</description>
		///	  </item>
		///	  <item>
		///		 	<term>Exclude</term>
		///		 	<description>
		///		 		Regular-Expression, die eine Klasse bezeichnet, die nicht geloggt werden soll.
		///				Wenn dieser Parameter weggelassen wird, so werden alle Klassen, die dem Include
		///				entsprechen, akzeptiert. 
		///		 	</description>
		///	  </item>
		/// </list>
		/// </param>
		public DailyLogFileTraceListener(string initData) {
			// Missing keys keep the defaults, so Dir, File, Filter and Include are always present.
			parameters = GetParameters(initData);
			dir = new DirectoryInfo((string) parameters["Dir"]);
			// Create does nothing if the directory already exists.
			dir.Create();
			// An unknown or missing Filter value keeps logLevel at ALL, so every category is
			// written.
			try {
				logLevel = (TraceCategory) Enum.Parse(typeof(TraceCategory), 
													 (string) parameters["Filter"], true);
			} catch {}
		}

		/// <summary>
		/// Der Text-Writer
		/// </summary>
		protected TextWriter		LogWriter {
			get {
				if (logWriter == null) {
					file = GetNewLogFileInfo();
					logWriter = new StreamWriter(
									file.Open(FileMode.Append, 
											  FileAccess.Write, 
											  FileShare.ReadWrite));
				} else if (IsCurrentDateNewerThanLog) {
					logWriter.Close();
					file = GetNewLogFileInfo();
					logWriter = new StreamWriter(
						file.Open(FileMode.Append, 
								  FileAccess.Write, 
								  FileShare.ReadWrite));
				}
				return logWriter;
			}
		}

		/// <summary>
		/// Gibt die FileInfo der Logdatei zurück.
		/// </summary>
		protected FileInfo GetNewLogFileInfo() {
			logDate = DateTime.Today;
			// With File=MyLog.%TIME%.log the file for 2000-01-31 is named MyLog.2000-01-31.log.
			string fileName = String.Format((string) parameters["File"], 
											logDate.ToString("yyyy-MM-dd"));
			return new FileInfo(dir.FullName + "\\" + fileName);
		}

		/// <summary>
		/// Gibt an, ob das aktuelle Datum groesser als das Datum der aktuellen Logdatei ist
		/// </summary>
		protected bool IsCurrentDateNewerThanLog {
			get {
				return DateTime.Today > logDate.Date;
			}
		}

		protected IDictionary GetParameters(string initData) {
			IDictionary	parameters = GetDefaultParameters();
			// Values cannot contain commas; a value containing '=' is cut at the first '=' and the
			// rest is dropped; pieces without '=' are ignored.
			string[] commaParameters = initData.Split(',');
			foreach(string commaParameter in commaParameters) {
				string[] parameterSplit = commaParameter.Split('=');
				if (parameterSplit.Length >= 2) {
					parameters[parameterSplit[0]] = parameterSplit[1];
				}
			}
			// Braces in the file name other than %TIME% will make String.Format throw when the
			// file is opened.
			parameters["File"] = ((string) parameters["File"]).Replace("%TIME%", "{0}");
			try {
				parameters["Include"] = new Regex((string) parameters["Include"]);
			} catch {
				// An invalid Include pattern becomes the empty pattern, which matches every type
				// name.
				parameters["Include"] = new Regex(@"");
			}
			if (parameters.Contains("Exclude")) {
				try {
					parameters["Exclude"] = 
						new Regex((string) parameters["Exclude"]);
				} catch {
					// An invalid Exclude pattern is dropped, so nothing gets excluded.
					parameters.Remove("Exclude");
				}
			}
			return parameters;
		}

		protected IDictionary GetDefaultParameters() {
			IDictionary parameters = new Hashtable();
			parameters["Dir"] = @"\.";
			parameters["File"] = "%TIME%.log";
			parameters["Filter"] = @"ALL";
			parameters["Include"] = @".*";
			return parameters;
		}

		protected bool ShouldLog(Type type) {
			// Exclude is checked only after Include matched.
			bool shouldLog = ((Regex) parameters["Include"]).IsMatch(type.FullName);
			if (shouldLog && parameters.Contains("Exclude")) {
				shouldLog = !((Regex) parameters["Exclude"]).IsMatch(type.FullName);
			}
			return shouldLog;
		}

		public override void Write(string message) {
			try {
				// Write failures are swallowed so logging never throws into the caller.
				LogWriter.Write(message);
			} catch {}
		}
		
		public override void Write(object msg) {
			if (msg is TraceMessage) {
				TraceMessage tmsg = msg as TraceMessage;
				// Category and logLevel are flags; a message passes if it shares any bit, for
				// example WARNING with SEVERE.
				if ((tmsg.Category & this.logLevel) != 0) {
					Write(msg.ToString());
				}
			} else {
				// Non-TraceMessage objects are never filtered; a null msg throws here.
				Write(msg.ToString());
			}
		}

		public override void WriteLine(object msg) {
			if (msg is TraceMessage) {
				TraceMessage tmsg = msg as TraceMessage;
				if ((tmsg.Category & this.logLevel) != 0) {
					WriteLine(msg.ToString());
				}
			} else {
				WriteLine(msg.ToString());
			}
		}
		
		public override void WriteLine(string message)  {
			try {
				LogWriter.WriteLine(message);
			} catch {}
		}

			
		public override void Flush() {
			base.Flush();
			try {
				LogWriter.Flush();
			} catch {}
		}

		/// <summary>
		/// Writes what is buffered and closes the log file; a later message opens it again.
		/// </summary>
		public override void Close() {
			if (logWriter != null) {
				logWriter.Close();
				logWriter = null;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				Close();
			}
			base.Dispose(disposing);
		}
	}
}
