using Mimic.Abstractions.Models.Dto;

namespace Mimic.Abstractions.IServices
{
    /// <summary>
    /// Échanges entre les backup workers, les écrans et l'API des backups.
    /// </summary>
    public interface IBackupWorkerService
    {
        /// <summary>
        /// Envoie les informations d'un backup worker.
        /// </summary>
        Task UpdateInfoBackupWorker(BackupWorkerInfo infoBackup);

        /// <summary>
        /// Envoie l'état d'exécution d'un backup worker.
        /// </summary>
        Task RunningStatut(RunningStateBackupWorker runningStateBackup);

        /// <summary>
        /// Envoie le résultat d'un backup.
        /// </summary>
        Task SendBackupResult(BackupResult backupWorkerResult);

        /// <summary>
        /// Retourne les informations d'affichage de tous les backup workers.
        /// </summary>
        Task<IEnumerable<BackupWorkerInfo>> GetDisplayInfo();

        /// <summary>
        /// Retourne les informations d'affichage d'un backup worker.
        /// </summary>
        Task<BackupWorkerInfo> GetDisplayInfo(string identifiantBackup);

        /// <summary>
        /// Retourne la dernière exécution de chaque backup.
        /// </summary>
        Task<IEnumerable<BackupInfoMin>> GetLastInfoBackup();

        /// <summary>
        /// Retourne la dernière exécution d'un backup.
        /// </summary>
        Task<BackupInfoMin> GetLastInfoBackup(string identifiantBackup);

        /// <summary>
        /// Retourne le détail de la dernière exécution d'un backup.
        /// </summary>
        Task<BackupInfo> GetDetailLastInfoBackup(string identifiantBackup);

        /// <summary>
        /// Retourne toutes les exécutions d'un backup, de la plus ancienne à la plus récente.
        /// </summary>
        Task<IEnumerable<BackupInfo>> GetHistoriques(string identifiantBackup);
    }
}
