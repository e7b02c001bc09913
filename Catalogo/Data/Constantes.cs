/*
 * Holds the addresses and credentials the data layer uses. All service addresses are built from
 * RestURL when the class is first used, so changing the environment variable after that has no
 * effect. Most services come in a Spanish form and an English form, and the two differ only by an
 * "/en" segment after the base.
 */
using System;

namespace Catalogo.Data
{
    /// <summary>
    /// Addresses and credentials of the catalogue web service. Every address is built from one
    /// base address, read once from the CATALOGO_REST_URL environment variable so that a run can
    /// point the app at another service; the SMTP host and password are read the same way
    /// (CATALOGO_SMTP_HOST, CATALOGO_SMTP_CLAVE).
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Static fields initialise in text order, so this must stay above every field that uses
        /// it. If it were moved below them, they would read null and become bare paths such as
        /// "/configuracion".
        /// </summary>
        public static readonly string RestURL = Environment.GetEnvironmentVariable("CATALOGO_REST_URL") ?? "https://catalogo.servicio.example/api";

        /// <summary>
        /// Unlike the SMTP settings, these are constants compiled into the code that uses them, so
        /// a run cannot change them through the environment.
        /// </summary>
        public const string Username = "catalogo";
        public const string Password = "YOUR_REST_PASSWORD";

        #region Servicios
        public static readonly string RestConfiguracion = RestURL + "/configuracion";
        public static readonly string RestURLUbicaciones = RestURL + "/ubicaciones";
        public static readonly string RestModelo = RestURL + "/modelos";
        public static readonly string RestMarcas = RestURL + "/marcas";
        public static readonly string RestMarcasEn = RestURL + "/en/marcas";
        public static readonly string RestVehiculo = RestURL + "/vehiculos/marca";
        public static readonly string RestVehiculosEn = RestURL + "/en/vehiculos/marca";
        public static readonly string RestVehiculoNombre = RestURL + "/vehiculos/nombre";
        public static readonly string RestVehiculoNombreEn = RestURL + "/en/vehiculos/nombre";
        public static readonly string RestVehiculosTodos = RestURL + "/vehiculos/todos";
        public static readonly string RestVehiculosTodosEn = RestURL + "/en/vehiculos/todos";
        public static readonly string RestGetFamilias = RestURL + "/familias";
        public static readonly string RestGetFamiliasEn = RestURL + "/en/familias";
        public static readonly string RestProductosTodos = RestURL + "/productos/todos";
        public static readonly string RestProductosTodosEn = RestURL + "/en/productos/todos";
        public static readonly string RestGetProductosFam = RestURL + "/productos/familia";
        public static readonly string RestGetProductosFamEn = RestURL + "/en/productos/familia";
        public static readonly string RestProductosCodigo = RestURL + "/productos/codigo";
        /// <summary>
        /// The names do not match the addresses here: RestProductoCodigo and its English form reach
        /// a product's applications, while RestProductosCodigo, which has no English form, reaches
        /// products by code.
        /// </summary>
        public static readonly string RestProductoCodigo = RestURL + "/producto/aplicaciones";
        public static readonly string RestProductoCodigoEn = RestURL + "/en/producto/aplicaciones";
        public static readonly string RestCodigoEquivalencia = RestURL + "/codigos";
        public static readonly string RestCodigoEquivalenciaEn = RestURL + "/en/codigos";
        #endregion

        #region Correo
        public static readonly string SmtpHost = Environment.GetEnvironmentVariable("CATALOGO_SMTP_HOST") ?? "mail.notificaciones.example";
        public static readonly string SmtpClave = Environment.GetEnvironmentVariable("CATALOGO_SMTP_CLAVE") ?? "YOUR_SMTP_PASSWORD";
        #endregion

        #region Fotos
        /// <summary>
        /// Unlike the REST and SMTP settings, the blob endpoint and container are constants and
        /// cannot be overridden from the environment.
        /// </summary>
        public const string BlobEndpoint = "https://catalogo.blob.example";
        public const string BlobContenedor = "fotos";
        #endregion
    }
}
