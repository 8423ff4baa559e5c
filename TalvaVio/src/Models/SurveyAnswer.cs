/*
 * Holds one answer to a survey question, with shared string constants for common answer values
 * such as improved, worsened, yes, no and unknown; AppUIAnswer and AppUIGroup are excluded from
 * Newtonsoft JSON output.
 */
using Newtonsoft.Json;

namespace TalvaVio.Models
{
    public class SurveyAnswer
    {
        public const string Improved = "improved";
        public const string Worsened = "worsened";
        public const string Unchanged = "unchanged";
        public const string True = "true";
        public const string False = "false";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Unknown = "Unknown";

        public string Answer { get; set; }

        public string Question { get; set; }

        public int SurveyQuestionId { get; set; }

        public bool IsFollowUp { get; set; }

        public string FollowUpTo { get; set; }

        /// <summary>
        /// ModifierAnswerId is copied along with Answer and AppUIAnswer when Survey carries a pain
        /// answer over during an update.
        /// </summary>
        public int ModifierAnswerId { get; set; }

        [JsonIgnore]
        public string AppUIAnswer { get; set; }

        [JsonIgnore]
        public string AppUIGroup { get; set; }
    }
}
