// Stand-in for HBServiceEngine.dll, which loads and launches the services of the home base. It
// keeps each service it loaded by id and counts its launches.
using System.Collections.Generic;

namespace HBServiceEngine
{
    public class QBServiceManager
    {
        public static readonly QBServiceManager Instance = new QBServiceManager();

        public readonly Dictionary<string, LoadedService> Services = new Dictionary<string, LoadedService>();

        public void LoadServiceAndLaunch(string serviceName, string serviceId, string serviceSubtypeId)
        {
            LoadedService service;
            if (!Services.TryGetValue(serviceId, out service))
            {
                Services.Add(serviceId, service = new LoadedService { Name = serviceName, Id = serviceId, SubtypeId = serviceSubtypeId });
            }
            service.LaunchCount++;
        }

        public void UnloadServices()
        {
            Services.Clear();
        }
    }

    public class LoadedService
    {
        public string Name { get; set; }

        public string Id { get; set; }

        public string SubtypeId { get; set; }

        public int LaunchCount { get; set; }
    }
}
