/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): the in-process host.
 * Initialize reserves the TCP port, reads the manifests, loads the service assemblies of the folders
 * given and creates the services the manifests list; CreateService builds the service whose
 * [Contract] matches, fills its [Partner] fields and calls Start; Shutdown drops the services and
 * frees the port, after which Initialize works again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;

namespace Microsoft.Dss.Hosting
{
    /// <summary>
    /// Starts, runs and stops the DSS runtime of this process.
    /// </summary>
    public static class DssEnvironment
    {
        private const int Stopped = 0;
        private const int Running = 1;
        private const int Stopping = 2;
        private static readonly TimeSpan DropWait = TimeSpan.FromSeconds(1);
        private const string DssAssemblyName = "Microsoft.Dss.Base";

        private static readonly object Sync = new object();
        private static readonly ManualResetEvent ShutdownDone = new ManualResetEvent(true);
        private static readonly List<DsspServiceBase> Services = new List<DsspServiceBase>();
        private static readonly List<string> SearchFolders = new List<string>();
        private static int _state = Stopped;
        private static DssRuntimeConfiguration _configuration;
        private static TcpListener _tcpReservation;
        private static bool _resolverInstalled;

        /// <summary>
        /// Starts the runtime. Each entry is a manifest file, or a folder to search for service
        /// assemblies. Throws InvalidOperationException for a missing file, a bad manifest, a taken
        /// TCP port, or a runtime that is already running.
        /// </summary>
        public static void Initialize(DssRuntimeConfiguration configuration, string[] manifestFiles)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            List<string> contracts = new List<string>();
            List<string> folders = new List<string>();
            foreach (string entry in manifestFiles ?? new string[0])
            {
                if (string.IsNullOrEmpty(entry))
                    continue;
                string path = entry;
                if (Directory.Exists(path))
                {
                    folders.Add(Path.GetFullPath(path));
                    continue;
                }
                if (!File.Exists(path))
                    throw new InvalidOperationException("Manifest file not found: " + entry);
                contracts.AddRange(ManifestReader.Read(path));
                folders.Add(Path.GetDirectoryName(Path.GetFullPath(path)));
            }
            if (!string.IsNullOrEmpty(configuration.HostRootDir))
            {
                string root = configuration.HostRootDir;
                if (Directory.Exists(root))
                    folders.Add(Path.GetFullPath(root));
            }

            lock (Sync)
            {
                if (_state != Stopped)
                    throw new InvalidOperationException("The DSS runtime is already running");
                _tcpReservation = ReserveTcpPort(configuration.PublicTcpPort);
                _configuration = configuration;
                SearchFolders.Clear();
                SearchFolders.AddRange(folders.Distinct(StringComparer.Ordinal));
                Services.Clear();
                ShutdownDone.Reset();
                _state = Running;
            }

            try
            {
                InstallResolver();
                LoadServiceAssemblies();
                RunTransformInitializers();
                foreach (string contract in contracts)
                {
                    if (FindServiceType(contract) == null)
                    {
                        Console.WriteLine("DSS: no loaded assembly holds contract " + contract + "; manifest entry skipped");
                        continue;
                    }
                    Create(contract);
                }
            }
            catch
            {
                Shutdown();
                throw;
            }
            Console.WriteLine("DSS: runtime started (TCP port " + _configuration.PublicTcpPort + ", " + contracts.Count + " manifest service(s))");
        }

        /// <summary>
        /// Creates the service whose [Contract] matches, with its partners, and starts it. Throws
        /// InvalidOperationException for an unknown contract or a runtime that is not running.
        /// </summary>
        public static void CreateService(string contract)
        {
            lock (Sync)
            {
                if (_state != Running)
                    throw new InvalidOperationException("The DSS runtime is not running");
            }
            if (FindServiceType(contract) == null)
                throw new InvalidOperationException("No loaded assembly holds a service with contract " + contract);
            Create(contract);
        }

