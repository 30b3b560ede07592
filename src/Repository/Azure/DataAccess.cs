/*
 * Fetches a whole table over REST with a GET to the base address plus "/tables/" and the type's
 * name, so WidgetStoreFeatured reads /tables/WidgetStoreFeatured. The body is then deserialized as
 * a JSON list of T.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace WindowsWidgets.Standard.Repository.Azure
{
    /// <summary>
    /// Reads the rows of the store's table named after T, from the address in WIDGETS_AZURE_URL.
    /// </summary>
    public static class DataAccess<T>
    {
        public static async Task<IEnumerable<T>> GetAll()
        {
            var client = new RestClient((Environment.GetEnvironmentVariable("WIDGETS_AZURE_URL") ?? "https://widgets-store.example") + "/tables/" + typeof(T).Name);
            var response = await client.ExecuteAsync(new RestRequest(Method.GET));

            // Any status other than 200 throws, 404 included, with the client's own error, if any,
            // as the inner exception.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception($"The table {typeof(T).Name} answered {(int)response.StatusCode}.", response.ErrorException);
            }

            return JsonConvert.DeserializeObject<List<T>>(response.Content);
        }
    }
}
