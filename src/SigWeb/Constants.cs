/*
 * Shared constants: a 0 to 60 day range for expiration notices, millisecond durations, and source
 * and log names.
 */
namespace SigWeb
{
    internal static class Constants
    {
        public const int MIN_DAY_BEFORE_EXPIRATION_NOTIFICATION = 0;
        public const int MAX_DAY_BEFORE_EXPIRATION_NOTIFICATION = 60;

        /// <summary>
        /// 7 × 86400000 = 604800000 ms.
        /// </summary>
        public const int WEEK_IN_MS = 604800000;
        /// <summary>
        /// 24 × 60 × 60 × 1000 = 86400000 ms.
        /// </summary>
        public const int DAY_IN_MS = 86400000;
        /// <summary>
        /// 30 × 60 × 1000 = 1800000 ms.
        /// </summary>
        public const int HALF_HR_IN_MS = 1800000;

        public const string SOURCE_NAME = @"SigREST";
        public const string LOG_NAME = @"Evrinex";


    }
}
