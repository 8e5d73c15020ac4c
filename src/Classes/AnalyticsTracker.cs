/*
 * Declares an empty sealed AnalyticsTracker with only a parameterless constructor.
 */
namespace InfosRadarsAndroid.Classes
{
	public sealed class AnalyticsTracker
	{
		public AnalyticsTracker ()
		{
		}
	}
}
