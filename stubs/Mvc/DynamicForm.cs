// Stand-in for ABP's Bootstrap form tag helpers (Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form): the form
// attributes the module's models carry, and an abp-dynamic-form tag helper that renders a Bootstrap form group for
// every property of a model (or for the one property it is given) through ASP.NET Core's own input, select,
// textarea and label tag helpers, so labels come from the localized Display names and [Required] gets the
// unobtrusive client-side checks.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

/// <summary>Names the page model property that holds the select's items.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class SelectItemsAttribute : Attribute
{
    public string ItemsListPropertyName { get; }

    public SelectItemsAttribute(string itemsListPropertyName)
    {
        ItemsListPropertyName = itemsListPropertyName;
    }
}

public enum AbpFormControlSize
{
    Default,
    Small,
    Medium,
    Large
}

[AttributeUsage(AttributeTargets.Property)]
public class FormControlSizeAttribute : Attribute
{
    public AbpFormControlSize Size { get; set; }

    public FormControlSizeAttribute(AbpFormControlSize size)
    {
        Size = size;
    }
}

[AttributeUsage(AttributeTargets.Property)]
public class TextAreaAttribute : Attribute
{
    public int Rows { get; set; }
}

[HtmlTargetElement("abp-dynamic-form", TagStructure = TagStructure.WithoutEndTag)]
public class AbpDynamicFormTagHelper : TagHelper
{
    private readonly IHtmlGenerator _generator;

    [HtmlAttributeName("abp-model")]
    public ModelExpression Model { get; set; }

    [ViewContext, HtmlAttributeNotBound]
    public ViewContext ViewContext { get; set; }

    public AbpDynamicFormTagHelper(IHtmlGenerator generator)
    {
        _generator = generator;
    }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // Dropping the tag name means only the form groups are written, while ABP's
        // abp-dynamic-form renders a form element around its content.
        output.TagName = null;
        var metadata = Model.Metadata;
        var single = !metadata.IsComplexType || metadata.IsEnumerableType;
        // A form for a model that is not there yet (a create modal) shows the defaults of a new one.
        var explorer = single || Model.Model != null ? Model.ModelExplorer : Model.ModelExplorer.GetExplorerForModel(Activator.CreateInstance(metadata.ModelType));
        var properties = single
            ? new[] { (Model.Name, explorer) }
            : explorer.Properties.Select(p => (Model.Name + "." + p.Metadata.PropertyName, p));
        // The tag's own attributes go onto the control of a single property, e.g. accept on a file input.
        var extra = single ? output.Attributes.Select(a => (a.Name, a.Value.ToString())).ToArray() : Array.Empty<(string, string)>();
        output.Attributes.Clear();
        foreach (var (name, property) in properties)
        {
            output.Content.AppendHtml(await RenderGroupAsync(new ModelExpression(name, property), extra));
        }
    }

    private async Task<string> RenderGroupAsync(ModelExpression field, (string, string)[] extra)
    {
        var property = field.Metadata.ContainerType?.GetProperty(field.Metadata.PropertyName ?? "");
        T Attribute<T>() where T : Attribute =>
            property?.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();

        var css = "form-control";
        // Only Small changes the class here; ABP also gives Medium and Large a size class of their
        // own.
        if (Attribute<FormControlSizeAttribute>()?.Size == AbpFormControlSize.Small)
        {
            css += " form-control-sm";
        }
        var selectItems = Attribute<SelectItemsAttribute>();
        var textArea = Attribute<TextAreaAttribute>();
        string control;
        if (Attribute<HiddenInputAttribute>() != null)
        {
            return await RunAsync(new InputTagHelper(_generator) { For = field, ViewContext = ViewContext, InputTypeName = "hidden" }, "input", TagMode.SelfClosing, null, ("type", "hidden"));
        }
        if (selectItems != null)
        {
            var model = ViewContext.ViewData.Model;
            var items = (IEnumerable<SelectListItem>)model.GetType().GetProperty(selectItems.ItemsListPropertyName)?.GetValue(model);
            control = await RunAsync(new SelectTagHelper(_generator) { For = field, ViewContext = ViewContext, Items = items ?? Array.Empty<SelectListItem>() }, "select", TagMode.StartTagAndEndTag, css.Replace("form-control", "form-select"), extra);
        }
        else if (textArea != null)
        {
            control = await RunAsync(new TextAreaTagHelper(_generator) { For = field, ViewContext = ViewContext }, "textarea", TagMode.StartTagAndEndTag, css, ("rows", textArea.Rows.ToString()));
        }
        else if (field.Metadata.DataTypeName == nameof(DataType.Upload) || field.Metadata.ModelType == typeof(IFormFile))
        {
            var multiple = field.Metadata.IsEnumerableType ? new[] { ("type", "file"), ("multiple", "multiple") } : new[] { ("type", "file") };
            control = await RunAsync(new InputTagHelper(_generator) { For = field, ViewContext = ViewContext, InputTypeName = "file" }, "input", TagMode.SelfClosing, css, multiple.Concat(extra).ToArray());
        }
        else
        {
            control = await RunAsync(new InputTagHelper(_generator) { For = field, ViewContext = ViewContext }, "input", TagMode.SelfClosing, css, extra);
        }
        var label = await RunAsync(new LabelTagHelper(_generator) { For = field, ViewContext = ViewContext }, "label", TagMode.StartTagAndEndTag, "form-label");
        var message = await RunAsync(new ValidationMessageTagHelper(_generator) { For = field, ViewContext = ViewContext }, "span", TagMode.StartTagAndEndTag, "text-danger");
        return $"<div class=\"mb-3\">{label}{control}{message}</div>";
    }

    private async Task<string> RunAsync(TagHelper tagHelper, string tagName, TagMode mode, string css = null, params (string Name, string Value)[] attributes)
    {
        var list = new TagHelperAttributeList();
        if (css != null)
        {
            list.Add("class", css);
        }
        foreach (var (name, value) in attributes)
        {
            list.Add(name, value);
        }
        var context = new TagHelperContext(tagName, new TagHelperAttributeList(list), new Dictionary<object, object>(), Guid.NewGuid().ToString("N"));
        var output = new TagHelperOutput(tagName, list, (_, _) => Task.FromResult<TagHelperContent>(new DefaultTagHelperContent())) { TagMode = mode };
        tagHelper.Init(context);
        await tagHelper.ProcessAsync(context, output);
        using var writer = new StringWriter();
        output.WriteTo(writer, HtmlEncoder.Default);
        return writer.ToString();
    }
}
