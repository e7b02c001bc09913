/*
 * Checks the main menu against the catalogue service. With the expected credentials it shows the
 * service's version and opens each entry with no alert printed. Against a service that expects
 * another password it shows the network alert, with no version and no locations page.
 */
using Xunit;

namespace Catalogo.Tests
{
    [Collection("servicios")]
    public class MenuTests
    {
        readonly Servicios _servicios;

        public MenuTests(Servicios servicios) { _servicios = servicios; }

        [Fact]
        public void ConElServicioMuestraLaVersionYAbreCadaEntrada()
        {
            string salida = _servicios.Ejecuta("tap 3", "back", "tap 7");

            Assert.Contains("  8 label: 2.3.1", salida);
            Assert.Contains("== Busqueda por Marca ==\n  1 label: Seleccione la Marca:\n  2 combo: Marca: {HONDA | NISSAN | FORD}", salida);
            Assert.Contains("== Contacto ==", salida);
            Assert.DoesNotContain("**", salida);
        }

        [Fact]
        public void CredencialesRechazadasDanLaAlertaDeRedYNingunaVersion()
        {
            // A separate service with another password, disposed when the test ends, so the shared
            // one still accepts the app's credentials.
            using var otro = new Servicios("otra-clave");

            string salida = otro.Ejecuta("tap 6");

            Assert.Contains("** No se detectó una conexión: No se encuentra en red inalambrica [Tratar de Nuevo]", salida);
            Assert.DoesNotContain("label: 2.3.1", salida);
            Assert.DoesNotContain("== Ubicaciones ==", salida);
        }
    }
}
