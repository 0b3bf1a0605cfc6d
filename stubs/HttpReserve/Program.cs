/*
 * Stand-in for HttpReserve.exe, the Microsoft Robotics Dev Studio tool in its bin folder that
 * reserves an HTTP port for a user (an HTTP.SYS URL reservation) so DSS nodes can listen on it
 * without administrator rights. Linux has no URL reservations: any user may listen on a port
 * above 1024, so this stand-in only reports the reservation it was asked for and succeeds.
 * Usage as the installer calls it: HttpReserve.exe /port:50000 /user:everyone /force
 */
using System;

namespace HttpReserve
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("HttpReserve (stand-in): nothing to reserve on this host: " + string.Join(" ", args));
            return 0;
        }
    }
}
