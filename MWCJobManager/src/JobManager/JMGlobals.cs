/*
 * Shared static names for the system events and event properties tables.
 */
namespace Telvizo.DalteTro.JobManager
{
	public class JMGlobals
	{
		public JMGlobals()
		{
		}
		public static string szTableName="SystemEvents";
		public static string szPropertiesTableName="SystemEventsProperties";		
	}	
}
