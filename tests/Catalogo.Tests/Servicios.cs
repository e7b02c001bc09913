using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Catalogo.Tests
{
    /// <summary>
    /// The catalogue service stand-in, started as a process on a free loopback port for the tests
    /// that share it.
    /// </summary>
    public sealed class Servicios : IDisposable
    {
        readonly Process _catalogo;

        public Servicios() : this(null)
        {
        }

        /// <summary>With a clave, the service expects that password instead of Constantes'.</summary>
        internal Servicios(string clave)
        {
            int puerto = PuertoLibre();
            RestUrl = $"http://127.0.0.1:{puerto}/api";
            // The same port goes into the service's --urls and into RestUrl, so each app run
            // reaches this process. The --Clave argument is added only when a password is given.
            _catalogo = Inicia("CatalogoServicio.dll", $"--urls http://127.0.0.1:{puerto} --Logging:LogLevel:Default=Warning" + (clave != null ? " --Clave=" + clave : ""));
            EsperaPuerto(puerto);
        }

        public string RestUrl { get; }

        public string Ejecuta(params string[] comandos) => Aplicacion.Ejecuta(RestUrl, comandos);

        internal static Process Inicia(string dll, string argumentos, bool redirige = false) =>
            Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + argumentos)
            {
                UseShellExecute = false,
                RedirectStandardOutput = redirige,
            });

        /// <summary>
        /// Binds a listener to port 0 so the system picks a free port, reads that port and releases
        /// it for the service to take.
        /// </summary>
        static int PuertoLibre()
        {
            var escucha = new TcpListener(IPAddress.Loopback, 0);
            escucha.Start();
            int puerto = ((IPEndPoint)escucha.LocalEndpoint).Port;
            escucha.Stop();
            return puerto;
        }

        /// <summary>
        /// Tries to connect every 100 ms, up to 200 times (about 20 seconds). It returns on the
        /// first connection that succeeds and throws TimeoutException after the last failed try.
        /// </summary>
        internal static void EsperaPuerto(int puerto)
        {
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    using var cliente = new TcpClient("127.0.0.1", puerto);
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("el servicio no abrió el puerto " + puerto);
        }

        public void Dispose()
        {
            _catalogo.Kill();
            _catalogo.WaitForExit();
        }
    }

    [CollectionDefinition("servicios")]
    public class ColeccionServicios : ICollectionFixture<Servicios>
    {
    }
}
