// Stand-in for ABP's auto API controllers: serves an application service as JSON under
// /api/app/{service-name-in-kebab-case}. GetList is GET, Get is GET /{id}, Create is POST, Update is PUT /{id},
// Delete is DELETE /{id}, any other GetX is GET /x; GET and DELETE take their input from the query string,
// POST and PUT from a JSON body.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;

namespace Volo.Abp.Application.Services;

public static class AutoApiEndpointRouteBuilderExtensions
{
    public static IEndpointRouteBuilder MapApplicationService<TService>(this IEndpointRouteBuilder endpoints)
        where TService : IApplicationService
    {
        var serviceName = Kebab(Regex.Replace(typeof(TService).Name, "^I|AppService$", ""));
        var methods = typeof(TService).GetInterfaces().Append(typeof(TService)).SelectMany(i => i.GetMethods());
        foreach (var method in methods)
        {
            var action = Regex.Replace(method.Name, "Async$", "");
            var (verb, path) = action switch
            {
                "GetList" or "Get" => ("GET", ""),
                "Create" => ("POST", ""),
                "Update" => ("PUT", ""),
                "Delete" => ("DELETE", ""),
                _ when action.StartsWith("Get") => ("GET", "/" + Kebab(action[3..])),
                _ => ("POST", "/" + Kebab(action))
            };
            if (method.GetParameters().Any(p => p.Name == "id"))
            {
                path += "/{id}";
            }
            endpoints.MapMethods($"/api/app/{serviceName}{path}", new[] { verb },
                httpContext => InvokeAsync(httpContext, typeof(TService), method, verb));
        }
        return endpoints;
    }

    private static async Task InvokeAsync(HttpContext httpContext, Type serviceType, MethodInfo method, string verb)
    {
        var service = httpContext.RequestServices.GetRequiredService(serviceType);
        var arguments = new object[method.GetParameters().Length];
        foreach (var parameter in method.GetParameters())
        {
            arguments[parameter.Position] = parameter.Name == "id"
                ? Convert((string)httpContext.Request.RouteValues["id"], parameter.ParameterType)
                : verb is "GET" or "DELETE"
                    ? FromQuery(httpContext.Request.Query, parameter)
                    : await JsonSerializer.DeserializeAsync(httpContext.Request.Body, parameter.ParameterType, JsonSerializerOptions.Web);
        }
        var task = (Task)method.Invoke(service, arguments)!;
        // Exceptions other than EntityNotFoundException pass out of the endpoint unhandled in this
        // stub, unlike ABP, which turns them into JSON error responses.
        try
        {
            await task;
        }
        catch (EntityNotFoundException)
        {
            // A missing entity gives a bare 404 with no body in this stub, whereas ABP also writes
            // a JSON error object.
            httpContext.Response.StatusCode = StatusCodes.Status404NotFound;
            return;
        }
        if (method.ReturnType == typeof(Task))
        {
            httpContext.Response.StatusCode = StatusCodes.Status204NoContent;
            return;
        }
        var resultType = method.ReturnType.GetGenericArguments()[0];
        await httpContext.Response.WriteAsJsonAsync(task.GetType().GetProperty("Result")!.GetValue(task), resultType);
    }

    private static object FromQuery(IQueryCollection query, ParameterInfo parameter)
    {
        var type = parameter.ParameterType;
        if (TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string)))
        {
            return Convert(query[parameter.Name!], type);
        }
        var input = Activator.CreateInstance(type);
        foreach (var property in type.GetProperties().Where(p => p.CanWrite && query.ContainsKey(p.Name)))
        {
            property.SetValue(input, Convert(query[property.Name], property.PropertyType));
        }
        return input;
    }

    private static object Convert(string value, Type type) =>
        string.IsNullOrEmpty(value) && (!type.IsValueType || Nullable.GetUnderlyingType(type) != null)
            ? null
            : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value ?? "");

    private static string Kebab(string name) => Regex.Replace(name, "(?<!^)([A-Z])", "-$1").ToLowerInvariant();
}
