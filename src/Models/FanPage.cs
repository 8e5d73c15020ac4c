/*
 * Holds a Facebook page's id, name, description and link, plus its likes and talking-about counts.
 */
namespace InfosRadarsAndroid.Models
{
    public class FanPage
    {
        public string id { get; set; }
        public string description { get; set; }
        public int talking_about_count { get; set; }
        public string link { get; set; }
        public string name { get; set; }
        public int likes { get; set; }
    }
}
