/*
 * Outcomes of validating a health card, numbered by default from zero.
 */
namespace TalvaVioApi.Common.V1
{
    public enum HealthCardValidationStatus
    {
        Valid, Invalid, Timeout, Testing, Duplicate, InvalidName, InvalidBirthdate, ServiceDown, TurnedOff, Offline
    }
}
