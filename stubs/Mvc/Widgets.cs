// Stand-in for ABP's widget system (Volo.Abp.AspNetCore.Mvc.UI.Widgets): a view component marked [Widget] is wrapped
// in an abp-widget-wrapper element when a page renders it, and its contributors' files and its own files are
// recorded for the layout to load, styles in the head and scripts after the libraries, once each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewComponents;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;

namespace Volo.Abp.AspNetCore.Mvc.UI.Widgets;

[AttributeUsage(AttributeTargets.Class)]
public class WidgetAttribute : Attribute
{
    public Type[] ScriptTypes { get; set; }
    public string[] ScriptFiles { get; set; }
    public Type[] StyleTypes { get; set; }
    public string[] StyleFiles { get; set; }
    public bool AutoInitialize { get; set; }
}

/// <summary>The files of the widgets rendered in the current request.</summary>
public static class PageWidgetResources
{
    private const string ScriptsKey = "AbpWidgetScripts", StylesKey = "AbpWidgetStyles";

    public static IReadOnlyList<string> Scripts(HttpContext httpContext) => Get(httpContext, ScriptsKey);

    public static IReadOnlyList<string> Styles(HttpContext httpContext) => Get(httpContext, StylesKey);

    internal static void Add(HttpContext httpContext, WidgetAttribute widget)
    {
        Add(httpContext, ScriptsKey, widget.ScriptTypes, widget.ScriptFiles);
        Add(httpContext, StylesKey, widget.StyleTypes, widget.StyleFiles);
    }

    private static List<string> Get(HttpContext httpContext, string key)
    {
        if (httpContext.Items[key] is not List<string> files)
        {
            httpContext.Items[key] = files = new List<string>();
        }
        return files;
    }

    private static void Add(HttpContext httpContext, string key, Type[] contributorTypes, string[] files)
    {
        var context = new BundleConfigurationContext();
        foreach (var type in contributorTypes ?? Type.EmptyTypes)
        {
            ((BundleContributor)Activator.CreateInstance(type)).ConfigureBundle(context);
        }
        context.Files.AddRange(files ?? Array.Empty<string>());
        var list = Get(httpContext, key);
        list.AddRange(context.Files.Where(file => !list.Contains(file)).Distinct());
    }
}

/// <summary>Replaces the views' Component helper so that rendering a widget records its files and wraps it.</summary>
public class WidgetViewComponentHelper : IViewComponentHelper, IViewContextAware
{
    private readonly DefaultViewComponentHelper _inner;
    private readonly IViewComponentSelector _selector;
    private ViewContext _viewContext;

    public WidgetViewComponentHelper(IServiceProvider serviceProvider, IViewComponentSelector selector)
    {
        _inner = ActivatorUtilities.CreateInstance<DefaultViewComponentHelper>(serviceProvider);
        _selector = selector;
    }

    public void Contextualize(ViewContext viewContext)
    {
        _viewContext = viewContext;
        _inner.Contextualize(viewContext);
    }

    public Task<IHtmlContent> InvokeAsync(string name, object arguments) =>
        InvokeAsync(_selector.SelectComponent(name).TypeInfo.AsType(), arguments);

    public async Task<IHtmlContent> InvokeAsync(Type componentType, object arguments)
    {
        // Every component is rendered here; ABP first checks a widget's required authentication
        // and policies and renders nothing when they are not met.
        var content = await _inner.InvokeAsync(componentType, arguments);
        var widget = componentType.GetCustomAttribute<WidgetAttribute>();
        if (widget == null)
        {
            return content;
        }
        PageWidgetResources.Add(_viewContext.HttpContext, widget);
        var wrapper = new TagBuilder("div");
        wrapper.AddCssClass("abp-widget-wrapper");
        wrapper.Attributes["data-widget-name"] = componentType.Name.Replace("ViewComponent", "");
        wrapper.Attributes["data-widget-auto-init"] = widget.AutoInitialize ? "true" : "false";
        wrapper.InnerHtml.AppendHtml(content);
        return wrapper;
    }
}
