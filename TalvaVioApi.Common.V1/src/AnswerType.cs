/*
 * Numbered kinds of answer a question expects; explicit values keep each member's number fixed if
 * members are reordered or added.
 */
namespace TalvaVioApi.Common.V1
{
    public enum AnswerType
    {
        Empty = 0,
        Text = 1,
        Bit = 2,
        Choice = 3,
        Datetime = 4,
        Decimal = 5,
        Integer = 6,
        Range = 7,
        AssessmentChoice = 8,
        Dropdown = 9,
        GenderChoice = 10,
        PainChoice = 11,
        VaccinationChoice = 12,
        AntibioticChoice = 13,
        PrecautionChoice = 14,
        /// <summary>
        /// Numbers jump here: 15 and 17 through 31 are unassigned.
        /// </summary>
        CountryMultiChoice = 16,
        DurationYMDHMS = 32,
        DurationYMDHM = 33,
        DurationYMD = 34,
        Unknown = 99
    }
}
