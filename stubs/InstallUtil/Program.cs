/*
 * Stand-in for InstallUtil.exe, the .NET Framework tool that runs the [RunInstaller(true)]
 * installers of an assembly (as a setup's custom actions do) with an InstallContext built from its
 * /name=value options, e.g. /targetdir=<install folder>\ as the setup passes it. Mono's installutil
 * cannot take its place: it rejects every /name=value option and never sets Installer.Context
 * (it stays null in the installers). As Mono's installutil does, it calls the installers' Before/After
 * Install (or Uninstall) hooks itself, since Mono's Installer.Install and Uninstall are empty.
 * An exception from a hook ends the run (no rollback) with a non-zero exit code.
 * Usage: mono InstallUtil.exe [/u] [/name=value ...] assembly
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

namespace InstallUtil
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool uninstall = args.Contains("/u") || args.Contains("/uninstall");
            var context = new InstallContext();
            foreach (string option in args.Where(a => a.StartsWith("/") && a.Contains("=")))
            {
                int equals = option.IndexOf('=');
                context.Parameters[option.Substring(1, equals - 1)] = option.Substring(equals + 1);
            }

            Assembly assembly = Assembly.LoadFrom(args[args.Length - 1]);
            foreach (Type type in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Installer))))
            {
                var runInstaller = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (runInstaller == null || !runInstaller.RunInstaller)
                {
                    continue;
                }

                Console.WriteLine((uninstall ? "Uninstalling " : "Installing ") + type.FullName);
                var installer = (Installer)Activator.CreateInstance(type);
                installer.Context = context;
                IDictionary state = new Hashtable();
                Call(installer, uninstall ? "OnBeforeUninstall" : "OnBeforeInstall", state);
                Call(installer, uninstall ? "OnAfterUninstall" : "OnAfterInstall", state);
            }
            return 0;
        }

        private static void Call(Installer installer, string hook, IDictionary state)
        {
            typeof(Installer).GetMethod(hook, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { state });
        }
    }
}
