/*
 * Fetches catalog data (locations, brands, vehicles, models, families, products, code equivalences
 * and app configuration) from REST endpoints whose base addresses come from Constantes. Each query
 * method picks a Spanish or English base URL from its lang argument, appends its parameters as
 * slash-separated path segments, sends a GET and deserializes the JSON body into a list of the
 * matching model. Every request goes through one client whose timeout, buffer limit and Basic
 * authorization header are set in the constructor. Any failure, whether a non-success status or a
 * thrown exception, comes back as null rather than an exception, so callers must test for null.
 * Image addresses come from a BlobManager shared by all instances.
 */
using System;
using System.Text;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.Net;
using System.Threading.Tasks;

namespace Catalogo.Data {

	/// <summary>
	/// Each instance owns one HttpClient, so all calls made through the same instance share its
	/// default headers and limits, while separate instances get separate clients.
	/// </summary>
	public class RestAPI {
		public RestAPI()
		{
            // The client is created once here and reused by every query method, so the settings
            // below apply to every later request.
            client = new HttpClient();

            // max response 256K
            client.MaxResponseContentBufferSize = 256000;

            //Set authentication
            var authData = string.Format("{0}:{1}", Constantes.Username, Constantes.Password);
            // Basic authentication sends base64 of "user:password". The UTF-8 bytes of the joined
            // constants are encoded once here and reused for every request.
            var authHeaderValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(authData));
            // A request that runs past 30 seconds is cancelled with an exception, and each query
            // method's catch turns that into null. A response larger than the buffer limit set
            // above also throws inside SendAsync and ends the same way.
            client.Timeout = TimeSpan.FromSeconds(30);
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authHeaderValue);

        }

        //Consulta de Ubicaciones en Web
        public async Task<IEnumerable<Models.Ubicaciones>> GetUbicaciones()
        {
            try
            {

                // The locations URL is used as a format string with its placeholder filled by an
                // empty string, so nothing is appended and no language choice is made.
                var uri = new Uri(string.Format(Constantes.RestURLUbicaciones, string.Empty));

                var request = new HttpRequestMessage();
                request.RequestUri = uri;
                // A new HttpRequestMessage defaults to GET with no body. The client's default
                // Authorization header is added to it when it is sent.
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A JSON body of [] yields an empty list, while a literal null body yields
                    // null, which the caller cannot tell apart from a failure.
                    return JsonConvert.DeserializeObject<List<Models.Ubicaciones>>(content);
                }
                else {
                    // Non-2xx statuses such as 401 or 404 are not distinguished here; all of them
                    // become null.
                    return null;
                }

            }
            catch (Exception e)
            {
                // Network errors, timeouts, oversized responses, invalid URIs and malformed JSON
                // all end here, so the caller gets only null with no reason.
                return null;
            }
        }

        //Consulta de Modelos por Vehiculo en Web
        public async Task<IEnumerable<Models.Modelo>> GetModelos(int idVehiculo)
        {
            try
            {

                var request = new HttpRequestMessage();

                // This endpoint has no language variant. The vehicle id becomes the last path
                // segment, so id 42 gives RestModelo + "/42".
                request.RequestUri = new Uri(Constantes.RestModelo + "/" + idVehiculo.ToString());
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.Modelo>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        //Consulta de Familias en WEb
        public async Task<IEnumerable<Models.Familia>> GetFamilias(int codigo, int modelo, string lang)
        {
            try
            {
                string uriRest = "";

                // Only the exact, case-sensitive value "es" selects the Spanish endpoint. Any
                // other value, including "ES", "en", an empty string or null, falls through to the
                // English one.
                if (lang== "es")
                    uriRest = Constantes.RestGetFamilias;
                else
                    uriRest = Constantes.RestGetFamiliasEn;

                var request = new HttpRequestMessage();
                // Brand code and model are appended in that order, so codigo 3 and modelo 2010
                // give base + "/3/2010". ConsultaFamilias builds the same address and returns a
                // List instead.
                request.RequestUri = new Uri(uriRest + "/" + codigo.ToString() + "/" + modelo.ToString());
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.Familia>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        //Consulta Vehiculos por Similitud de Nombre en Web
        public async Task<IEnumerable<Models.VehiculoMarca>> GetVehiculosNombre(string text, string lang)
        {

            try
            {
                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestVehiculoNombre;
                else
                    uriRest = Constantes.RestVehiculoNombreEn;

                var request = new HttpRequestMessage();
                // Escaping keeps the search text inside one path segment: "ford f/150" becomes
                // "ford%20f%2F150", so a slash cannot add a segment. A null text makes
                // EscapeDataString throw, and the catch turns that into null.
                request.RequestUri = new Uri(uriRest + "/" + Uri.EscapeDataString(text));
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.VehiculoMarca>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        //Consulta Vehiculos por Nombre en Web
        public async Task<IEnumerable<Models.VehiculoMarca>> ConsultaVehiculosNombreTODOS(string lang)
        {

            try
            {
                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestVehiculosTodos;
                else
                    uriRest = Constantes.RestVehiculosTodosEn;


                var request = new HttpRequestMessage();
                // There is no filter, so only a trailing slash is appended and the full vehicle
                // list for the language is requested.
                request.RequestUri = new Uri(uriRest + "/"  );
                var response = await client.SendAsync(request);


                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.VehiculoMarca>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        //Consultar Productos TODOS en WEB
        public async Task<IEnumerable<Models.Producto>> ConsultaProductoTodos(int codigo,int modelo,int idFamilia, string lang)
        {

            // A family id of 0 means no family filter and uses the two-segment all-products
            // endpoint. Any other value, negatives included, selects the family endpoint with the
            // id as a third segment.
            if (idFamilia==0) {
                try
                {
                    string uriRest = "";

                    if (lang == "es")
                        uriRest = Constantes.RestProductosTodos;
                    else
                        uriRest = Constantes.RestProductosTodosEn;

                    var request = new HttpRequestMessage();
                    request.RequestUri = new Uri(uriRest +  "/" + codigo.ToString()+  "/" +  modelo.ToString());
                    var response = await client.SendAsync(request);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        return JsonConvert.DeserializeObject<List<Models.Producto>>(content);
                    }
                    else
                    {
                        return null;
                    }


                  }
                catch (Exception ex)
                {
                    return null;
                }
            }
            else
            { //Familia
                try
                {
                    string uriRest = "";

                    if (lang == "es")
                        uriRest = Constantes.RestGetProductosFam;
                    else
                        uriRest = Constantes.RestGetProductosFamEn;
                    
                    var request = new HttpRequestMessage();

                    // For example, codigo 3, modelo 2010 and idFamilia 7 give base + "/3/2010/7".
                    request.RequestUri = new Uri( uriRest + "/" + codigo.ToString() + "/" + modelo.ToString()  + "/" + idFamilia.ToString() );
                    var response = await client.SendAsync(request);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        return JsonConvert.DeserializeObject<List<Models.Producto>>(content);
                    }
                    else
                    {
                        return null;
                    }

                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        //Consultar Productos por Código en WEB
        public async Task<IEnumerable<Models.Producto>> ConsultaProductosCodigo(string codigo , string lang)
        {

            try
            {
                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestProductosCodigo;
                else
                    uriRest = Constantes.RestProductoCodigoEn;

                var request = new HttpRequestMessage();

                // The code is escaped so that spaces or slashes stay in one segment. The result is
                // still a list even though a single code is sent.
                request.RequestUri = new Uri(uriRest + "/" + Uri.EscapeDataString(codigo));
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                   return JsonConvert.DeserializeObject<List<Models.Producto>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //Consultar Producto por Código en WEB
        public async Task<IEnumerable<Models.Producto>> ConsultaProductoCodigo(string codigo, string lang)
        {

            try
            {
                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestProductoCodigo;
                else
                    uriRest = Constantes.RestProductoCodigoEn;
                

                var request = new HttpRequestMessage();

                // Same request shape as ConsultaProductosCodigo: one escaped code segment, with
                // the Spanish base chosen only for the exact value "es".
                request.RequestUri = new Uri(uriRest + "/" + Uri.EscapeDataString(codigo));
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.Producto>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //Consulta de Similitud en Código en WEB
        public async Task<List<Models.CodigoEquivalencia>> ConsultaCodigoEquivalencia(string text, string lang, bool equivalencia)
        {

            try
            {

                // The flag travels as a numeric path segment, 1 for true and 0 for false. For
                // example, text "AB 12" with equivalencia true gives base + "/AB%2012/1".
                int complete = 0;

                if (equivalencia)
                    complete = 1;

                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestCodigoEquivalencia;
                else
                    uriRest = Constantes.RestCodigoEquivalenciaEn;


                var request = new HttpRequestMessage();
                request.RequestUri = new Uri(uriRest + "/" + Uri.EscapeDataString(text) + "/" + complete.ToString());
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.CodigoEquivalencia>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //Consultar Vehiculo por ID Marca en WEB
        public async Task<List<Models.Vehiculo>> ConsultaVehiculo(int idMarca, string lang)
        {

            try
            {
                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestVehiculo;
                else
                    uriRest = Constantes.RestVehiculosEn;


                var request = new HttpRequestMessage();

                // The brand id is the only segment, so idMarca 5 gives base + "/5".
                request.RequestUri = new Uri(uriRest + "/" + idMarca.ToString());
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.Vehiculo>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //Consultar las Marcas en WEB
        public async Task<List<Models.Marca>> ConsultaMarcas(string lang)
        {

            try
            {
                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestMarcas;
                else
                    uriRest = Constantes.RestMarcasEn;


                var request = new HttpRequestMessage();

                // The base address is used unchanged, with no trailing slash or parameters.
                request.RequestUri = new Uri(uriRest);
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.Marca>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //Consultar las Familias en WEB
        public async Task<List<Models.Familia>> ConsultaFamilias(int codigo, int modelo, string lang)
        {


            try
            {
                string uriRest = "";

                if (lang == "es")
                    uriRest = Constantes.RestGetFamilias;
                else
                    uriRest = Constantes.RestGetFamiliasEn;


                var request = new HttpRequestMessage();

                request.RequestUri = new Uri(uriRest + "/" + codigo.ToString() + "/" + modelo.ToString());
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<List<Models.Familia>>(content);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //Consultar los Datos de Conexión en WEB
        public async Task<List<Models.Configuracion>> ObtieneConfiguracion(int idAplicacion)
        {

            try
            {
                var request = new HttpRequestMessage();

                // Like GetModelos, this endpoint has no English variant, and the application id is
                // its only path segment.
                request.RequestUri = new Uri(Constantes.RestConfiguracion + "/" + idAplicacion.ToString());
                var response = await client.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                   return   JsonConvert.DeserializeObject<List<Models.Configuracion>>(content);
                }
                else {
                    return null;
                }

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Static, so every RestAPI instance shares the single BlobManager.Instance read when the
        /// class is first initialized.
        /// </summary>
        static BlobManager blobManager = BlobManager.Instance;
		/// <summary>
		/// Assigned only in the constructor; readonly keeps every method on the client that carries
		/// the auth header and limits.
		/// </summary>
		readonly HttpClient client;

        public Uri ObtieneImgURI(string codigo)
        {
            // Sends no request through client; the URI comes entirely from the blob manager, keyed
            // by the given code.
            return blobManager.GetBlobUri(codigo);
        }

    }
}
