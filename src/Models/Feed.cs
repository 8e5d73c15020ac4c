/*
 * Object graph for feed-shaped JSON: a list of Incident posts under data plus previous and next
 * paging links. Each post carries its author, posting application, creation time, likes and
 * comments, and comments carry their own author and time. The lowercase properties follow the JSON
 * key names, while Incident also has PascalCase members such as ProvinceId, IconUri,
 * IsFromMelvador and FacebookPostId. The CommentsFQL classes describe a separate result whose rows
 * hold only a comment count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;

namespace InfosRadarsAndroid.Models
{
    public class Feed
    {
        public List<Incident> data { get; set; }
        public Paging paging { get; set; }
    }

    public class Incident
    {
        public string id { get; set; }
        public From from { get; set; }
        public string message { get; set; }
        public Plateform application { get; set; }
        public DateTime created_time { get; set; }
        public Likes likes { get; set; }
        public Comments comments { get; set; }

        public int ProvinceId { get; set; }
        public Uri IconUri { get; set; }

        /// <summary>
        /// This category is an int, unlike CategoryClass.Category, which is a string.
        /// </summary>
        public int category { get; set; }
        public bool IsFromMelvador { get; set; }
        public string FacebookPostId { get; set; }
    }

    public class Paging
    {
        public string previous { get; set; }
        public string next { get; set; }
    }

    public class From
    {
        public string name { get; set; }
        public string id { get; set; }
    }

    public class Plateform
    {
        public string name { get; set; }
        public string id { get; set; }
    }

    /// <summary>
    /// Likes keeps both the individual likers in data and a separate count, so the two can be read
    /// independently.
    /// </summary>
    public class Likes
    {
        public List<Like> data { get; set; }
        public string ids { get; set; }
        public int count { get; set; }
    }

    public class Like
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Comments holds the returned comments in data next to a count and a summary, which gives
    /// total_count and likes_count.
    /// </summary>
    public class Comments
    {
        public List<Comment> data { get; set; }
        public int count { get; set; }
        public Summary summary { get; set; }
    }

    public class Comment
    {
        public string id { get; set; }
        public From from { get; set; }
        public string message { get; set; }
        public DateTime created_time { get; set; }
    }

    public class Summary
    {
        public int total_count { get; set; }
        public int likes_count { get; set; }
    }


    /// <summary>
    /// Each row carries only comment_info.comment_count, so reading a count means going through
    /// data[i].comment_info.comment_count.
    /// </summary>
    public class CommentsFQL
    {
        public List<CommentsFQLItem> data { get; set; }
    }

    public class CommentsFQLItem
    {
        public CommentsFQLInfo comment_info { get; set; }
    }

    public class CommentsFQLInfo
    {
        public int comment_count { get; set; }
    }
}
