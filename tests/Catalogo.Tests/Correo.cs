using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Catalogo.Tests
{
    /// <summary>
    /// The mail server stand-in on 127.0.0.1:25, whose printed messages the tests read.
    /// </summary>
    public sealed class Correo : IDisposable
    {
        public static readonly string Certificado = Path.Combine(Path.GetTempPath(), "catalogo-correo-pruebas.pem");

        readonly Process _proceso;
        readonly StringBuilder _salida = new StringBuilder();

        public Correo()
        {
            _proceso = Servicios.Inicia("CorreoServidor.dll", "--host localhost --certificado " + Certificado, redirige: true);
            _proceso.OutputDataReceived += (s, e) => { lock (_salida) _salida.AppendLine(e.Data); };
            _proceso.BeginOutputReadLine();
            Servicios.EsperaPuerto(25);
        }

        public int Marca() { lock (_salida) return _salida.Length; }

        /// <summary>What it printed since the mark, once a whole message is in or a few seconds have passed.</summary>
        public string Desde(int marca)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (_salida)
                    if (_salida.ToString(marca, _salida.Length - marca).Contains("correo: fin")) break;
                Thread.Sleep(100);
            }
            lock (_salida) return _salida.ToString(marca, _salida.Length - marca);
        }

        public void Dispose()
        {
            _proceso.Kill();
            _proceso.WaitForExit();
        }
    }
}
