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
        public static string Ejecuta(string restUrl, params string[] comandos) => EjecutaConCorreo(restUrl, "localhost", comandos);

        public static string EjecutaConCorreo(string restUrl, string smtpHost, params string[] comandos)
        {
            var inicio = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Dispositivo.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            inicio.Environment["CATALOGO_REST_URL"] = restUrl;
            inicio.Environment["CATALOGO_SMTP_HOST"] = smtpHost;
            inicio.Environment["SSL_CERT_FILE"] = Correo.Certificado;
            using var proceso = Process.Start(inicio);
            foreach (var comando in comandos)
                proceso.StandardInput.WriteLine(comando);
            proceso.StandardInput.Close();
            var salida = proceso.StandardOutput.ReadToEndAsync();
            // A hung app (a deadlocked main thread) fails the test instead of stopping the run.
            if (!proceso.WaitForExit(120_000))
            {
                proceso.Kill(true);
                Assert.Fail("la app no terminó:\n" + salida.Result);
            }
            Assert.Equal(0, proceso.ExitCode);
            return salida.Result;
        }
    }
}
