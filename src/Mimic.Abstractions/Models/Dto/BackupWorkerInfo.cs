namespace Mimic.Abstractions.Models.Dto
{
    /// <summary>
    /// Les informations d'un backup worker.
    /// </summary>
    public class BackupWorkerInfo
    {
        /// <summary>
        /// Defaults to empty, not null. RunningStatut finds the worker by this.
        /// </summary>
        public string IdentifiantBackup { get; set; } = "";
        public string Name { get; set; } = "";
        public bool IsRunning { get; set; }
    }
}
