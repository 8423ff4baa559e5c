// Stands in for Xamarin.Essentials.Permissions and PermissionStatus: every permission the app
// asks for is granted.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : BasePermission, new()
        {
            return new TPermission().CheckStatusAsync();
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : BasePermission, new()
        {
            return new TPermission().RequestAsync();
        }

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class Microphone : BasePermission
        {
            public override Task<PermissionStatus> CheckStatusAsync()
            {
                return Task.FromResult(PermissionStatus.Granted);
            }

            /// <summary>
            /// No prompt is shown here; the real request asks the user and can come back Denied.
            /// </summary>
            public override Task<PermissionStatus> RequestAsync()
            {
                return Task.FromResult(PermissionStatus.Granted);
            }
        }
    }
}
