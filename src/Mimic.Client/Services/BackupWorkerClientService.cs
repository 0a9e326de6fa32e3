/*
 * Implements the backup worker service contract over HTTP. Each public method builds a request
 * against the backup worker API, sends it through the injected HttpClient, and turns a failed
 * status into an exception; read methods then deserialize the JSON body into their return type.
 * Every request starts from GetBaseRequestBuilder, which reads the URL and token from
 * ConfigHttpBackupWorkerService at call time, so Register must have been called on that
 * configuration before any method here runs. GET methods pass the identifier as an extra path
 * segment, while PATCH and POST methods send their argument as a JSON body.
 */
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Hydra.Uri.Extents;
using Mimic.Abstractions.IServices;
using Mimic.Abstractions.Models.Dto;
using System.Net;
using System.Net.Http.Headers;

namespace Mimic.Client.Services
{
    /// <inheritdoc/>
    public class BackupWorkerClientService : IBackupWorkerService
    {
        /// <summary>
        /// Shared configuration source. It is read again on every request, so a later Register call
        /// changes the target and token of all following calls.
        /// </summary>
        private ConfigHttpBackupWorkerService configService;
        private readonly HttpClient httpClient;

        public BackupWorkerClientService(ConfigHttpBackupWorkerService configService, HttpClient httpClient)
        {
            this.configService = configService;
            this.httpClient = httpClient;
        }

        /// <inheritdoc/>
        public async Task<BackupInfo> GetDetailLastInfoBackup(string identifiantBackup)
        {
            // The action name and the identifier become path segments, for example
            // api/BackupWorker/GetDetailLastInfoBackup/{identifier}.
            var request = await GetBaseRequestBuilder("GetDetailLastInfoBackup", identifiantBackup)
                                .SetMethod(HttpMethod.Get)
                                .Build();
            var response = await httpClient.SendAsync(request);

            // This check must run before the body is read, so that a failed status surfaces as an
            // exception instead of an attempt to deserialize an error payload.
            await CheckReponse(response);

            var result = await response.ReadJsonContent<BackupInfo>();
            return result!;
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<BackupWorkerInfo>> GetDisplayInfo()
        {
            // Uses the same action name as the overload below but adds no identifier segment, so
            // this call reads the whole collection.
            var request = await GetBaseRequestBuilder("GetDisplayInfo")
                                .SetMethod(HttpMethod.Get)
                                .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);

            var result = await response.ReadJsonContent<IEnumerable<BackupWorkerInfo>>();
            return result!;
        }

        /// <inheritdoc/>
        public async Task<BackupWorkerInfo> GetDisplayInfo(string identifiantBackup)
        {
            var request = await GetBaseRequestBuilder("GetDisplayInfo", identifiantBackup)
                                .SetMethod(HttpMethod.Get)
                                .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);

            var result = await response.ReadJsonContent<BackupWorkerInfo>();
            return result!;
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<BackupInfo>> GetHistoriques(string identifiantBackup)
        {
            var request = await GetBaseRequestBuilder("GetHistoriques", identifiantBackup)
                                .SetMethod(HttpMethod.Get)
                                .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);

            var result = await response.ReadJsonContent<IEnumerable<BackupInfo>>();
            return result!;
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<BackupInfoMin>> GetLastInfoBackup()
        {
            // With no segments, the request goes to the api/BackupWorker root, and this overload
            // reads the answer as a collection of summaries.
            var request = await GetBaseRequestBuilder()
                                .SetMethod(HttpMethod.Get)
                                .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);

            var result = await response.ReadJsonContent<IEnumerable<BackupInfoMin>>();
            return result!;
        }

        /// <inheritdoc/>
        public async Task<BackupInfoMin> GetLastInfoBackup(string identifiantBackup)
        {
            // Unlike the parameterless overload, this one names the action explicitly before the
            // identifier segment.
            var request = await GetBaseRequestBuilder("GetLastInfoBackup", identifiantBackup)
                                .SetMethod(HttpMethod.Get)
                                .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);

            var result = await response.ReadJsonContent<BackupInfoMin>();
            return result!;
        }

        /// <inheritdoc/>
        public async Task RunningStatut(RunningStateBackupWorker runningStateBackup)
        {
            // The state object is wrapped as a JSON body and sent with PATCH. No response content
            // is read; only the status is checked.
            var body = new JsonBody() { Data = runningStateBackup };
            var request = await GetBaseRequestBuilder("RunningStatut")
                                                      .SetMethod(HttpMethod.Patch)
                                                      .SetBody(body)
                                                      .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);
        }

        /// <inheritdoc/>
        public async Task SendBackupResult(BackupResult backupWorkerResult)
        {
            // The result is sent with POST rather than PATCH. As with the other write calls, only
            // the status is checked.
            var body = new JsonBody() { Data = backupWorkerResult };
            var request = await GetBaseRequestBuilder("SendBackupResult")
                                    .SetMethod(HttpMethod.Post)
                                    .SetBody(body)
                                    .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);
        }

        /// <inheritdoc/>
        public async Task UpdateInfoBackupWorker(BackupWorkerInfo infoBackup)
        {
            var body = new JsonBody() { Data = infoBackup };
            var request = await GetBaseRequestBuilder("UpdateInfoBackupWorker")
                                                      .SetMethod(HttpMethod.Patch)
                                                      .SetBody(body)
                                                      .Build();
            var response = await httpClient.SendAsync(request);

            await CheckReponse(response);
        }

        /// <summary>
        /// Vérifie le résultat du swagger.
        /// </summary>
        private async Task CheckReponse(HttpResponseMessage response)
        {
            // Any success status returns at once without touching the content.
            if (response.IsSuccessStatusCode is false)
            {
                // The error body text becomes the exception message, so the server's explanation
                // reaches the caller.
                string data = await response.ReadContentAsString();
                // A 403 maps to UnauthorizedAccessException; every other failure, such as 404 or
                // 500, becomes NotSupportedException.
                if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    throw new UnauthorizedAccessException(data);
                }
                throw new NotSupportedException(data);
            }
        }

        /// <summary>
        /// Permet d'avoir une request builder pré config avec l'API key
        /// </summary>
        private RequestBuilder GetBaseRequestBuilder(params string[] args)
        {
            (string api, string token) = configService.GetApiInfo();
            // The configured base URL is combined with api/BackupWorker and then with each
            // argument in order. The params array therefore supplies the action and identifier
            // path segments, and an empty array targets the controller root.
            api = new Uri(api).Combine(new string[] { "api", "BackupWorker" }).Combine(args).ToString();

            // The configured token travels in a header named token on every request built here.
            return new RequestBuilder()
                        .SetUrl(api)
                        .SetHeaders(new Dictionary<string, string>() { ["token"] = token });
        }
    }
}
