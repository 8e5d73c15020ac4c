/*
 * Plain data holder for one advertisement: an id, a title, image URLs at three sizes, a display
 * duration and a link URL.
 */
namespace InfosRadarsAndroid.Models
{
    class Advertisement
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string UrlNormal { get; set; }

        public string UrlLarge { get; set; }

        public string UrlXLarge { get; set; }

        public int Duration { get; set; }

        public string LinkUrl { get; set; }
    }
}
