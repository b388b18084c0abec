using System;
using System.Timers;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// RunMode type.
	/// </summary>
	public enum RunMode 
	{
		/// <summary>
		/// The numbers may be stored or passed between processes; keep them fixed.
		/// </summary>
		Interactive = 0,
		RunInJobManager = 1,
		MODE_WORKSTATION = Interactive, Console = Interactive, JobManager = RunInJobManager
	}
}
