// Stand-in for Plugin.Permissions: the device's permission store. It starts refused, the user answers a
// request on the main thread after it returns, and the rationale is due only after a refused request.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Storage }

    public enum PermissionStatus { Denied, Granted }
}

namespace Plugin.Permissions
{
    public class StoragePermission { }

    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        PermissionStatus status = PermissionStatus.Denied;
        bool refused;

        public Task<PermissionStatus> CheckPermissionStatusAsync<T>() => Task.FromResult(status);

        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) =>
            Task.FromResult(refused && status != PermissionStatus.Granted);

        public Task<PermissionStatus> RequestPermissionAsync<T>()
        {
            Console.WriteLine("permission: Storage [Allow/Deny]");
            var answer = new TaskCompletionSource<PermissionStatus>();
            SynchronizationContext.Current.Post(_ =>
            {
                status = Console.ReadLine() == "Allow" ? PermissionStatus.Granted : PermissionStatus.Denied;
                refused |= status != PermissionStatus.Granted;
                answer.SetResult(status);
            }, null);
            return answer.Task;
        }
    }
}
