// Stand-in for the ServiceStack framework, which no registry here serves: the attributes the
// request classes use, the Service base and a host that maps each route onto ASP.NET Core routing.
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace ServiceStack
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path) { Path = path; }
        public string Path { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ApiMemberAttribute : Attribute
    {
        public string Description { get; set; }
        public bool IsRequired { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AuthenticateAttribute : Attribute
    {
        public string HtmlRedirect { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequiredRoleAttribute : Attribute
    {
        public RequiredRoleAttribute(params string[] roles) { Roles = roles; }
        public string[] Roles { get; set; }
    }

    public class Service
    {
        public HttpRequest Request { get; set; }
        /// <summary>
        /// Resolved from the request's services and left for Dapper to open, unlike ServiceStack,
        /// whose Db opens a connection from its registered IDbConnectionFactory.
        /// </summary>
        public IDbConnection Db => Resolve<IDbConnection>();
        public T Resolve<T>() => Request.HttpContext.RequestServices.GetRequiredService<T>();
    }

    public static class AppHost
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNamingPolicy = null, PropertyNameCaseInsensitive = true };

        public static void MapServices(this WebApplication app, Assembly assembly, params Action<HttpContext, object, object>[] responseFilters)
        {
            var methods = assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Service)))
                .SelectMany(t => t.GetMethods().Where(m => m.Name == "Any" && m.GetParameters().Length == 1))
                .ToDictionary(m => m.GetParameters()[0].ParameterType.Name);
            foreach (var method in methods.Values)
            {
                foreach (var route in method.GetParameters()[0].ParameterType.GetCustomAttributes<RouteAttribute>())
                    app.Map(route.Path, context => Handle(context, method, responseFilters));
            }
            app.Map("/json/reply/{RequestName}", context =>
            {
                if (methods.TryGetValue((string)context.Request.RouteValues["RequestName"], out var method))
                    return Handle(context, method, responseFilters);
                context.Response.StatusCode = 404;
                return Task.CompletedTask;
            });
        }

        static async Task Handle(HttpContext context, MethodInfo method, Action<HttpContext, object, object>[] responseFilters)
        {
            var type = method.GetParameters()[0].ParameterType;
            var auth = type.GetCustomAttribute<AuthenticateAttribute>();
            var roles = type.GetCustomAttribute<RequiredRoleAttribute>();
            if ((auth != null || roles != null) && !SignIn.Authenticate(context))
            {
                if (auth?.HtmlRedirect != null && context.Request.Headers.Accept.ToString().Contains("text/html"))
                    context.Response.Redirect(auth.HtmlRedirect);
                else
                {
                    context.Response.Headers.WWWAuthenticate = "Basic";
                    context.Response.StatusCode = 401;
                }
                return;
            }
            if (roles != null && !roles.Roles.All(context.User.IsInRole))
            {
                context.Response.StatusCode = 403;
                return;
            }

            object request;
            try
            {
                request = await Bind(context.Request, type);
            }
            catch (Exception e) when (e is JsonException || e is FormatException || e is NotSupportedException || e.InnerException is FormatException)
            {
                context.Response.StatusCode = 400;
                await context.Response.WriteAsync(e.Message);
                return;
            }

            var service = (Service)Activator.CreateInstance(method.DeclaringType);
            service.Request = context.Request;
            // An exception from the service escapes here as a TargetInvocationException with no
            // JSON body, unlike ServiceStack, which answers with an error response carrying a
            // ResponseStatus.
            var response = method.Invoke(service, new[] { request });
            foreach (var filter in responseFilters)
                filter(context, request, response);
            await context.Response.WriteAsJsonAsync(response, response?.GetType() ?? typeof(object), Json);
        }

        static async Task<object> Bind(HttpRequest http, Type type)
        {
            object request = null;
            if (http.HasJsonContentType())
                request = await JsonSerializer.DeserializeAsync(http.Body, type, Json);
            request ??= Activator.CreateInstance(type);

            var values = http.Query.ToDictionary(q => q.Key, q => q.Value.ToString(), StringComparer.OrdinalIgnoreCase);
            foreach (var route in http.RouteValues)
                values[route.Key] = Uri.UnescapeDataString(route.Value.ToString());
            foreach (var property in type.GetProperties())
            {
                if (values.TryGetValue(property.Name, out var value))
                    property.SetValue(request, Convert(value, property.PropertyType));
            }
            return request;
        }

        static object Convert(string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (type == typeof(string[])) return value.Split(',');
            var converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(typeof(string))) return converter.ConvertFromInvariantString(value);
            return JsonSerializer.Deserialize(value, type, Json);
        }
    }
}
