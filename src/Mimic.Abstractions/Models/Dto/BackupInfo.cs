namespace Mimic.Abstractions.Models.Dto
{
    /// <summary>
    /// Le détail d'une exécution d'un backup.
    /// </summary>
    public class BackupInfo : BackupInfoMin
    {
        /// <summary>
        /// May be null. The base type carries the id, date and outcome.
        /// </summary>
        public string? Message { get; set; }
    }
}
