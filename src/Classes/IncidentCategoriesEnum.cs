/*
 * Lists incident categories with fixed values starting at 1, so a default of zero matches no named
 * member.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace InfosRadarsAndroid.Classes
{
    public enum IncidentCategoriesEnum
    { 
        RadarMobile = 1, 
        ControlePolice = 2, 
        Incident = 3
    }
}
