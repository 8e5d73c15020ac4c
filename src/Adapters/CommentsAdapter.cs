/*
 * Binds a list of Comment objects to list rows for an activity. GetView inflates the CommentsRow
 * layout only when no recycled row is passed in, then fills in the sender name, the message and
 * the creation time. The constructor turns a null list into an empty one, so Count and GetView can
 * rely on the list existing.
 */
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
	/// Information: comments adapter. 
	/// </summary>
	public class CommentsAdapter : BaseAdapter<Comment>
	{
		#region Private properties.

		private Android.App.Activity context;
		private List<Comment> items;
		
		#endregion
		
		
		#region Constructors.
		
		/// <summary>
		/// Initializes a new instance of the <see cref="InfosRadarsAndroid.Adapters.CommentsAdapter"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="items">Items.</param>
		public CommentsAdapter(Android.App.Activity context, List<Comment> items)
		{
			this.context = context;
			this.items = items;
			
			// With a null list, Count reports 0 and the list shows no rows.
			if (this.items == null)
				this.items = new List<Comment>();
		}
		
		#endregion
		
		
		#region Public properties.
		
		/// <summary>
		/// The id is just the row position, so ids are not stable if the list changes.
		/// </summary>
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
		public override Comment this[int position]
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
			
			// Any exception here, for example a comment whose from is null, is discarded. The view
			// is then returned with only the fields that were set before the failure.
			try
			{
				if (view == null)
				{
					view = context.LayoutInflater.Inflate(Resource.Layout.CommentsRow, null);
				}
				
				view.FindViewById<TextView>(Resource.Id.TextViewFrom).Text = items[position].from.name;
				view.FindViewById<TextView>(Resource.Id.TextViewMessage).Text = items[position].message;
				// The time is shown as day-month-year with a 24-hour clock, using the current
				// culture's digits.
				view.FindViewById<TextView>(Resource.Id.TextViewTimeInfo).Text = items[position].created_time.ToString("dd-MM-yyyy HH:mm");
			}
			catch (Exception)
			{
			}
			
			return view;
		}
		
		#endregion
	}
}
