// Stand-in for the zTree and Echarts bundle contributor packages of the module's maker, which are not served:
// they add the npm libraries @ztree/ztree_v3 and echarts (served at /libs/) and the chart helper of this folder.
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;

namespace Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.zTree
{
    public class zTreeScriptContributor : BundleContributor
    {
        public override void ConfigureBundle(BundleConfigurationContext context)
        {
            context.Files.Add("/libs/@ztree/ztree_v3/js/jquery.ztree.core.min.js");
        }
    }

    public class zTreeStyleContributor : BundleContributor
    {
        public override void ConfigureBundle(BundleConfigurationContext context)
        {
            context.Files.Add("/libs/@ztree/ztree_v3/css/zTreeStyle/zTreeStyle.css");
        }
    }
}

namespace Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.Echarts
{
    public class EchartsHelperScriptContributor : BundleContributor
    {
        public override void ConfigureBundle(BundleConfigurationContext context)
        {
            context.Files.Add("/libs/echarts/dist/echarts.min.js");
            context.Files.Add("/_content/Abp.Stubs/echarts-helper.js");
        }
    }
}
