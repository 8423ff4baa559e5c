/*
 * Survey variants, numbered from zero, with Regular as the default.
 */
namespace TalvaVioApi.Common.V1
{
    public enum SurveyType
    {
        Regular, ChestPain, InitialSurvey
    }
}
