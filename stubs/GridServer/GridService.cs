/*
 * Stand-in for the grid web service, the maker's server behind GALVENO.Mesopotamia.WebService.IInbound
 * (with GALVENO.WebService.IInboundLogs), which cannot be had. It keeps in memory what the clients
 * send it and answers from that: the scenarios (read at start from the *.scenario.xml files of a
 * folder; the newest file gives the preferred scenario), the organism lists saved per scenario and
 * user, and user numbers handed out one after another; uploaded logs are written to a folder.
 * One instance serves every call, one call at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using GALVENO.DAL;
using GALVENO.Mesopotamia;
using GALVENO.Mesopotamia.WebService;
using GALVENO.WebService;

namespace GridServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class GridService : IInbound
    {
        private readonly Dictionary<string, Scenario> _scenarios = new Dictionary<string, Scenario>(StringComparer.OrdinalIgnoreCase);
        // scenario name -> user number -> the organisms that user saved last, and when
        private readonly Dictionary<string, Dictionary<int, Tuple<DALList, DateTimeOffset>>> _organisms =
            new Dictionary<string, Dictionary<int, Tuple<DALList, DateTimeOffset>>>(StringComparer.OrdinalIgnoreCase);
        private readonly string _logFolder;
        private string _preferredScenario;
        private int _lastUserId;

        public GridService(string scenarioFolder, string logFolder)
        {
            _logFolder = logFolder;
            Directory.CreateDirectory(logFolder);

            var newest = DateTime.MinValue;
            foreach (var file in Directory.GetFiles(scenarioFolder).Where(f => f.EndsWith(".scenario.xml", StringComparison.OrdinalIgnoreCase)))
            {
                using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    var scenario = (Scenario)new DataContractSerializer(typeof(ScenarioLocalXML)).ReadObject(stream);
                    _scenarios[scenario.ScenarioName] = scenario;
                    if (File.GetLastWriteTime(file) > newest)
                    {
                        newest = File.GetLastWriteTime(file);
                        _preferredScenario = scenario.ScenarioName;
                    }
                }
            }
        }

        public string PreferredScenario
        {
            get { return _preferredScenario; }
        }

        public string GetPreferredScenario(string hostVersion, int userId)
        {
            return _preferredScenario;
        }

        public int GetNewUserId(string machineName, string hostVersion)
        {
            Console.WriteLine("User {0}: {1}, host version {2}", _lastUserId + 1, machineName, hostVersion);
            return ++_lastUserId;
        }

        public string[] GetScenarioList(string hostVersion, int userId)
        {
            return _scenarios.Keys.ToArray();
        }

        public ScenarioOrganismCollection GetScenarioOrganisms(string scenarioName, int startIndex, int endIndex)
        {
            var organisms = new List<ScenarioOrganism>();
            Dictionary<int, Tuple<DALList, DateTimeOffset>> lists;
            if (_organisms.TryGetValue(scenarioName, out lists))
            {
                organisms.AddRange(from saved in lists.Values
                                   from organism in saved.Item1
                                   select new ScenarioOrganism
                                   {
                                       Guid = organism.Guid,
                                       DateTimeStamp = saved.Item2,
                                       Energy = organism.Energy,
                                       Fitness = organism.FitnessValue,
                                       InitCIET = organism.InitCIET,
                                       ChromosomesCount = organism.DNA.Chromosomes.Count,
                                       GenesCount = organism.DNA.Chromosomes.Sum(c => c.Genes.Count)
                                   });
            }
            return new ScenarioOrganismCollection { Organisms = organisms.Skip(startIndex).Take(endIndex - startIndex + 1).ToList() };
        }

        public Scenario LoadScenario(string scenarioName, int userId)
        {
            Scenario scenario;
            Console.WriteLine("User {0} loads scenario {1}", userId, scenarioName);
            return _scenarios.TryGetValue(scenarioName, out scenario) ? scenario : null;
        }

        /// <returns>At most organismCount of the user's organisms of the scenario, or of those asked
        /// for by Guid whoever saved them; an empty list when none are kept</returns>
        public DALList LoadDal(string scenarioName, int userId, int organismCount, Guid[] organismsToLoad)
        {
            var organisms = new DALList();
            Dictionary<int, Tuple<DALList, DateTimeOffset>> lists;
            if (_organisms.TryGetValue(scenarioName, out lists))
            {
                Tuple<DALList, DateTimeOffset> saved;
                if (organismsToLoad != null && organismsToLoad.Length > 0)
                    organisms.AddRange(lists.Values.SelectMany(l => l.Item1).Where(o => organismsToLoad.Contains(o.Guid)));
                else if (lists.TryGetValue(userId, out saved))
                    organisms.AddRange(saved.Item1);
            }
            var loaded = new DALList();
            loaded.AddRange(organisms.Take(organismCount));
            Console.WriteLine("User {0} loads {1} organisms of {2}", userId, loaded.Count, scenarioName);
            return loaded;
        }

        public int SaveDal(string scenarioName, DALList organisms, int userId)
        {
            Dictionary<int, Tuple<DALList, DateTimeOffset>> lists;
            if (!_organisms.TryGetValue(scenarioName, out lists))
                _organisms[scenarioName] = lists = new Dictionary<int, Tuple<DALList, DateTimeOffset>>();
            lists[userId] = Tuple.Create(organisms, DateTimeOffset.Now);
            Console.WriteLine("User {0} saved {1} organisms of {2}", userId, organisms.Count, scenarioName);
            return organisms.Count;
        }

        public int Increment(int number)
        {
            return number + 1;
        }

        public bool DeleteScenario(string scenarioName, int userId)
        {
            return _scenarios.Remove(scenarioName);
        }

        public int SaveScenario(Scenario scenario, int userId)
        {
            _scenarios[scenario.ScenarioName] = scenario;
            return 1;
        }

        public int DiagGetUsersDbCount(int userId)
        {
            return _lastUserId;
        }

        public void UploadLogs(byte[] bytes, string logName)
        {
            UploadLogsForUser(bytes, logName, 0);
        }

        public void UploadLogsForUser(byte[] bytes, string logName, int userId)
        {
            string file = Path.Combine(_logFolder, string.Format("{0}.user{1}.{2:yyyyMMdd-HHmmss-fff}.log", logName, userId, DateTime.Now));
            File.WriteAllBytes(file, bytes);
            Console.WriteLine("Log {0} uploaded: {1} bytes", file, bytes.Length);
        }
    }
}
