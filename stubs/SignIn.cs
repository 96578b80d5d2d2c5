// Stand-in for the sign-in service: HTTP Basic, checked against the Users of appsettings.json.
using System;
using System.Linq;
using System.Security.Claims;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ServiceStack
{
    public static class SignIn
    {
        public static bool Authenticate(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            if (!header.StartsWith("Basic ")) return false;
            string[] credentials;
            try
            {
                credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':', 2);
            }
            catch (FormatException)
            {
                return false;
            }
            var users = context.RequestServices.GetRequiredService<IConfiguration>().GetSection("Users").GetChildren();
            var user = users.FirstOrDefault(u => u["UserName"] == credentials[0] && credentials.Length == 2 && u["Password"] == credentials[1]);
            if (user == null) return false;
            var claims = user.GetSection("Roles").GetChildren().Select(r => new Claim(ClaimTypes.Role, r.Value)).Append(new Claim(ClaimTypes.Name, credentials[0]));
            context.User = new ClaimsPrincipal(new ClaimsIdentity(claims, "Basic"));
            return true;
        }
    }
}
