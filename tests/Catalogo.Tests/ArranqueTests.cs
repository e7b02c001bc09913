/*
 * Starts the app without any catalogue service (its REST URL points at loopback port 9), quits at
 * once and checks that the first screen is the menu with its Consultas and Nosotros lists.
 */
using Xunit;

namespace Catalogo.Tests
{
    public class ArranqueTests
    {
        [Fact]
        public void MainActivityAbreElMenuConSusDosListas()
        {
            string salida = Aplicacion.Ejecuta("http://127.0.0.1:9/api", "quit");

            Assert.StartsWith("== Catálogos ==", salida);
            Assert.Contains("  1 label: Consultas", salida);
            Assert.Contains("  4 row: [search.png] | Búsqueda por Código | [tap.png]", salida);
            Assert.Contains("  5 label: Nosotros", salida);
            Assert.Contains("  7 row: [contacto.png] | Contacto | [tap.png]", salida);
        }
    }
}
