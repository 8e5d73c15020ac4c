/*
 * Plain data holder for disclaimer content; the disclaimer page displays its Text.
 */
namespace InfosRadarsAndroid.Models
{
    public class Disclaimer
    {
        public string Version { get; set; }

        public string Text { get; set; }

        public string Instructions { get; set; }

        public string Message { get; set; }
    }
}
