/*
 * Binds incidents to list rows. An incident with id "-1" is a placeholder row that hosts one
 * banner ad, which is created once and kept on the application object. Each other row shows the
 * sender, the message, a relative time, the like and comment counts, a province label and a
 * category icon. The label's colour comes from the user's province settings. The icon comes from
 * the numeric category or, failing that, from keyword groups held on the application. The counts
 * are written back into the incident's models, and exceptions inside row binding are discarded.
 */
using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using InfosRadarsAndroid.Helpers;
using InfosRadarsAndroid.Models;

namespace InfosRadarsAndroid.Adapters
{
	/// <summary>
	/// Information: incidents adapter. 
	/// </summary>
	public class IncidentsAdapter : BaseAdapter<Incident>
	{
		#region Private properties.

		private Android.App.Activity context;
		private List<Incident> items;
		
		#endregion
		
		
		#region Constructors.
		
		/// <summary>
		/// Initializes a new instance of the <see cref="InfosRadarsAndroid.Adapters.IncidentsAdapter"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="items">Items.</param>
		public IncidentsAdapter(Android.App.Activity context, List<Incident> items)
		{
			this.context = context;
			// Unlike CommentsAdapter, a null list is kept as is, so Count and GetView need a
			// non-null list.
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
		public override Incident this[int position]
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
			MyApplication myApplication = ((MyApplication)context.Application);
			// The incident is read outside the try, so a position out of range throws to the
			// caller.
			Incident incident = this.items[position];
			View view = convertView;  // Re-use, if possible.
			
			try
			{
				if (view == null)
				{
					view = context.LayoutInflater.Inflate(Resource.Layout.IncidentsRow, null);
				}
				
				// Check if it is Google Ad.
				if (incident.id == "-1")
				{
					// Only the first ad row creates and loads the banner; later ad rows reuse that
					// same instance.
					if (myApplication.AdGoogleBanner == null)
					{
						myApplication.AdGoogleBanner = new Com.Google.Ads.AdView(context, Com.Google.Ads.AdSize.Banner, myApplication.AdMobIdBanner);
						// The height is 120 raw pixels; the screen density is not applied to it.
						int adHeight = 120;
						AbsListView.LayoutParams layoutParams = new AbsListView.LayoutParams(AbsListView.LayoutParams.FillParent, adHeight);
						myApplication.AdGoogleBanner.LayoutParameters = layoutParams;
						myApplication.AdGoogleBanner.LoadAd(new Com.Google.Ads.AdRequest());
					}
					
					FrameLayout frameLayoutAdBanner = view.FindViewById<FrameLayout>(Resource.Id.FrameLayoutAdBanner);
					// The frame is cleared first, so the shared banner is not stacked on top of an
					// older child.
					frameLayoutAdBanner.RemoveAllViews();
					frameLayoutAdBanner.AddView(myApplication.AdGoogleBanner);
					
					// Do not process any more code for Ad.
					return frameLayoutAdBanner;
				}
				
				view.FindViewById<TextView>(Resource.Id.TextViewFrom).Text = incident.from.name;
				view.FindViewById<TextView>(Resource.Id.TextViewMessage).Text = incident.message;
				view.FindViewById<TextView>(Resource.Id.TextViewTimeInfo).Text = DateTimeHelper.DateTimeToRelativeTime(incident.created_time);
				// Get likes count.
				int likesCount = 0;
				// A non-zero count wins; otherwise the size of the data list is used. For example,
				// count 0 with 3 data entries gives 3, and 3 is written back so later binds read
				// it directly.
				if (incident.likes != null)
				{
					if (incident.likes.count != 0)
						likesCount = incident.likes.count;
					else if (incident.likes.data != null)
						likesCount = incident.likes.data.Count;
					
					// Sync count.
					incident.likes.count = likesCount;
				}
				view.FindViewById<TextView>(Resource.Id.TextViewLikesCount).Text = likesCount.ToString();
				// Get comments count.
				int commentsCount = 0;
				if (incident.comments != null)
				{
					if (incident.comments.count != 0)
						commentsCount = incident.comments.count;
					else if (incident.comments.data != null)
						commentsCount = incident.comments.data.Count;
					
					// Sync count.
					incident.comments.count = commentsCount;
				}
				view.FindViewById<TextView>(Resource.Id.TextViewCommentsCount).Text = commentsCount.ToString();
				
				// The text and colour are reset on every bind, because a recycled row may still
				// hold another incident's province.
				TextView textViewProvinceTitle = view.FindViewById<TextView>(Resource.Id.TextViewProvinceTitle);
				textViewProvinceTitle.Text = string.Empty;
				textViewProvinceTitle.SetTextColor(Android.Graphics.Color.Gray);
				
				// ProvinceId 0 shows the national channel text. A non-zero id that is not in the
				// user's list leaves the label empty and gray.
				if (incident.ProvinceId != 0)
				{
					Province province = myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x => x.ProvinceId == incident.ProvinceId);
					if (province != null)
					{
						textViewProvinceTitle.Text = province.Title + " ";
						textViewProvinceTitle.SetTextColor(province.Color);
					}
				}
				else
				{
					textViewProvinceTitle.Text = context.Resources.GetString(Resource.String.national_channel_text);
				}
				
				try
				{
					// By default, the incident type. 
					view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_incident);
					
					// Only categories from 1 to ROAD_CONSTRUCTION map straight to icons.
					// POLICE_AREA gets the same icon as the default. Zero, negative or larger
					// values fall through to keyword matching.
					if (incident.category > 0 && incident.category <= (int)EnumIncidentCategory.ROAD_CONSTRUCTION)
					{
						switch (incident.category)
						{
							case (int)EnumIncidentCategory.POLICE_AREA:
								view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_incident);
								break;
							
							case (int)EnumIncidentCategory.CHECKPOINT_TIME:
								view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_checkpoint);
								break;
							
							case (int)EnumIncidentCategory.ENFORCEMENT_LOCATION:
								view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_enforcement);
								break;
							
