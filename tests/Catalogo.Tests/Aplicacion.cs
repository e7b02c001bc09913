using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Catalogo.Tests
{
    /// <summary>
    /// Starts the app the way the README does: the device stand-in launches MainActivity, reads
    /// the commands and prints each screen.
    /// </summary>
    static class Aplicacion
    {
        public static string Ejecuta(string restUrl, params string[] comandos)
        {
            var inicio = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Dispositivo.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            inicio.Environment["CATALOGO_REST_URL"] = restUrl;
            inicio.Environment["CATALOGO_SMTP_HOST"] = "localhost";
            inicio.Environment["SSL_CERT_FILE"] = Correo.Certificado;
            using var proceso = Process.Start(inicio);
            foreach (var comando in comandos)
                proceso.StandardInput.WriteLine(comando);
            proceso.StandardInput.Close();
            string salida = proceso.StandardOutput.ReadToEnd();
            proceso.WaitForExit();
            Assert.Equal(0, proceso.ExitCode);
            return salida;
        }
    }
}
