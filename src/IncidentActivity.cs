/*
 * Shows the incident held in the application's SelectedIncident: author, date, optional source
 * application, province tag, message and comments, plus banner and interstitial ads. Commenting
 * and liking each go to two back ends: a Facebook Graph call only for posts not flagged
 * IsFromMelvador, and an HTTP call to the incidents service for every post. For comments, the
 * completion handler matching the post's origin is the one that updates the local list. Sharing
 * goes either to the user's Facebook wall or to the system share chooser. Successful comments and
 * likes set NeedToRefreshHome on the shared application object, and the GetIncident path counts
 * finished fetches to know when to close the shared progress dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Webkit;
using Com.Google.Ads;
using Facebook;
using InfosRadarsAndroid.Adapters;
using InfosRadarsAndroid.Helpers;
using InfosRadarsAndroid.Models;
using Newtonsoft.Json;
using UrlImageViewHelper;

namespace InfosRadarsAndroid
{
	/// <summary>
	/// Reads everything it shows from MyApplication.SelectedIncident, so that incident and its from
	/// author must be non-null when OnCreate runs.
	/// </summary>
	[Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", ScreenOrientation = ScreenOrientation.Portrait)]
	public class IncidentActivity : Activity
	{
		private ListView listView;
		private MyApplication _myApplication;
		private ProgressDialog _progressDialog;
		/// <summary>
		/// Completed fetches in the GetIncident path; CheckServicesCounter compares this with
		/// _servicesTotalCounter to decide when to dismiss the progress dialog.
		/// </summary>
		private int _servicesCounter;
		private int _servicesTotalCounter;
		/// <summary>
		/// Set only after a like succeeds on the incidents service and the user closes the success
		/// alert; LikeIncident checks it along with the incident's own like lists.
		/// </summary>
		private bool _alreadyLiked;
        /// <summary>
        /// Base endpoints of the incidents service. The get and like URLs take the incident id, and
        /// for likes also the user id, appended as path segments; comments are POSTed as JSON to
        /// the fixed send URL.
        /// </summary>
        private string _getCommentsUrl = "http://incidents-api.example/facebookService/getComments/";
        private string _sendCommentsUrl = "http://incidents-api.example/facebookService/sendComment";
        private string _likePostUrl = "http://incidents-api.example/facebookService/likePost/";

        /// <summary>
        /// JSON body for the send-comment call. Newtonsoft serializes the property names as
        /// written, so renaming a property changes the key the service receives.
        /// </summary>
        public class CommentToSend
        {
            public string from_name { get; set; }
            public string from_id { get; set; }
            public string message { get; set; }
            public string postId { get; set; }
            public string UniqueId { get; set; }

        }

		/// <summary>
		/// Fills the header from the selected incident and wires the send, share and like handlers.
		/// It then binds the comments already on the incident, deals with a pending interstitial
		/// and loads the banner.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            _myApplication = (MyApplication)this.Application;
			_progressDialog = new ProgressDialog (this);

			SetContentView(Resource.Layout.IncidentView);

			listView = FindViewById<ListView>(Resource.Id.listViewMessages);
			listView.FastScrollEnabled = true;
		
			FindViewById<TextView>(Resource.Id.textViewIncidentUserName).Text = _myApplication.SelectedIncident.from.name;
			FindViewById<TextView>(Resource.Id.textViewIncidentDate).Text = _myApplication.SelectedIncident.created_time.ToString("dd-MM-yyyy HH:mm");
		
			// When the post came through a named application, that name is appended after " | " to
			// the dd-MM-yyyy HH:mm date line.
			if(_myApplication.SelectedIncident.application != null && !string.IsNullOrEmpty(_myApplication.SelectedIncident.application.name))
			{
				FindViewById<TextView>(Resource.Id.textViewIncidentDate).Text = FindViewById<TextView>(Resource.Id.textViewIncidentDate).Text + " | " + _myApplication.SelectedIncident.application.name;
			}

			// A ProvinceId of 0 means no province. Otherwise the title and color come from the
			// user's matching province notification setting, and the province view keeps its
			// layout defaults when none matches.
			if(_myApplication.SelectedIncident.ProvinceId != 0)
			{
				var userProvince = _myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x => x.ProvinceId == _myApplication.SelectedIncident.ProvinceId);

				if(userProvince != null)
				{
					var textViewProvinceTitle = FindViewById<TextView>(Resource.Id.textViewIncidentProvince);
					textViewProvinceTitle.Text = userProvince.Title + " ";
					textViewProvinceTitle.SetTextColor(userProvince.Color);
				}
			}

			FindViewById<TextView>(Resource.Id.textViewIncidentMessage).Text = _myApplication.SelectedIncident.message;
			// A positive comment count hides the "see all comments" hint. Invisible keeps its
			// space, unlike the Gone used after a comment is posted.
			if(_myApplication.SelectedIncident.comments != null && _myApplication.SelectedIncident.comments.count > 0)
			{
				FindViewById<TextView>(Resource.Id.textViewSeeAllComments).Visibility = ViewStates.Invisible;
			}

			FindViewById<Button>(Resource.Id.buttonSendComment).Click += delegate 
			{
				var comment = FindViewById<TextView>(Resource.Id.editTextComment).Text;
				
				// After a send the edit box is reset to the placeholder string, so that text
				// counts as empty here, just like a blank field.
				if(string.IsNullOrEmpty(comment) || comment == GetString(Resource.String.placeHolderWriteAComment))
				{
					DialogHelper.Alert(this, "Attention", "Veuillez écrire un commentaire.",false, delegate {});
					return;
				}
				
				RunOnUiThread(() => {
				    DialogHelper.Alert(this, Resources.GetString(Resource.String.titleSendComment),
                                       Resources.GetString(Resource.String.messageSendComment), true, delegate (Result res)
				    {
					           // Only OK continues. For a Facebook post both sends run, and each
					           // completion checks IsFromMelvador so that only one of them appends
					           // the comment to the list and closes the dialog.
					           if (res == Result.Ok)
					           {
						           _progressDialog.SetMessage("chargement...");
						           _progressDialog.Show();

						           if (_myApplication.SelectedIncident.IsFromMelvador == false)
						           {
							           SendCommentFacebook();
						           }
						           SendCommentMelvador();
					           }
				           }
				    );
				});
			};
			
			FindViewById<FrameLayout>(Resource.Id.linearLayoutShare).Click += (sender, e) =>
			{
				ShareIncident();
			};

			FindViewById<FrameLayout>(Resource.Id.linearLayoutLike).Click += (sender, e) =>
			{
				LikeIncident();
			};

			// Graph picture endpoint for the author's square avatar, using the app's access token;
			// user_icon is passed to UrlImageViewHelper as the default drawable.
			var userImageUri = string.Format("https://graph.facebook.com/{0}/picture?type={1}&access_token={2}", _myApplication.SelectedIncident.from.id, "square", _myApplication.AccessToken);
			
			FindViewById<ImageView>(Resource.Id.imageViewIncidentUser).SetUrlDrawable(userImageUri, Resource.Drawable.user_icon);

			// Comments come with the incident itself; no fetch is made here.
			if(_myApplication.SelectedIncident.comments != null && _myApplication.SelectedIncident.comments.data != null)
			{
				listView.Adapter = new CommentsAdapter(this, _myApplication.SelectedIncident.comments.data);
			}

			// The flag is cleared first, so one request yields one interstitial. If no ad is
			// loaded yet, the ReceiveAd handler launches it later, and OnDestroy detaches that
			// handler.
			if(_myApplication.NeedInterstitialAdGoogle)
			{
				_myApplication.NeedInterstitialAdGoogle = false;
				if(_myApplication.AdGoogle.IsReady)
				{
					GoInterstitialAd();
				}
				else
				{
					_myApplication.AdGoogle.ReceiveAd += AdGoogle_ReceiveAd;	
				}
			}

			LoadBanner();
		}

		protected override void OnDestroy()
		{
			// An ad that is still loading no longer opens the interstitial over other screens.
			if (_myApplication.AdGoogle != null)
			{
				_myApplication.AdGoogle.ReceiveAd -= AdGoogle_ReceiveAd;
			}
			base.OnDestroy();
		}

		private void LoadBanner()
		{
			var adView = new AdView(this, AdSize.Banner, _myApplication.AdMobIdBanner);
			var density = this.Resources.DisplayMetrics.Density;
			// The banner size is in density-independent units; multiplying by the screen density
			// and rounding gives pixels, so a height of 50 at density 1.5 becomes 75.
			var heightPixels =  Convert.ToInt32(Math.Round(AdSize.Banner.Height * density));
			var lp = new AbsListView.LayoutParams(ViewGroup.LayoutParams.FillParent, heightPixels);
			adView.LayoutParameters = lp;
			adView.LoadAd(new AdRequest());
			
			var layout = FindViewById<FrameLayout>(Resource.Id.bannerContainerIncident);
			// Clearing the container first keeps a second call from stacking banners.
			layout.RemoveAllViews();
			layout.AddView(adView);
		}
		
		private void AdGoogle_ReceiveAd(object sender, ReceiveAdEventArgs e)
		{
			GoInterstitialAd();
		}

		private void GoInterstitialAd()
		{
			// The showing is counted on the application before the interstitial activity is
			// started with the ClearTop, NewTask and ReorderToFront flags.
			_myApplication.IncreaseInterstitialCounter();
			
			var intent = new Intent(this, typeof(InterstitialAdActivity));
			intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask | ActivityFlags.ReorderToFront);
			StartActivity (intent);
		}
		
		/// <summary>
		/// Shows the progress dialog and expects exactly one completion (total 1): from the
		/// Melvador fetch or the Facebook fetch, depending on the post's origin.
		/// </summary>
		private void GetIncident()
		{
			_progressDialog.SetMessage("chargement...");
			_progressDialog.Show();
			
			_servicesCounter = 0;
			_servicesTotalCounter = 1; 
			
			if(_myApplication.SelectedIncident.IsFromMelvador)
			{
				GetIncidentFromMelvador();
				return;
			}
			
			GetIncidentFromFacebook();
		}

		/// <summary>
		/// Posts the edit box text to the Graph comments edge of the post's FacebookPostId, sending
		/// the user id and name along with the message.
		/// </summary>
		private void SendCommentFacebook()
		{
			var comment = FindViewById<TextView>(Resource.Id.editTextComment).Text;
			var fb = new FacebookClient(_myApplication.AccessToken);

			var parameters = new Dictionary<string, object>();
			parameters["from_id"] = _myApplication.FacebookUserId;
			parameters["from_name"] = _myApplication.Username;
			parameters["message"] = comment;

			fb.PostTaskAsync(string.Format("{0}/comments", _myApplication.SelectedIncident.FacebookPostId), parameters).ContinueWith(t =>
				                    {
					if (!t.IsFaulted)
					{
						// Only a Facebook-origin post updates the UI here; Melvador-origin posts
						// are updated by the upload completion handler.
						if (_myApplication.SelectedIncident.IsFromMelvador == false)
						{
							_myApplication.NeedToRefreshHome = true;
							RunOnUiThread(() => {
							          var editTextComment = FindViewById<TextView>(Resource.Id.editTextComment);
							          var inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
							          inputManager.HideSoftInputFromWindow(editTextComment.WindowToken, HideSoftInputFlags.None);

							          // The incident may have no comments container yet; creating
							          // it with an empty list lets the first comment be appended.
							          if (_myApplication.SelectedIncident.comments == null)
							          {
								          _myApplication.SelectedIncident.comments = new Comments();
								          _myApplication.SelectedIncident.comments.data = new List<Comment>();
								          _myApplication.SelectedIncident.comments.summary = new Summary();
							          }

							          if (_myApplication.SelectedIncident.comments.data == null)
							          {
								          _myApplication.SelectedIncident.comments.data = new List<Comment>();
							          }

							          // The local comment carries only the user's name, the
							          // current time and the text still in the edit box, which is
							          // read before the box is reset below.
							          _myApplication.SelectedIncident.comments.data.Add(new Comment() { created_time = DateTime.Now, from = new From() { name = _myApplication.Username }, message = editTextComment.Text });
							          listView.Adapter = new CommentsAdapter(this, _myApplication.SelectedIncident.comments.data);

							          FindViewById<TextView>(Resource.Id.textViewSeeAllComments).Visibility = ViewStates.Gone;
							          editTextComment.ClearFocus();
							          editTextComment.SetText(Resource.String.placeHolderWriteAComment);
							          _progressDialog.Dismiss();
						          });
						}
						      
					}
					else
					{
						RunOnUiThread(() => {
						    _progressDialog.Dismiss();
						    DialogHelper.Alert(this, GetString(Resource.String.alertErrorTitle),
                                               "Reason: " + t.Exception.Message, false, delegate (Result res)
						     {
							          return;
							     });
						});
					}                     
                });
		}

		/// <summary>
		/// Serializes the comment with the incident id and the application's UniqueId, then sends
		/// it as a JSON string to the send URL. WebClient.UploadStringAsync uses POST by default.
		/// </summary>
		private void SendCommentMelvador()
		{
			var comment = FindViewById<TextView>(Resource.Id.editTextComment).Text;
			
			var commentToSend = new CommentToSend(){
				from_name = _myApplication.Username,
				from_id = _myApplication.FacebookUserId,
				message = comment,
				postId = _myApplication.SelectedIncident.id,
				UniqueId = _myApplication.UniqueId
			};
			
			var json = JsonConvert.SerializeObject(commentToSend);
			
			var client = new WebClient ();
			client.UploadStringCompleted += new UploadStringCompletedEventHandler (client_UploadStringCompleted);
			client.UploadStringAsync(new Uri(_sendCommentsUrl), json);
		}
		
		/// <summary>
		/// An error closes the dialog and shows an alert for either origin. On success, only a
		/// Melvador-origin post appends the comment here, mirroring the Facebook path.
		/// </summary>
		private void client_UploadStringCompleted (object sender, UploadStringCompletedEventArgs e)
        {
		    if (e.Error != null)
            {
                _progressDialog.Dismiss();
                DialogHelper.Alert(this, GetString(Resource.String.alertErrorTitle), "Reason: " + e.Error.Message, false, delegate (Result res)
				{
									return;
				});
				return;
            }
		
			if(_myApplication.SelectedIncident.IsFromMelvador == true)
			{
				_myApplication.NeedToRefreshHome = true;
				
				RunOnUiThread(() => {
				          var editTextComment = FindViewById<TextView>(Resource.Id.editTextComment);
				          var inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
				          inputManager.HideSoftInputFromWindow(editTextComment.WindowToken, HideSoftInputFlags.None);

				          _myApplication.SelectedIncident.comments.data.Add(new Comment() { created_time = DateTime.Now, from = new From { name = _myApplication.Username }, message = editTextComment.Text });
				          listView.Adapter = new CommentsAdapter(this, _myApplication.SelectedIncident.comments.data);

				          FindViewById<TextView>(Resource.Id.textViewSeeAllComments).Visibility = ViewStates.Gone;

				          editTextComment.ClearFocus();
				          editTextComment.SetText(Resource.String.placeHolderWriteAComment);
				          _progressDialog.Dismiss();
				      });
			}
		}

		/// <summary>
		/// Requests the post's comments with summary=true so Graph includes total_count. That count
		/// and the returned list replace the incident's comments on the UI thread.
		/// </summary>
		private void GetIncidentFromFacebook()
		{
			var fb = new FacebookClient(_myApplication.AccessToken);
			
			fb.GetTaskAsync(string.Format("{0}/comments?summary=true&access_token={1}", _myApplication.SelectedIncident.FacebookPostId, _myApplication.AccessToken)).ContinueWith(t =>
                {
                	if (!t.IsFaulted)
					{
						string result = t.Result.ToString();
						var comments = JsonConvert.DeserializeObject<Comments>(result);
						if(comments != null && comments.summary != null)
						{
							RunOnUiThread(() => {
							    if (_myApplication.SelectedIncident != null)
							    {
								    _myApplication.SelectedIncident.comments = comments;
								    _myApplication.SelectedIncident.comments.count = comments.summary.total_count;

								    listView.Adapter = new CommentsAdapter(this, _myApplication.SelectedIncident.comments.data);
								    listView.InvalidateViews();
							    }
							});
						}
						else
						{
							RunOnUiThread(() => {
							    _myApplication.SelectedIncident.comments.count = 99;
							});
						}
					}
					else
					{
						RunOnUiThread(() => {
						    DialogHelper.Alert(this, GetString(Resource.String.alertErrorTitle),
                                               "Reason: " + t.Exception.Message, false, delegate (Result res)
						     {
							          return;
							     });
						});
					}
					// The counter advances whether or not the request failed, so the dialog closes
					// after an error alert as well.
					_servicesCounter++;
					CheckServicesCounter();
				});
		}

		private void GetIncidentFromMelvador()
		{
			var client = new WebClient ();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler (GetIncidentFromMelvador_DownloadStringCompleted);
			// GET request for the incident id's comments; the handler below receives the result.
			client.DownloadStringAsync(new Uri(_getCommentsUrl + _myApplication.SelectedIncident.id));
		}
		
		void GetIncidentFromMelvador_DownloadStringCompleted (object sender, DownloadStringCompletedEventArgs e)
        {
		    if (e.Error != null)
            {
                DialogHelper.Alert(this, GetString(Resource.String.alertErrorTitle), "Reason: " + e.Error.Message, false, delegate (Result res)
				{
									return;
				});
				return;
            }
		
			var json = e.Result;
			
            // The service wraps its payload in MelvadorServiceResult. The type code is compared
            // with ServiceResultType.Success as an int, and any other code shows the service's own
            // message.
            var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<Comments>>(json);
			if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
			{
				if(serviceResult.ServiceResultData != null)
				{
			        RunOnUiThread(() => {
				        // Only the list view is rebound; unlike the Facebook path, the incident's
				        // stored comments are not replaced.
				        listView.Adapter = new CommentsAdapter(this, serviceResult.ServiceResultData.data);
				    });
				}
			}
			else
			{
				RunOnUiThread(() => {
				          DialogHelper.Alert(this, "Erreur", serviceResult.ServiceResultMessage, false, delegate (Result res)
				          {
					           return;
				          });
				      });
			}
			
			_servicesCounter++;
			CheckServicesCounter();
		}

		/// <summary>
		/// Fetches the author's name and picture fields from Graph. On success it only advances the
		/// shared counter; on failure it shows an alert without advancing it.
		/// </summary>
		private void GetUser()
		{
			var fb = new FacebookClient(_myApplication.AccessToken);
			var parameters = new Dictionary<string, object>();
			parameters["fields"] = "name,picture";

			fb.GetTaskAsync(_myApplication.SelectedIncident.from.id, parameters).ContinueWith(t =>
                {
                	if (!t.IsFaulted)
					{
						_servicesCounter++;
						CheckServicesCounter();
					}
					else
					{
						RunOnUiThread(() => {
						    DialogHelper.Alert(this, GetString(Resource.String.alertErrorTitle),
                                               "Reason: " + t.Exception.Message, false, delegate (Result res)
						     {
							          return;
							     });
						});
					}                     
                });
		}

		/// <summary>
		/// Example: after GetIncident sets 0 and 1, the first completion raises the counter to 1
		/// and the dialog closes. It stays open while the counter is below the total.
		/// </summary>
		private void CheckServicesCounter()
		{
			if(_servicesCounter == _servicesTotalCounter)
			{
				_progressDialog.Dismiss();
            }
		}
		
		/// <summary>
		/// Facebook users get a confirmation and then a wall post; other users get the system share
		/// chooser with plain text.
		/// </summary>
		private void ShareIncident()
		{
			if(_myApplication.Settings.IsFacebookUser)
			{
				DialogHelper.Alert(this, "Partage de l'incident","L'application va maintenant partager l'incident sur votre wall facebook. Merci de faire vivre la communauté.",true, delegate (Result res)
				    {
					    if(res == Result.Ok)
				   	    {
							 ShareIncidentFacebook();
					    }
				    });
			}
			else
			{
				ShareIncidentIntent();
			}
		}
		
		private void ShareIncidentFacebook()
		{
			_progressDialog.SetMessage("chargement...");
			_progressDialog.Show();

			// The client is stored on the application, replacing any earlier one.
			_myApplication.fb = new FacebookClient (_myApplication.AccessToken);

			var parameters = new Dictionary<string, object>();
			parameters["description"] = _myApplication.SelectedIncident.message;
			// The wall post pairs the incident message with a fixed community link.
			parameters["link"] = "http://community-page.example";

			_myApplication.fb.PostTaskAsync ("me/feed", parameters).ContinueWith(t =>
                {
					// Dismissed before the result is checked, for both outcomes.
					_progressDialog.Dismiss();
					
                	if (!t.IsFaulted)
					{
						RunOnUiThread(() => {
						    DialogHelper.Alert(this, "Succès",
                                               "Ce message est maintenant partagé sur votre wall.", false, delegate (Result res)
						    {
							         return;
							    });
						});
					}
					else
					{
						RunOnUiThread(() => {
						    DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, delegate (Result res)
						    {
							         return;
							    });
						});
					}
				});
		}
		
		private void ShareIncidentIntent()
		{
			var sharingIntent = new Intent(Android.Content.Intent.ActionSend);
			sharingIntent.SetType("text/plain");
			sharingIntent.PutExtra(Android.Content.Intent.ExtraSubject, "Incident Infos Radars");
			// The shared text is the incident message followed by the same fixed community link.
			sharingIntent.PutExtra(Android.Content.Intent.ExtraText, _myApplication.SelectedIncident.message + " http://community-page.example");

			StartActivity(Intent.CreateChooser(sharingIntent, this.Resources.GetString(Resource.String.strShareWithLabel)));
		}
		
		private void LikeIncident()
		{
			// Stops when this screen already recorded a like, or when the user's Facebook id
			// appears in either the incident's likes id list or its likes data entries.
			if(_alreadyLiked || (_myApplication.SelectedIncident.likes != null &&
				((_myApplication.SelectedIncident.likes.ids != null && _myApplication.SelectedIncident.likes.ids.Contains(_myApplication.FacebookUserId)) ||
				(_myApplication.SelectedIncident.likes.data != null && _myApplication.SelectedIncident.likes.data.Any(x => x.id == _myApplication.FacebookUserId) == true))))
			{
				RunOnUiThread(() => {
					DialogHelper.Alert(this, "Attention",
                                       "Vous avez déjà liké ce message.", false, delegate (Result res)
					 {
						     return;
						});
				});
				return;
			}
			
			// Same split as for comments: the Facebook like runs only for Facebook-origin posts,
			// and the service like runs for every post.
			if(_myApplication.SelectedIncident.IsFromMelvador == false)
			{
				LikePostFacebook();
			}

			LikePostMelvador();
		}
		
		private void LikePostFacebook()
		{
			_progressDialog.SetMessage("chargement...");
			_progressDialog.Show();

			_myApplication.fb = new FacebookClient (_myApplication.AccessToken);

			var parameters = new Dictionary<string, object>();
			parameters["from_id"] = _myApplication.FacebookUserId;

			// POST to the post's likes edge; success only flags the home screen for refresh, with
			// no alert.
			_myApplication.fb.PostTaskAsync (string.Format("{0}/likes", _myApplication.SelectedIncident.FacebookPostId), parameters).ContinueWith(t =>
				{
					_progressDialog.Dismiss();

					if (!t.IsFaulted)
					{
						if (t.Exception != null)
                        {
                            RunOnUiThread(() => {
                                DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, delegate (Result res)
							     {       
							            return;
							         });
							});
							return;
                        }
		
						_myApplication.NeedToRefreshHome = true;
						
					}
					else
					{
						RunOnUiThread(() => {
						    DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, delegate (Result res)
						     {
							          return;
							     });
						});
					}                     
                });
		}
		
		private void LikePostMelvador()
		{
			var client = new WebClient ();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler (LikePostMelvador_DownloadStringCompleted);
			// The like is a GET on likePost/{incident id}/{Facebook user id}.
			client.DownloadStringAsync(new Uri(_likePostUrl + _myApplication.SelectedIncident.id + "/" + _myApplication.FacebookUserId));
		}

		void LikePostMelvador_DownloadStringCompleted (object sender, DownloadStringCompletedEventArgs e)
        {
			// Closes the dialog opened by LikePostFacebook; for Melvador-origin posts none was
			// shown.
			_progressDialog.Dismiss();

		    if (e.Error != null)
            {
                RunOnUiThread(() => {
				          DialogHelper.Alert(this, "Erreur", e.Error.Message, false, delegate (Result res)
				          {
					           return;
				          });
				      });
				return;
            }

			var json = e.Result;
			// Only the result type and message are read, so the payload is deserialized as object.
			var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<object>>(json);
			if (serviceResult.ServiceResultType != (int)ServiceResultType.Success)
			{
				RunOnUiThread(() => {
				          DialogHelper.Alert(this, "Erreur", serviceResult.ServiceResultMessage, false, delegate (Result res)
				          {
					           return;
				          });
				      });
				return;
			}
			_myApplication.NeedToRefreshHome = true;
			
			RunOnUiThread(() => {
			          DialogHelper.Alert(this, "Succès", "Votre like a été enregistré correctement.", false, delegate (Result res)
			          {
				           // Set inside the alert callback, so it becomes true when the user
				           // closes the success dialog rather than when the response arrives.
				           _alreadyLiked = true;
				      });
			      });
		}
	}
}
