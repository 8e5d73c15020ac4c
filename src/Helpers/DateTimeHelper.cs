/*
 * Turns a past or future moment into a French relative-time phrase. It measures the absolute gap
 * between that moment and the current local time in seconds, and the first threshold that gap
 * falls under picks the wording: seconds, minutes, hours, "yesterday", days, 30-day months or
 * 365-day years.
 */
using System;

namespace InfosRadarsAndroid.Helpers
{
    public static class DateTimeHelper
    {
        public static string DateTimeToRelativeTime(DateTime datetime)
        {
            // Duration() makes the span non-negative, so a date two hours ahead yields the same
            // phrase as one two hours ago.
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - datetime.Ticks).Duration();
            double delta = Math.Abs(ts.TotalSeconds);

            // Each threshold bounds the one before, so ts.Minutes and ts.Hours are whole totals
            // here: 5400 seconds skips this branch and the next gives ts.Hours = 1.
            if (delta < 60)
            {
                return "il y a quelques secondes";
            }
            else if (delta < 3600)
            {
                // Less than one hour ago
                return "il y a " + ts.Minutes + " minutes";
            }
            else if (delta < 86400)
            {
                // Less than 24 hours ago
                return "il y a " + ts.Hours + " heures";
            }
            else if (delta < 172800)
            {
                // Between 24 and 48 hours
                return "hier";
            }
            else if (delta < 2592000.0)
            {
                // Less than a month ago
                return "il y a " + ts.Days + " jours";
            }
            else if (delta < 31104000)
            {
                // Less than 12 months ago
                int months = Convert.ToInt32(Math.Floor(ts.Days / 30.0));
                // Reached for 30 to 359 days. For example, 75 days gives Floor(75 / 30.0) = 2, so
                // "il y a 2 mois"; 30 to 59 days give 1, which takes the singular wording.
                return months > 1 ? "il y a " + months + " mois" : "il y a un mois";
            }
            else
            {
                // Covers 360 days and above. For example, 800 days gives Floor(800 / 365.0) = 2,
                // so "il y a 2 ans"; 360 to 729 days give 0 or 1, and both fall to "il y a un an".
                int years = Convert.ToInt32(Math.Floor(ts.Days / 365.0));
                return years > 1 ? "il y a " + years + " ans" : "il y a un an";
            }
        }
    }
}
