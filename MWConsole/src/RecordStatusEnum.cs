/*
 * Enumerates record statuses as fixed integers, with Unknown set to -1.
 */
using System;

namespace  Telvizo.DalteTro.Console
{
	public enum RecordStatusEnum
	{
		Unknown = -1,
		Retired = 0, 
		ManuallyCreated = 1,
		AutoDiscoveredNew = 2,
		AutoDiscoveredAcknowledged = 3
	}
}
