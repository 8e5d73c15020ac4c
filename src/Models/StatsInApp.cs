/*
 * Label and value pairs, both kept as strings, wrapped in a data list for deserialization.
 */
namespace InfosRadarsAndroid.Models
{
    public class StatsInApp
    {
        public System.Collections.Generic.List<StatsInAppItem> data { get; set; }
    }

    public class StatsInAppItem
    {
        public string label { get; set; }
        public string value { get; set; }
    }
}
