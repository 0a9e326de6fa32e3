namespace Mimic.Abstractions.Models.Dto
{
    /// <summary>
    /// Une exécution d'un backup.
    /// </summary>
    public class BackupInfoMin
    {
        /// <summary>
        /// Defaults to empty, never null. It groups runs of one backup.
        /// </summary>
        public string IdentifiantBackup { get; set; } = "";
        public DateTime Date { get; set; }
        public bool Success { get; set; }
    }
}
