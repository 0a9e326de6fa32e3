/*
 * Wires the backup worker client into a service container with one shared HttpClient. It
 * configures the client from the first two arguments, the URL and the token, then acts as the
 * worker named by the third argument. It sends that worker's info, its running state and one
 * successful result, then prints each query's answer as JSON.
 */
using Microsoft.Extensions.DependencyInjection;
using Mimic.Abstractions.IServices;
using Mimic.Abstractions.Models.Dto;
using Mimic.Client.Extents;
using Mimic.Client.Services;
using System.Text.Json;

var provider = new ServiceCollection().AddSingleton(new HttpClient())
                                      .RegisterBackupWorkerClient()
                                      .BuildServiceProvider();
// Register must run before the service is used, because the tests expect an unconfigured client to
// throw NotImplementedException.
provider.GetRequiredService<ConfigHttpBackupWorkerService>().Register(args[0], args[1]);
var service = provider.GetRequiredService<IBackupWorkerService>();
string id = args[2];

// The writes come before the per-id reads; otherwise the API has nothing stored for this id.
await service.UpdateInfoBackupWorker(new BackupWorkerInfo { IdentifiantBackup = id, Name = "Exemple" });
await service.RunningStatut(new RunningStateBackupWorker { IdentifiantBackup = id, IsRunning = true });
await service.SendBackupResult(new BackupResult { IdentifiantBackup = id, Date = DateTime.Now, Success = true, Message = "Backup OK" });

Print("GetDisplayInfo()", await service.GetDisplayInfo());
Print("GetDisplayInfo(id)", await service.GetDisplayInfo(id));
Print("GetLastInfoBackup()", await service.GetLastInfoBackup());
Print("GetLastInfoBackup(id)", await service.GetLastInfoBackup(id));
Print("GetDetailLastInfoBackup(id)", await service.GetDetailLastInfoBackup(id));
Print("GetHistoriques(id)", await service.GetHistoriques(id));

static void Print(string call, object result) => Console.WriteLine($"{call}: {JsonSerializer.Serialize(result)}");
