/*
 * Drives each search screen of the app with scripted commands against the shared catalogue service
 * and matches the printed screens. Each screen line is a numbered element, and commands such as
 * tap, type, pick, toggle, pinch and back address elements by that number. Each Ejecuta call
 * starts a new app process, so every test begins at the menu, and the expected codes, vehicles and
 * years come from the service's data.
 */
using Xunit;

namespace Catalogo.Tests
{
    [Collection("servicios")]
    public class BusquedaTests
    {
        readonly Servicios _servicios;

        public BusquedaTests(Servicios servicios) { _servicios = servicios; }

        [Fact]
        public void PorVehiculoLlenaAniosYFamiliasYAbreResultados()
        {
            // In the vehicle search, typing "ci" lists CIVIC, and tapping that row (element 2)
            // fills the year combo. Picking a year fills the family combo, whose first choice is
            // Todas. Picking a family then opens the results for that vehicle and year, grouped
            // under the family.
            string salida = _servicios.Ejecuta("tap 2", "type 1 ci", "tap 2", "pick 4 2003", "pick 6 BALATAS");

            Assert.Contains("  1 search: Busqueda por Vehiculo = \"ci\"\n  2 row: CIVIC | HONDA\n", salida);
            Assert.Contains("  4 combo: Vehiculo: {2001 | 2003 | 2004 | 2006}", salida);
            Assert.Contains("  6 combo: Familia: {Todas | AMORTIGUADORES | BALATAS | BOMBAS DE AGUA}", salida);
            Assert.Contains("== Resultado de Busqueda ==\n  1 header: HONDA / CIVIC / 2003\n  2 group: BALATAS\n", salida);
        }

        [Fact]
        public void PorVehiculoEscribirOtraVezLimpiaLosCombos()
        {
            // Typing again after a vehicle and year were chosen empties both combos, so the screen
            // ends with the new match and no choices below it.
            string salida = _servicios.Ejecuta("tap 2", "type 1 ci", "tap 2", "pick 4 2003", "type 1 ac");

            Assert.EndsWith("  2 row: ACCORD | HONDA\n  3 label: Seleccione el Vehiculo:\n  4 combo: Vehiculo: {}\n"
                + "  5 label: Seleccione la Familia:\n  6 combo: Familia: {}\n", salida);
        }

        [Fact]
        public void PorVehiculoElMismoVehiculoSeEligeOtraVezTrasEscribir()
        {
            // Re-typing a longer text that still matches the same vehicle and tapping it again
            // refills the years, while the family combo stays empty until a year is picked.
            string salida = _servicios.Ejecuta("tap 2", "type 1 ci", "tap 2", "type 1 civ", "tap 2");

            Assert.EndsWith("= \"civ\"\n  2 row: CIVIC | HONDA\n  3 label: Seleccione el Vehiculo:\n  4 combo: Vehiculo: {2001 | 2003 | 2004 | 2006}\n"
                + "  5 label: Seleccione la Familia:\n  6 combo: Familia: {}\n", salida);
        }

        [Fact]
        public void PorMarcaRellenaLosAniosYLimpiaLoDeAbajo()
        {
            // The brand search is a chain of four combos: brand, vehicle, model year and family.
            // Going back from the results and picking another brand lists that brand's vehicles
            // and empties the year and family combos below.
            string salida = _servicios.Ejecuta("tap 3", "pick 2 HONDA", "pick 4 CIVIC", "pick 6 2005", "pick 8 Todas", "back", "pick 2 FORD");

            Assert.Contains("  4 combo: Vehiculo: {CIVIC | ACCORD | CR-V}", salida);
            Assert.Contains("  6 combo: Modelo: {2001 | 2002 | 2003 | 2004 | 2005 | 2006}", salida);
            Assert.Contains("  8 combo: Familia: {Todas | AMORTIGUADORES | BALATAS}", salida);
            Assert.Contains("  1 header: HONDA / CIVIC / 2005", salida);
            Assert.EndsWith("  4 combo: Vehiculo: {FIESTA | FOCUS | RANGER}\n  5 label: Seleccione el Modelo:\n  6 combo: Modelo: {}\n"
                + "  7 label: Seleccione la Familia:\n  8 combo: Familia: {}\n", salida);
        }

