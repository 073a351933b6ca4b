// Stand-in for ABP's JSON localization: each resource type reads the texts of one JSON file
// ({"culture": "en", "texts": {...}}); a missing key gives the key itself, as ABP does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Localization;

namespace Volo.Abp.Localization;

public class JsonStringLocalizerFactory : IStringLocalizerFactory
{
    private readonly Dictionary<Type, JsonStringLocalizer> _localizers = new Dictionary<Type, JsonStringLocalizer>();

    public JsonStringLocalizerFactory Add<TResource>(string jsonFilePath)
    {
        _localizers[typeof(TResource)] = new JsonStringLocalizer(jsonFilePath);
        return this;
    }

    public IStringLocalizer Create(Type resourceSource) => _localizers[resourceSource];

    public IStringLocalizer Create(string baseName, string location) => throw new NotSupportedException();
}

public class JsonStringLocalizer : IStringLocalizer
{
    private readonly Dictionary<string, string> _texts;

    public JsonStringLocalizer(string jsonFilePath)
    {
        using var document = JsonDocument.Parse(File.ReadAllText(jsonFilePath));
        _texts = document.RootElement.GetProperty("texts").EnumerateObject()
            .ToDictionary(property => property.Name, property => property.Value.GetString());
    }

    public LocalizedString this[string name] =>
        _texts.TryGetValue(name, out var value) ? new LocalizedString(name, value) : new LocalizedString(name, name, true);

    public LocalizedString this[string name, params object[] arguments] =>
        new LocalizedString(name, string.Format(this[name].Value, arguments), this[name].ResourceNotFound);

    /// <summary>
    /// includeParentCultures is ignored and only this file's texts come back; ABP's localizer also
    /// draws on parent cultures and base resources.
    /// </summary>
    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
        _texts.Select(pair => new LocalizedString(pair.Key, pair.Value));
}
