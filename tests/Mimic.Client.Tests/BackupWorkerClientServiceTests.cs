using Microsoft.Extensions.DependencyInjection;
using Mimic.Abstractions.IServices;
using Mimic.Client.Extents;
using Xunit;

namespace Mimic.Client.Tests
{
    public class BackupWorkerClientServiceTests
    {
        [Fact]
        public async Task SansConfigurationLesAppelsEchouent()
        {
            var service = new ServiceCollection().AddSingleton(new HttpClient())
                                                 .RegisterBackupWorkerClient()
                                                 .BuildServiceProvider()
                                                 .GetRequiredService<IBackupWorkerService>();

            await Assert.ThrowsAsync<NotImplementedException>(() => service.GetDisplayInfo());
        }
    }
}
