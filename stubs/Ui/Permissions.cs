// Stand-in for ABP's permission checker (Volo.Abp.Authorization.Permissions). Sign-in is not rebuilt: the
// application registers AlwaysAllowPermissionChecker, which stands for a signed-in administrator who holds every
// permission.
using System.Threading.Tasks;

namespace Volo.Abp.Authorization.Permissions;

public interface IPermissionChecker
{
    Task<bool> IsGrantedAsync(string name);
}

public class AlwaysAllowPermissionChecker : IPermissionChecker
{
    public Task<bool> IsGrantedAsync(string name) => Task.FromResult(true);
}