        [Fact]
        public void PorMarcaVehiculoSinAniosDejaElModeloVacio()
        {
            // A picked combo prints its value in place of its label, as MARCH does here. This
            // vehicle has no years, so the model and family combos stay empty.
            string salida = _servicios.Ejecuta("tap 3", "pick 2 NISSAN", "pick 4 MARCH");

            Assert.EndsWith("  4 combo: MARCH {TSURU | SENTRA | TIIDA | MARCH}\n  5 label: Seleccione el Modelo:\n  6 combo: Modelo: {}\n"
                + "  7 label: Seleccione la Familia:\n  8 combo: Familia: {}\n", salida);
        }

        [Fact]
        public void ResultadosAgrupanPorFamiliaConDisponibilidadYTotal()
        {
            // Todas gives every family: five codes in three groups (three, one and one), which the
            // footer totals as 5. Each row carries an availability icon and text, and tapping
            // element 5, the AM-2040 row, opens its zoom page.
            string salida = _servicios.Ejecuta("tap 2", "type 1 ci", "tap 2", "pick 4 2003", "pick 6 Todas", "tap 5");

            Assert.Contains("  1 header: HONDA / CIVIC / 2003\n"
                + "  2 group: AMORTIGUADORES\n"
                + "  3 row: AM-1020 | [disponible.png] | Disponible | DELANTERA | 2001-2004 | [tap.png] | GAS\n"
                + "  4 row: AM-1021 | [disponible.png] | Disponible | TRASERA | 2003-2006 | [tap.png] | GAS | [star.png] | Nuevo\n"
                + "  5 row: AM-2040 | [consulta.png] | Consulta de: | DELANTERA | 2003-2006 | [tap.png] | HIDRAULICO\n"
                + "  6 group: BALATAS\n"
                + "  7 row: BA-3310 | [disponible.png] | Disponible | DELANTERA | 2001-2006 | [tap.png] | SEMIMETALICA\n"
                + "  8 group: BOMBAS DE AGUA\n"
                + "  9 row: BW-0510 | [prox2.png] | Proximamente | 2001-2003 | [tap.png] | ALUMINIO\n"
                + " 10 footer: Total: 5 Códigos\n", salida);
            Assert.Contains("> tap 5\n== Zoom : AM-2040 ==", salida);
        }

        [Fact]
        public void PorCodigoListaCodigosYConEquivalenciasIncluyeLasQueCoinciden()
        {
            // In the code search, "ba" matches three BALATAS codes. "bx" with equivalences
            // switched on (toggle 4) lists BA-3310, BA-3315 and FA-7700. Clearing the text keeps
            // the switch on and shows no rows. Tapping the FA-7700 row then opens its result page
            // with its photo.
            string salida = _servicios.Ejecuta("tap 4", "type 1 ba", "tap 2", "type 1 bx", "toggle 4", "tap 2", "type 1 ", "type 1 fa-7700", "tap 2", "tap 5");

            Assert.Contains("  5 row: BA-3310 | BALATAS\n  6 row: BA-3315 | BALATAS\n  7 row: BA-4400 | BALATAS\n", salida);
            Assert.Contains("  4 switch: sí\n  5 row: BA-3310 | BALATAS\n  6 row: BA-3315 | BALATAS\n  7 row: FA-7700 | FILTROS\n", salida);
            Assert.Contains("> type 1\n== Busqueda por Código ==\n  1 search: Busqueda por Codigo = \"\"\n  2 button: [Buscar]\n"
                + "  3 label: Procesar Equivalencias\n  4 switch: sí\n> ", salida);
            Assert.Contains("> tap 5\n== Resultado de Busqueda ==\n  1 image: https://catalogo.blob.example/fotos/FA-7700.jpg\n  2 header: FA-7700\n", salida);
        }

