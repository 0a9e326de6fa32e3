// Remplaçant de la bibliothèque http Hydra, qu'aucun registre ne sert : seuls les membres
// qu'appelle Mimic.Client, appuyés sur System.Net.Http.Json (JSON aux réglages web d'ASP.NET).
using Hydra.Http.Body;
using System.Net.Http.Json;

namespace Hydra.Http
{
    /// <summary>
    /// Construit une requête http.
    /// </summary>
    public class RequestBuilder
    {
        private readonly HttpRequestMessage request = new();

        public RequestBuilder SetUrl(string url)
        {
            request.RequestUri = new System.Uri(url);
            return this;
        }

        public RequestBuilder SetHeaders(Dictionary<string, string> headers)
        {
            foreach (var header in headers)
            {
                request.Headers.Add(header.Key, header.Value);
            }
            return this;
        }

        public RequestBuilder SetMethod(HttpMethod method)
        {
            request.Method = method;
            return this;
        }

        public RequestBuilder SetBody(JsonBody body)
        {
            request.Content = JsonContent.Create(body.Data);
            return this;
        }

        public Task<HttpRequestMessage> Build() => Task.FromResult(request);
    }
}

namespace Hydra.Http.Body
{
    /// <summary>
    /// Corps de requête envoyé en JSON.
    /// </summary>
    public class JsonBody
    {
        public object? Data { get; set; }
    }
}

namespace Hydra.Http.Extents
{
    public static class HttpResponseMessageExtent
    {
        /// <summary>
        /// Lit le contenu JSON de la réponse.
        /// </summary>
        public static Task<T?> ReadJsonContent<T>(this HttpResponseMessage response) => response.Content.ReadFromJsonAsync<T>();

        /// <summary>
        /// Lit le contenu de la réponse en texte.
        /// </summary>
        public static Task<string> ReadContentAsString(this HttpResponseMessage response) => response.Content.ReadAsStringAsync();
    }
}

namespace Hydra.Uri.Extents
{
    public static class UriExtent
    {
        /// <summary>
        /// Ajoute des segments au chemin de l'uri.
        /// </summary>
        public static System.Uri Combine(this System.Uri uri, string[] segments)
        {
            return new System.Uri(segments.Aggregate(uri.ToString().TrimEnd('/'), (url, segment) => url + "/" + System.Uri.EscapeDataString(segment)));
        }
    }
}
