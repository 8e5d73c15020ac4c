// Stand-in for UrlImageViewHelper (outside code, not served here): an ImageView extension that
// downloads an image (through the http_proxy setting, as the app's own requests), shows it and
// tells the callback; when the download fails the view shows the default resource.
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.Graphics.Drawables;
using Android.Widget;

namespace UrlImageViewHelper
{
    public interface IUrlImageViewCallback
    {
        void OnLoaded(ImageView imageView, Drawable loadedDrawable, string url, bool loadedFromCache);
    }

    public static class ImageViewExtensions
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly Dictionary<string, Drawable> cache = new Dictionary<string, Drawable>();

        public static void SetUrlDrawable(this ImageView imageView, string url, int defaultResource) => Load(imageView, url, defaultResource, null);

        public static void SetUrlDrawable(this ImageView imageView, string url, IUrlImageViewCallback callback) => Load(imageView, url, 0, callback);

        static async void Load(ImageView imageView, string url, int defaultResource, IUrlImageViewCallback callback)
        {
            bool cached;
            Drawable drawable;
            lock (cache) cached = cache.TryGetValue(url, out drawable);
            if (!cached)
            {
                try
                {
                    var bytes = await http.GetByteArrayAsync(url);
                    drawable = new Drawable(url + " (" + bytes.Length + " bytes)");
                    lock (cache) cache[url] = drawable;
                }
                catch (Exception)
                {
                    if (defaultResource != 0) imageView.SetImageResource(defaultResource);
                    return;
                }
            }
            imageView.SetImageDrawable(drawable);
            callback?.OnLoaded(imageView, drawable, url, cached);
        }
    }
}
