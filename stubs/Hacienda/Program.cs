// Starts the Hacienda and SAT stand-in: dotnet run --project stubs/Hacienda -- <port> <user> <password> [<certificate.p12> <pin>]
// With a certificate path and PIN it first issues the taxpayer's signing certificate there.
using Microsoft.Extensions.Hosting;
using System;

namespace Hacienda
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length >= 5)
                HaciendaStandIn.EmitirCertificado(args[3], args[4]);
            HaciendaStandIn standIn = new HaciendaStandIn(int.Parse(args[0]), args[1], args[2]);
            Console.WriteLine("Hacienda stand-in listening on " + standIn.Url);
            standIn.App.WaitForShutdown();
        }
    }
}
