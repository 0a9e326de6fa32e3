using Hydra.Uri.Extents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mimic.Client.Services
{
    /// <summary>
    /// Permet de récupéré l'API key pour envoyé les requêtes à l'API des backups
    /// </summary>
    public class ConfigHttpBackupWorkerService
    {
        private Dictionary<string, string> _apibackupInfos = new();

        /// <summary>
        /// Permet de définir les informtion d'Api des backups.
        /// </summary>
        public void Register(string url, string token)
        {
            // Clear keeps at most one entry, so a second Register replaces the first. The token is
            // the key and the url the value.
            _apibackupInfos.Clear();
            _apibackupInfos.TryAdd(token, url);
        }

        /// <summary>
        /// Retourne l'url d'api et le token api des backups.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public (string url, string token) GetApiInfo()
        {
            try
            {
                // An empty dictionary makes First throw; the bare catch turns that, or any other
                // failure, into NotImplementedException.
                var info = _apibackupInfos.First();
                return (info.Value, info.Key);
            }
            catch
            {
                throw new NotImplementedException("Aucne configuration pour l'api des backups n'a ététconfiguré");
            }
        }
    }
}
