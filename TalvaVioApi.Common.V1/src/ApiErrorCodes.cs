/*
 * String codes the API returns to identify specific failures, grouped around account, password,
 * email and login checks; each is a compile-time constant, so code that compares against them has
 * the literal value built in.
 */
namespace TalvaVioApi.Common.V1
{
    public class ApiErrorCodes
    {
        /// <summary>
        /// Codes are unique strings running E-1000 through E-1011; callers match on the exact
        /// string, including its prefix.
        /// </summary>
        public const string DuplicateUserEmail = "E-1000";
        public const string PasswordDoesNotMeetSecurityRequirements = "E-1001";
        public const string NewPasswordMustBeDifferent = "E-1002";// for new passwords during registration/change – must be different from current
        public const string UserIsInactive = "E-1003";
        public const string IPIsNotAllowed = "E-1004";
        public const string NotAllSecurityAnswersPopulated = "E-1005";

        public const string InvalidUserEmailDomain = "E-1006";
        public const string InvalidEmailFormat = "E-1007";

        public const string MustChangePassword = "E-1008";
        public const string PasswordExpired = "E-1009";

        public const string AuthenticationError = "E-1010";
        public const string TempPasswordExpired = "E-1011";

        //sent with Unauthorized
        public const string LoginErrorCodePrefix = "ErrorCode:"; // with new error code appended 
    }
}
