using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using InfosRadarsAndroid.Models;

namespace InfosRadarsAndroid.Adapters
{
	/// <summary>
	/// Information: provinces adapter. 
	/// </summary>
	public class ProvincesAdapter : BaseAdapter<Province>
	{
		#region Private properties.

		private Android.App.Activity context;
		private List<Province> items;
		
		#endregion
		
		
		#region Constructors.
		
		/// <summary>
		/// Initializes a new instance of the <see cref="InfosRadarsAndroid.Adapters.ProvincesAdapter"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="items">Items.</param>
		public ProvincesAdapter(Android.App.Activity context, List<Province> items)
		{
			this.context = context;
			this.items = items;
		}
		
		#endregion
		
		
		#region Public properties.
		
		public override long GetItemId(int position)
		{																
			return position;
		}
		
		
		///
		/// Get data object by position.
		/// 
		/// 
		/// Item.
		/// 
		/// 
		/// Position.
		/// 
		public override Province this[int position]
		{
			get
			{
				return this.items[position];
			}
		}
		
		public override int Count
		{
			get
			{
				return this.items.Count();
			}
		}
		
		#endregion
		
		
		#region Public methods.
		
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;  // Re-use, if possible.
			
			
			// Without a recycled row, a new one is inflated, and its checkbox gets its one Click
			// handler, which reads the row's current position from the checkbox's Tag.
			if (view == null)
			{
				view = context.LayoutInflater.Inflate(Resource.Layout.ProvincesRow, null);
				CheckBox checkbox = view.FindViewById<CheckBox>(Resource.Id.CheckBoxSelectedProvince);
				checkbox.Click += delegate
				{
					MyApplication myApplication = ((MyApplication)context.Application);
					// A region not found in the user's list gives null here, and setting IsSelected
					// then throws.
					Province province = myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x => x.ProvinceId == items[(int)checkbox.Tag].ProvinceId);
					province.IsSelected = checkbox.Checked;
				};
			}
			
			view.FindViewById<TextView>(Resource.Id.TextViewProvinceName).Text = items[position].Title;
			CheckBox province_checkbox = view.FindViewById<CheckBox>(Resource.Id.CheckBoxSelectedProvince);
			province_checkbox.Tag = position;
			// The check shows the stored selection, which the Click handler writes.
			province_checkbox.Checked = ((MyApplication)context.Application).Settings.UserProvinceNotifications.Any(x => x.ProvinceId == items[position].ProvinceId && x.IsSelected);
			
			return view;
		}
		
		#endregion
	}
}
