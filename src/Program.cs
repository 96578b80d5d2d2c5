/*
 * Builds the web host: each request scope gets its own SQLite connection, a single LedControllers
 * instance is shared, schema.sql runs at startup, and every service is mapped with
 * CallbackService.Notify as its response filter.
 */
using System;
using System.Data;
using System.IO;
using Core.LightControllers;
using Dapper;
using Microsoft.AspNetCore.Builder;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ServiceStack;

namespace GoToLightAPI
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddScoped<IDbConnection>(sp => new SqliteConnection(sp.GetRequiredService<IConfiguration>().GetConnectionString("GoToLight")));
            builder.Services.AddSingleton(sp => new LedControllers(sp.GetRequiredService<IConfiguration>().GetSection("Controllers").Get<string[]>()));
            var app = builder.Build();
            // Runs on every start before the host serves requests, so the script must succeed
            // against an existing database.
            using (var db = new SqliteConnection(app.Configuration.GetConnectionString("GoToLight")))
                db.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            app.MapServices(typeof(Program).Assembly, CallbackService.Notify);
            app.Run();
        }
    }
}
