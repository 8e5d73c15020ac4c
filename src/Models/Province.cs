/*
 * Plain data holder for a province: its id, title, display color and whether it is selected.
 */
using Android.Graphics;

namespace InfosRadarsAndroid.Models
{
    public class Province
    {
        public int ProvinceId { get; set; }
	
        public string Title { get; set; }

        public bool IsSelected { get; set; }

        public Color Color { get; set; }
    }
}
