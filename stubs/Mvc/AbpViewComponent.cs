// Stand-in for ABP's Volo.Abp.AspNetCore.Mvc.AbpViewComponent: the base class of the module's view components.
using Microsoft.AspNetCore.Mvc;

namespace Volo.Abp.AspNetCore.Mvc;

public abstract class AbpViewComponent : ViewComponent
{
}