        [Fact]
        public void ResultadosPorCodigoMuestranFotoAplicacionesYTotal()
        {
            // A code's result page shows its photo, a header with the code and details in
            // parentheses, and one row for each vehicle it fits, under its family. Tapping the
            // photo (element 1) opens the zoom.
            string salida = _servicios.Ejecuta("tap 4", "type 1 ba-3315", "tap 2", "tap 5", "tap 1");

            Assert.Contains("== Resultado de Busqueda ==\n"
                + "  1 image: https://catalogo.blob.example/fotos/BA-3315.jpg\n"
                + "  2 header: BA-3315 (TRASERA - ORGANICA)\n"
                + "  3 group: BALATAS\n"
                + "  4 row: HONDA CIVIC | 2004-2006\n"
                + "  5 row: NISSAN TIIDA | 2011-2013\n"
                + "  6 footer: Total: 2 Aplicaciones\n", salida);
            Assert.Contains("> tap 1\n== Zoom : BA-3315 ==", salida);
        }

        [Fact]
        public void ResultadosPorCodigoSinAplicacionesMuestranSoloElCodigo()
        {
            // With no applications the page has no group or rows, only the photo, the code and a
            // total of 0.
            string salida = _servicios.Ejecuta("tap 4", "type 1 fa-7710", "tap 2", "tap 5");

            Assert.EndsWith("> tap 5\n== Resultado de Busqueda ==\n  1 image: https://catalogo.blob.example/fotos/FA-7710.jpg\n"
                + "  2 header: FA-7710\n  3 footer: Total: 0 Aplicaciones\n", salida);
        }

        [Fact]
        public void ZoomMuestraLaFotoYElPellizcoLaEscalaHastaSuLimite()
        {
            // Each pinch sets the shown scale, and the expected output keeps it between 1, printed
            // with no suffix, and 4: 2.5 shows x2.5, 0.1 shows none and 10 shows x4.
            string salida = _servicios.Ejecuta("tap 4", "type 1 ba-3315", "tap 2", "tap 5", "tap 1", "pinch 1 2.5", "pinch 1 0.1", "pinch 1 10");

            Assert.Contains("> pinch 1 2.5\n== Zoom : BA-3315 ==\n  1 image: https://catalogo.blob.example/fotos/BA-3315.jpg (x2.5)\n", salida);
            Assert.Contains("> pinch 1 0.1\n== Zoom : BA-3315 ==\n  1 image: https://catalogo.blob.example/fotos/BA-3315.jpg\n", salida);
            Assert.Contains("> pinch 1 10\n== Zoom : BA-3315 ==\n  1 image: https://catalogo.blob.example/fotos/BA-3315.jpg (x4)\n", salida);
        }

        [Fact]
        public void UnaSolaLetraNoBusca()
        {
            // A single letter starts no search. The vehicle screen has a label, not a result row,
            // right after the search box, and the code search after tapping Buscar ends at the
            // switch with no rows.
            string vehiculo = _servicios.Ejecuta("tap 2", "type 1 c");
            string codigo = _servicios.Ejecuta("tap 4", "type 1 b", "tap 2");

            Assert.Contains("> type 1 c\n== Busqueda por Vehiculo ==\n  1 search: Busqueda por Vehiculo = \"c\"\n  2 label:", vehiculo);
            Assert.EndsWith("  4 switch: no\n", codigo);
        }

        [Fact]
        public void SinCoincidenciasMuestraSinInformacionQueNoAbreNada()
        {
            // No match gives a single Sin información row. In the code search, tapping that row
            // (element 5) keeps the same screen instead of opening results.
            string vehiculo = _servicios.Ejecuta("tap 2", "type 1 zz", "tap 2");
            string codigo = _servicios.Ejecuta("tap 4", "type 1 zz", "tap 2", "tap 5");

            Assert.Contains("  2 row: Sin información\n  3 label: Seleccione el Vehiculo:\n  4 combo: Vehiculo: {}\n", vehiculo);
            Assert.EndsWith("> tap 5\n== Busqueda por Código ==\n  1 search: Busqueda por Codigo = \"zz\"\n  2 button: [Buscar]\n"
                + "  3 label: Procesar Equivalencias\n  4 switch: no\n  5 row: Sin información\n", codigo);
        }
    }
}
