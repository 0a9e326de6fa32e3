/*
 * Runs the real client against the in-memory stub API, configured with the token "secret". The
 * tests check that everything a worker sends can be read back, and that missing configuration and
 * API errors become exceptions. xUnit makes a new instance for each test, so every test gets its
 * own host and starts from empty stub dictionaries.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Mimic.Abstractions.IServices;
using Mimic.Abstractions.Models.Dto;
using Mimic.Client.Extents;
using Mimic.Client.Services;
using Xunit;

namespace Mimic.Client.Tests
{
    public class BackupWorkerClientServiceTests
    {
        /// <summary>
        /// The stub's middleware compares each request's token header with this setting and answers
        /// 403 when they differ.
        /// </summary>
        private readonly WebApplicationFactory<Program> api = new WebApplicationFactory<Program>().WithWebHostBuilder(host => host.UseSetting("Token", "secret"));

        /// <summary>
        /// Le client tel qu'un appelant le joint, configuré avec chaque token tour à tour.
        /// </summary>
        private IBackupWorkerService Client(params string[] tokens)
        {
            var provider = new ServiceCollection().AddSingleton(api.CreateClient())
                                                  .RegisterBackupWorkerClient()
                                                  .BuildServiceProvider();
            // The fourth test registers "faux" after "secret" and expects a rejection, so a later
            // Register is taken to replace the earlier one.
            foreach (var token in tokens)
            {
                provider.GetRequiredService<ConfigHttpBackupWorkerService>().Register("http://localhost", token);
            }
            return provider.GetRequiredService<IBackupWorkerService>();
        }

        [Fact]
        public async Task SansConfigurationLesAppelsEchouent()
        {
            await Assert.ThrowsAsync<NotImplementedException>(() => Client().GetDisplayInfo());
        }

        [Fact]
        public async Task LesInfosEtEtatsDesWorkersSontAffiches()
        {
            var service = Client("secret");
            await service.UpdateInfoBackupWorker(new BackupWorkerInfo { IdentifiantBackup = "a", Name = "A" });
            await service.UpdateInfoBackupWorker(new BackupWorkerInfo { IdentifiantBackup = "b", Name = "B" });
            await service.RunningStatut(new RunningStateBackupWorker { IdentifiantBackup = "b", IsRunning = true });

            var workers = await service.GetDisplayInfo();
            // The order A then B follows the stub dictionary's insertion order, and only b was
            // marked as running.
            Assert.Equal(new[] { "A:False", "B:True" }, workers.Select(w => $"{w.Name}:{w.IsRunning}"));
            Assert.True((await service.GetDisplayInfo("b")).IsRunning);
        }

        [Fact]
        public async Task LesResultatsDUnBackupSontLus()
        {
            var service = Client("secret");
            var date = new DateTime(2026, 12, 1);
            // The second run, the failed one, counts as the latest because the stub appends runs
            // to a list and reads the last item; the dates play no part in that.
            await service.SendBackupResult(new BackupResult { IdentifiantBackup = "a", Date = date, Success = true, Message = "1" });
            await service.SendBackupResult(new BackupResult { IdentifiantBackup = "a", Date = date.AddDays(1), Success = false, Message = "2" });

            Assert.Equal(new[] { "1", "2" }, (await service.GetHistoriques("a")).Select(run => run.Message));
            Assert.Equal("2", (await service.GetDetailLastInfoBackup("a")).Message);
            var last = await service.GetLastInfoBackup("a");
            Assert.Equal((date.AddDays(1), false), (last.Date, last.Success));
            // Only "a" has results in this host, so exactly one latest run comes back.
            Assert.Equal(date.AddDays(1), Assert.Single(await service.GetLastInfoBackup()).Date);
        }

        [Fact]
        public async Task LesErreursDeLApiDeviennentDesExceptions()
        {
            // A wrong token makes the stub answer 403, which is expected as
            // UnauthorizedAccessException. An unknown id makes Find answer 404, which is expected
            // as NotSupportedException.
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => Client("secret", "faux").GetDisplayInfo());
            await Assert.ThrowsAsync<NotSupportedException>(() => Client("secret").GetDetailLastInfoBackup("inconnu"));
        }
    }
}
