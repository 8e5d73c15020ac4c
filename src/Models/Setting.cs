/*
 * User settings: profile fields, the default province and notification sound flag, plus the
 * provinces chosen for notifications.
 */
using System;
using System.Collections.Generic;

namespace InfosRadarsAndroid.Models
{
    public class Setting
    {
        public DateTime YearOfBirth { get; set; }
        public string Username { get; set; }
        public string PostCode { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public bool IsFacebookUser { get; set; }
        /// <summary>
        /// MyApplication seeds DefaultProvince with 4 and fills UserProvinceNotifications from
        /// LoadProvince when it is constructed.
        /// </summary>
        public int DefaultProvince { get; set; }
        public bool NotificationSound { get; set; }
        public List<Province> UserProvinceNotifications { get; set; }
    }
}
