using System; 

namespace Cydania.Diagnostics { 
	/// <summary>Die TraceCategory, Tracing Provider liefern pro Message eine Kategorie!</summary>
	[Flags]
	public enum TraceCategory { DEBUG    = 0x001, INFO = 0x002, WARNING = 0x004, ERROR = 0x008, ALL = 0xF,
		                 /// <summary>
		                 /// NDEBUG is INFO, WARNING and ERROR together; SEVERE is WARNING and
		                 /// ERROR.
		                 /// </summary>
		                 NDEBUG   = 0xE,   SEVERE = 0xC };
} 