        /// <summary>
        /// Drops the running services (newest first) and frees the TCP port.
        /// </summary>
        public static void Shutdown()
        {
            List<DsspServiceBase> services;
            TcpListener reservation;
            lock (Sync)
            {
                if (_state != Running)
                    return;
                _state = Stopping;
                services = Enumerable.Reverse(Services).ToList();
                reservation = _tcpReservation;
            }
            foreach (DsspServiceBase service in services)
            {
                try
                {
                    service.Drop(DropWait);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("DSS: drop of " + service.GetType().FullName + " failed: " + ex.Message);
                }
            }
            if (reservation != null)
                reservation.Stop();
            lock (Sync)
            {
                Services.Clear();
                _tcpReservation = null;
                _state = Stopped;
                ShutdownDone.Set();
            }
        }

        /// <summary>
        /// Blocks until Shutdown has finished; returns at once when the runtime is not running.
        /// </summary>
        public static void WaitForShutdown()
        {
            ShutdownDone.WaitOne();
        }

        private static TcpListener ReserveTcpPort(int port)
        {
            if (port <= 0)
                return null;
            // The port is only held open on the loopback address and no connection is ever
            // accepted. The real DSS node serves DSSP requests on its TCP port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                throw new InvalidOperationException(string.Format("TCP port {0} is already in use: {1}", port, ex.Message), ex);
            }
            return listener;
        }

        /// <summary>
        /// Builds, wires and starts one service; null when it cannot be made (logged).
        /// </summary>
        private static DsspServiceBase Create(string contract)
        {
            Type type = FindServiceType(contract);
            if (type == null)
                return null;
            FieldInfo portField = MainPortField(type);
            ServicePortAttribute portAttribute = portField == null ? null
                : (ServicePortAttribute)portField.GetCustomAttributes(typeof(ServicePortAttribute), true)[0];
            if (portAttribute != null && !portAttribute.AllowMultipleInstances)
            {
                DsspServiceBase running = FindRunning(contract);
                if (running != null)
                {
                    Console.WriteLine("DSS: " + contract + " allows one instance; the running one is used");
                    return running;
                }
            }

            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new[] { typeof(DsspServiceCreationPort) }, null);
            if (constructor == null)
            {
                Console.WriteLine("DSS: " + type.FullName + " has no (DsspServiceCreationPort) constructor; not created");
                return null;
            }
            DsspServiceBase service;
            try
            {
                service = (DsspServiceBase)constructor.Invoke(new object[] { new DsspServiceCreationPort() });
            }
            catch (TargetInvocationException ex)
            {
                Console.WriteLine("DSS: constructing " + type.FullName + " failed: " + ex.InnerException);
                return null;
            }
            service.ContractIdentifier = contract;
            service.MainPort = ReadMainPort(service);
            SetPartners(service);

            lock (Sync)
            {
                Services.Add(service);
            }
            try
            {
                service.RunStart();
            }
            catch (Exception ex)
            {
                Console.WriteLine("DSS: Start of " + type.FullName + " failed: " + ex);
                lock (Sync)
                {
                    Services.Remove(service);
                }
                return null;
            }
            Console.WriteLine("DSS: created " + type.FullName + " for " + contract);
            return service;
        }

        /// <summary>
        /// Sets each [Partner] field to the main port of a partner service (reused or created).
        /// </summary>
        private static void SetPartners(DsspServiceBase service)
        {
            foreach (FieldInfo field in InstanceFields(service.GetType()))
            {
                PartnerAttribute partner = (PartnerAttribute)field.GetCustomAttributes(typeof(PartnerAttribute), true).FirstOrDefault();
                if (partner == null)
                    continue;
                string contract = partner.Contract;
                string label = service.GetType().Name + "." + field.Name + " (partner " + partner.Name + ")";
                if (string.IsNullOrEmpty(contract) || FindServiceType(contract) == null)
                {
                    Console.WriteLine("DSS: " + label + ": no loaded assembly holds contract " + contract + "; left as is");
                    continue;
                }

                DsspServiceBase partnerService = null;
                if (partner.CreationPolicy == PartnerCreationPolicy.UseExistingOrCreate)
                    partnerService = FindRunning(contract);
                if (partnerService == null)
                    partnerService = Create(contract);
                object port = partnerService == null ? null : partnerService.MainPort;
                if (port != null && field.FieldType.IsInstanceOfType(port))
                    field.SetValue(service, port);
                else
                    Console.WriteLine("DSS: " + label + ": partner " + contract + " gave no port of type " + field.FieldType.Name + "; left as is");
            }
        }

        private static DsspServiceBase FindRunning(string contract)
        {
            lock (Sync)
            {
                return Services.FirstOrDefault(s => !s.IsDropped
                    && string.Equals(s.ContractIdentifier, contract, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The value of the [ServicePort] field; a null field gets a new port of its type.
        /// </summary>
        private static object ReadMainPort(DsspServiceBase service)
        {
            FieldInfo field = MainPortField(service.GetType());
            if (field == null)
                return null;
            object port = field.GetValue(service);
            if (port == null && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
            {
                port = Activator.CreateInstance(field.FieldType);
                field.SetValue(service, port);
            }
            return port;
        }

        private static FieldInfo MainPortField(Type type)
        {
            return InstanceFields(type).FirstOrDefault(f => f.IsDefined(typeof(ServicePortAttribute), true));
        }

        /// <summary>
        /// Instance fields of the type and its base types, private ones included.
        /// </summary>
        private static IEnumerable<FieldInfo> InstanceFields(Type type)
        {
            for (Type current = type; current != null && current != typeof(DsspServiceBase); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
            }
        }

        /// <summary>
        /// The concrete service class whose [Contract] is the given identifier, or null.
        /// </summary>
        private static Type FindServiceType(string contract)
        {
            if (string.IsNullOrEmpty(contract))
                return null;
            foreach (Assembly assembly in CandidateAssemblies())
            {
                foreach (Type type in TypesOf(assembly))
                {
                    if (!type.IsClass || type.IsAbstract || !typeof(DsspServiceBase).IsAssignableFrom(type))
                        continue;
                    ContractAttribute attribute = (ContractAttribute)type.GetCustomAttributes(typeof(ContractAttribute), false).FirstOrDefault();
                    if (attribute != null && string.Equals(attribute.Identifier, contract, StringComparison.OrdinalIgnoreCase))
                        return type;
                }
            }
            return null;
        }

        /// <summary>
        /// Loaded assemblies that reference this runtime.
        /// </summary>
        private static IEnumerable<Assembly> CandidateAssemblies()
        {
            Assembly self = typeof(DssEnvironment).Assembly;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a != self && !a.IsDynamic
                    && a.GetReferencedAssemblies().Any(r => r.Name == DssAssemblyName));
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// Loads the *.dll of the search folders, skipping non-.NET files and names already loaded;
        /// one that also sits beside the program is loaded from there.
        /// </summary>
        private static void LoadServiceAssemblies()
        {
            HashSet<string> loaded = new HashSet<string>(
                AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name), StringComparer.OrdinalIgnoreCase);
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string folder in FoldersSnapshot())
            {
                foreach (string file in Directory.GetFiles(folder, "*.dll"))
                {
                    AssemblyName name;
                    try
                    {
                        name = AssemblyName.GetAssemblyName(file);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (loaded.Contains(name.Name))
                        continue;
                    try
                    {
                        if (File.Exists(Path.Combine(baseDirectory, Path.GetFileName(file))))
                            Assembly.Load(name.Name);
                        else
                            Assembly.LoadFrom(file);
                        loaded.Add(name.Name);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("DSS: could not load " + file + ": " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the type initializers of the transform classes, which register their transforms.
        /// </summary>
        private static void RunTransformInitializers()
        {
            foreach (Assembly assembly in CandidateAssemblies())
            {
                foreach (Type type in TypesOf(assembly).Where(t => t != typeof(TransformBase) && typeof(TransformBase).IsAssignableFrom(t)))
                {
                    try
                    {
                        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("DSS: transforms of " + type.FullName + " failed to register: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves an assembly reference to a loaded assembly of that name, or a file in the search
        /// folders.
        /// </summary>
        private static void InstallResolver()
        {
            lock (Sync)
            {
                if (_resolverInstalled)
                    return;
                _resolverInstalled = true;
            }
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string name = new AssemblyName(args.Name).Name;
                Assembly loaded = AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(a => string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase));
                if (loaded != null)
                    return loaded;
                foreach (string folder in FoldersSnapshot())
                {
                    string file = Path.Combine(folder, name + ".dll");
                    if (File.Exists(file))
                        return Assembly.LoadFrom(file);
                }
                return null;
            };
        }

        private static List<string> FoldersSnapshot()
        {
            lock (Sync)
            {
                return new List<string>(SearchFolders);
            }
        }
    }
}
