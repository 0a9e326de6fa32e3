using Microsoft.Extensions.DependencyInjection;
using Mimic.Abstractions.IServices;
using Mimic.Client.Services;

namespace Mimic.Client.Extents
{
    public static class ServiceCollectionExtent
    {
        /// <summary>
        /// Permet d'enregistrer les services du backup worker des backup pour utiliser le client http
        /// </summary>
        public static IServiceCollection RegisterBackupWorkerClient(this IServiceCollection services)
        {
            // Singleton, so the url and token passed to Register are the ones every
            // BackupWorkerClientService call reads.
            return services.AddSingleton<ConfigHttpBackupWorkerService>()
                           .AddSingleton<IBackupWorkerService, BackupWorkerClientService>();
        }
    }
}
