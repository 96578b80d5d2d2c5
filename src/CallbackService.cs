/*
 * Keeps callback registrations (name, URL, optional credentials). Notify, registered by the host
 * as a response filter, POSTs the request as JSON to every URL registered under the request type's
 * name. The sends are not awaited, so the response does not wait for them.
 */
using System;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Dapper;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using ServiceStack;

namespace GoToLightAPI
{
    public class CallbackService : Service
    {
        static readonly HttpClient Http = new HttpClient();

        public object Any(RegisterCallback request) => Lookups.Run(() =>
        {
            // Duplicates are not checked; each identical row later gets its own POST.
            Db.Execute("INSERT INTO Callback (CallbackName, URL, Username, Password) VALUES (@Name, @CallbackURL, @CallbackUsername, @CallbackPassword)", request);
        });

        public object Any(UnregisterCallback request) => Lookups.Run(() =>
        {
            // Removes every row with this name and URL; when none match, the result is still "OK".
            Db.Execute("DELETE FROM Callback WHERE CallbackName = @Name AND URL = @CallbackURL", request);
        });

        /// <summary>
        /// Response filter: POSTs a request that succeeded to each URL registered on its name.
        /// </summary>
        public static void Notify(HttpContext context, object request, object response)
        {
            // Only a StandardResponse that carries an Error stops the callbacks; any other
            // response, such as a list from a query, lets them run.
            if ((response as StandardResponse)?.Error != null) return;
            var db = context.RequestServices.GetRequiredService<IDbConnection>();
            foreach (var callback in db.Query<Callback>("SELECT * FROM Callback WHERE CallbackName = @name", new { name = request.GetType().Name }))
            {
                try
                {
                    // The body is the request object, not the response, written with the host's
                    // JSON options.
                    var message = new HttpRequestMessage(HttpMethod.Post, callback.URL) { Content = new StringContent(JsonSerializer.Serialize(request, request.GetType(), AppHost.Json), Encoding.UTF8, "application/json") };
                    // With a null Password the credential text is "user:", because string
                    // concatenation treats null as empty.
                    if (callback.Username != null)
                        message.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(callback.Username + ":" + callback.Password)));
                    // Fire and forget: the continuation reads the task's exception, so a failed
                    // send is dropped without the request waiting on it.
                    Http.SendAsync(message).ContinueWith(t => t.Exception);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