							case (int)EnumIncidentCategory.ROAD_CONSTRUCTION:
								view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_construction);
								break;
						}
					}
					else
					{
						// First check if category contains custom keyword.
						for (int x = 0; x < myApplication.CategoryKeywords.data.Count; x++)
						{
							// Only the whole string is trimmed, so spaces after commas stay in the
							// keywords. For example, "radar, flash" yields "radar" and " flash".
							List<string> keywords = new List<string>(myApplication.CategoryKeywords.data[x].Keywords.Trim().Split(','));
							foreach (String keyword in keywords)
							{
								// Matching is a case-insensitive substring test. The break below
								// leaves only this group's keyword loop, so the outer loop goes on
								// and a later matching group overwrites the icon: the last
								// matching group wins.
								if (incident.message != null && incident.message.ToLower().Contains(keyword.ToLower()))
								{
									// Match category with keyword, show images to users.
									switch (x)
									{
										// The group's index, not its content, picks the icon.
										// Indexes 0 and 3 share the incident icon, and index 4 or
										// higher gives the construction icon.
										case 0:
											view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_incident);
											break;
										
										case 1:
											view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_enforcement);
											break;
										
										case 2:
											view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_checkpoint);
											break;
										
										case 3:
											view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_incident);
											break;
										
										default:
											view.FindViewById<ImageView>(Resource.Id.ImageViewType).SetImageResource(Resource.Drawable.icon_construction);
											break;
									}

									// Important: break out the loop.
									break;
								}
							}
						}
					}
				}
				catch (WebException wex)
				{
					// A WebException raised while choosing the icon shows an alert with its
					// message. The dialog callback does nothing.
					DialogHelper.Alert(context, context.GetString(Resource.String.error_server_connect), "Reason: " + wex.Message, false,
					    delegate(Result res)
					{
						
					});
				}
			}
			catch (Exception)
			{
			}

			return view;
		}
		
		#endregion
	}
}
