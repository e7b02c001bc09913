using Xunit;

namespace Catalogo.Tests
{
    [Collection("servicios")]
    public class UbicacionesContactoTests : IClassFixture<Correo>
    {
        readonly Servicios _servicios;
        readonly Correo _correo;

        public UbicacionesContactoTests(Servicios servicios, Correo correo)
        {
            _servicios = servicios;
            _correo = correo;
        }

        [Fact]
        public void UbicacionesAgrupadasEnOrdenAbrenSuDireccion()
        {
            // Opens the locations list, then in turn the Apodaca, Matriz and Saltillo rows, going
            // back to the list between them. Each address page is titled with a heading and the
            // location's name, and for the first two groups that heading differs from the group
            // label.
            string salida = _servicios.Ejecuta("tap 6", "tap 6", "back", "tap 2", "back", "tap 9");

            Assert.Contains("== Ubicaciones ==\n"
                + "  1 group: ÁREA METROPOLITANA MONTERREY\n  2 row: Matriz | [tap.png]\n  3 row: San Nicolás | [tap.png]\n  4 row: Guadalupe | [tap.png]\n"
                + "  5 group: CENTROS DE DISTRIBUCIÓN\n  6 row: Apodaca | [tap.png]\n  7 row: Guadalajara | [tap.png]\n"
                + "  8 group: SUCURSALES FORÁNEAS\n  9 row: Saltillo | [tap.png]\n", salida);
            Assert.Contains("== CEDIS / Apodaca ==\n  1 web: Carretera Miguel Alemán km 21, Apodaca, N.L.\n", salida);
            Assert.Contains("== MONTERREY / Matriz ==\n  1 web: Av. Constitución 455 Pte., Centro, Monterrey, N.L.\n", salida);
            Assert.Contains("== SUCURSALES FORÁNEAS / Saltillo ==\n", salida);
        }

        [Fact]
        public void ContactoEnviaElCorreoAlDestinoElegidoYLimpiaElFormulario()
        {
            int marca = _correo.Marca();

            // Form fields sit at elements 2, 4, 6, 8 and 10, and element 11 sends. The mail goes
            // to the address for the chosen destination and lists every field. After the success
            // alert, the form is printed again with Nombre emptied.
            string salida = _servicios.Ejecuta("tap 7", "pick 2 Calidad y Desarrollos", "type 4 Juan Pérez", "type 6 Monterrey",
                "type 8 juan@correo.example", "type 10 Busco balatas", "tap 11");

            Assert.Contains("correo: de avisos@notificaciones.example para calidad@catalogo.example\n"
                + "correo: asunto Contacto [Catálogo Android]\n"
                + "Destino: Calidad y Desarrollos\n\nNombre: Juan Pérez\n\nCiudad: Monterrey\n\n"
                + "Correo: juan@correo.example\n\nComentarios: Busco balatas\n", _correo.Desde(marca).Replace("\r", ""));
            Assert.Contains("> tap 11\n** Contacto: Correo enviado revise su correo electronico [Ok]\n== Contacto ==\n"
                + "  1 label: Destino\n  2 picker: Destino: {Ventas | Catálogos | Calidad y Desarrollos}\n  3 label: Nombre\n  4 entry: Nombre: = \"\"\n", salida);
        }

        [Fact]
        public void CorreoQueNoSaleDaSusAlertasSinDetenerLaApp()
        {
            // Nada escucha SMTP en 127.0.0.2, así que el envío falla.
            string salida = Aplicacion.EjecutaConCorreo(_servicios.RestUrl, "127.0.0.2", "tap 7", "pick 2 Ventas", "type 4 Juan",
                "type 6 Monterrey", "type 8 juan@correo.example", "type 10 hola", "tap 11");

            // Two alerts are expected, first the failure's own message and then the app's, and
            // EjecutaConCorreo still asserts exit code 0.
            Assert.Contains("> tap 11\n** Failed: Failure sending mail. [OK]\n"
                + "** Contacto: Hubo una falla al enviar el mensaje intente nuevamente. [Ok]\n", salida);
        }

        [Fact]
        public void CampoFaltanteDaSuAlertaYNoEnvia()
        {
            int marca = _correo.Marca();

            // The checks go in order. With nothing filled, the error is Destino. After destination
            // and name, it is Ciudad. After city and mail, it is Comentarios. The 43-character
            // city is cut to its first 30 characters, "San Pedro Garza García Nuevo L", and Nombre
            // keeps "Juan" because a failed send doesn't clear the form.
            string salida = _servicios.Ejecuta("tap 7", "tap 11", "pick 2 Ventas", "type 4 Juan", "tap 11",
                "type 6 San Pedro Garza García Nuevo León MX", "type 8 juan@correo.example", "tap 11");

            Assert.Contains("> tap 11\n** Contacto: Destino incorrecto [Ok]\n", salida);
            Assert.Contains("> tap 11\n** Contacto: Ciudad incorrecta [Ok]\n", salida);
            Assert.Contains("  6 entry: Ciudad: = \"San Pedro Garza García Nuevo L\"", salida);
            Assert.Contains("> tap 11\n** Contacto: Comentarios requeridos [Ok]\n", salida);
            Assert.Contains("  4 entry: Nombre: = \"Juan\"", salida);
            Assert.DoesNotContain("correo: de", _correo.Desde(marca));
        }

        [Fact]
        public void CorreoMalFormadoDaSuAlertaYNoEnvia()
        {
            int marca = _correo.Marca();

            // An address with no dot after the @ gives the invalid-mail alert, and no message
            // reaches the server.
            string salida = _servicios.Ejecuta("tap 7", "pick 2 Ventas", "type 4 Juan", "type 6 Monterrey",
                "type 8 juan@correo", "type 10 hola", "tap 11");

            Assert.Contains("> tap 11\n** Contacto: Correo Inválido [Ok]\n", salida);
            Assert.DoesNotContain("correo: de", _correo.Desde(marca));
        }
    }
}
