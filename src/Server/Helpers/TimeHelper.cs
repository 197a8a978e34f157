namespace Server.Helpers
{
    public class TimeHelper
    {
        /// <summary>
        /// Gets the time prefix based on the length of the seconds.
        /// </summary>
        /// <param name="seconds">Number of seconds to check for.</param>
        /// <returns>string</returns>
        public static string GetTimePrefix(double seconds)
        {
            double value;
            string type;

            if (seconds > 31104000) //12 months
            {
                value = seconds / 60 / 60 / 24 / 30 / 12;
                type = "y";
            }
            else if (seconds > 2592000) //30 days
            {
                value = seconds / 60 / 60 / 24 / 30;
                type = "mo";
            }
            else if (seconds > 86400) //24 hour
            {
                value = seconds / 60 / 60 / 24;
                type = "d";
            }
            else if (seconds > 3600) //60 minutes
            {
                value = seconds / 60 / 60;
                type = "h";
            }
            else if (seconds > 60) //60 seconds
            {
                value = seconds / 60;
                type = "m";
            }
            else
            {
                value = seconds;
                type = "s";
            }

            return (int)value + type;
        }
    }
}
