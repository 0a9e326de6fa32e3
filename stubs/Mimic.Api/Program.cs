// Remplaçant de l'API des backups Mimic, qu'on ne peut avoir ici : garde en mémoire ce que les backup workers envoient.
using Mimic.Abstractions.Models.Dto;

var app = WebApplication.CreateBuilder(args).Build();
var workers = new Dictionary<string, BackupWorkerInfo>();
var historiques = new Dictionary<string, List<BackupInfo>>();

app.Use(async (context, next) =>
{
    if (context.Request.Headers["token"] != app.Configuration["Token"])
    {
        context.Response.StatusCode = StatusCodes.Status403Forbidden;
        await context.Response.WriteAsync("Token invalide");
        return;
    }
    await next();
});

var api = app.MapGroup("/api/BackupWorker");
api.MapPatch("UpdateInfoBackupWorker", (BackupWorkerInfo info) => workers[info.IdentifiantBackup] = info);
api.MapPatch("RunningStatut", (RunningStateBackupWorker state) => Find(workers, state.IdentifiantBackup, info => info.IsRunning = state.IsRunning));
api.MapPost("SendBackupResult", (BackupResult result) =>
{
    historiques.TryAdd(result.IdentifiantBackup, new());
    historiques[result.IdentifiantBackup].Add(result);
});
api.MapGet("GetDisplayInfo", () => workers.Values);
api.MapGet("GetDisplayInfo/{id}", (string id) => Find(workers, id, info => info));
api.MapGet("", () => historiques.Values.Select(runs => Min(runs[^1])));
api.MapGet("GetLastInfoBackup/{id}", (string id) => Find(historiques, id, runs => Min(runs[^1])));
api.MapGet("GetDetailLastInfoBackup/{id}", (string id) => Find(historiques, id, runs => runs[^1]));
api.MapGet("GetHistoriques/{id}", (string id) => Find(historiques, id, runs => runs));
app.Run();

static IResult Find<T>(Dictionary<string, T> items, string id, Func<T, object> read)
{
    return items.TryGetValue(id, out var item) ? Results.Ok(read(item)) : Results.NotFound($"Backup inconnu : {id}");
}

static BackupInfoMin Min(BackupInfo run) => new() { IdentifiantBackup = run.IdentifiantBackup, Date = run.Date, Success = run.Success };

public partial class Program { }
