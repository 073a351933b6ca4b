// Stand-in for ABP's bundling contributors (Volo.Abp.AspNetCore.Mvc.UI.Bundling): a contributor adds the urls of
// the files a widget needs; the layout loads them one by one, without bundling or minifying.
using System.Collections.Generic;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bundling;

public class BundleConfigurationContext
{
    public List<string> Files { get; } = new List<string>();
}

public abstract class BundleContributor
{
    public virtual void ConfigureBundle(BundleConfigurationContext context)
    {
    }
}
