/*
 * Holds the achievement and leaderboard identifier strings as compile-time constants, so callers
 * refer to them by name.
 */
using UnityEngine;

namespace GP
{
    public static class GPGSIds
    {
        /// <summary>
        /// Constants prefixed achievement_ name achievements and those prefixed leaderboard_ name
        /// leaderboards. The two kinds are mixed in this list, so find entries by name, not by
        /// position.
        /// </summary>
        public const string achievement_cling_to_life = "<ACHIEVEMENT_CLING_TO_LIFE_ID>";
        public const string achievement_explorer = "<ACHIEVEMENT_EXPLORER_ID>";
        public const string achievement_a_chance_encounter = "<ACHIEVEMENT_A_CHANCE_ENCOUNTER_ID>";
        public const string achievement_alzheimers = "<ACHIEVEMENT_ALZHEIMERS_ID>";
        public const string achievement_a_full_wardrobe = "<ACHIEVEMENT_A_FULL_WARDROBE_ID>";
        public const string achievement_cartographer = "<ACHIEVEMENT_CARTOGRAPHER_ID>";
        public const string achievement_maxed_out = "<ACHIEVEMENT_MAXED_OUT_ID>";
        public const string achievement_tailored = "<ACHIEVEMENT_TAILORED_ID>";
        public const string achievement_completionist = "<ACHIEVEMENT_COMPLETIONIST_ID>";
        public const string leaderboard_most_jumps_in_one_run = "<LEADERBOARD_MOST_JUMPS_IN_ONE_RUN_ID>";
        public const string leaderboard_longest_session = "<LEADERBOARD_LONGEST_SESSION_ID>";
        public const string achievement_resplendant = "<ACHIEVEMENT_RESPLENDANT_ID>";
        public const string achievement_time_dilated = "<ACHIEVEMENT_TIME_DILATED_ID>";
        public const string achievement_decadent = "<ACHIEVEMENT_DECADENT_ID>";
        public const string leaderboard_highest_score = "<LEADERBOARD_HIGHEST_SCORE_ID>";
    }
}
