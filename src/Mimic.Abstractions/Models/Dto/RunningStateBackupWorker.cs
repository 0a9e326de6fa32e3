namespace Mimic.Abstractions.Models.Dto
{
    /// <summary>
    /// L'état d'exécution d'un backup worker.
    /// </summary>
    public class RunningStateBackupWorker
    {
        /// <summary>
        /// Defaults to empty, not null. It names the worker whose flag changes.
        /// </summary>
        public string IdentifiantBackup { get; set; } = "";
        public bool IsRunning { get; set; }
    }
}
