namespace Mimic.Abstractions.Models.Dto
{
    /// <summary>
    /// Le résultat qu'un backup worker envoie après une exécution.
    /// </summary>
    public class BackupResult : BackupInfo
    {
    }
}
