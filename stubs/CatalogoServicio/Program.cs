// Stand-in for the catalogue web service that RestAPI reads (HTTP, Basic auth, JSON): answers
// the addresses of Constantes that the pages reach, Spanish ("/api/...") and English
// ("/api/en/...") alike, computing each answer from the path's values over catalogo.json. Credentials come from the
// settings Usuario and Clave (by default the same as Constantes'); any other gets 401.
using System.Text;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
string usuario = app.Configuration["Usuario"] ?? "catalogo";
string clave = app.Configuration["Clave"] ?? "YOUR_REST_PASSWORD";
string credencial = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(usuario + ":" + clave));
var datos = JsonSerializer.Deserialize<Catalogo>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalogo.json")));
var json = new JsonSerializerOptions { PropertyNamingPolicy = null };

app.Use(async (contexto, siguiente) =>
{
    // The header must match exactly, so a request whose scheme is written "basic" is refused,
    // although HTTP treats auth scheme names case-insensitively. The 401 also carries no
    // WWW-Authenticate header, which the HTTP standard requires on that status.
    if (contexto.Request.Headers.Authorization != credencial)
    {
        contexto.Response.StatusCode = 401;
        return;
    }
    await siguiente(contexto);
});

foreach (var raiz in new[] { "/api", "/api/en" })
{
    var api = app.MapGroup(raiz);
    api.MapGet("/configuracion/{idAplicacion:int}", (int idAplicacion) =>
        Results.Json(datos.Configuracion.Where(c => c.IdAplicacion == idAplicacion), json));
    api.MapGet("/ubicaciones", () => Results.Json(datos.Ubicaciones, json));
    api.MapGet("/marcas", () => Results.Json(datos.Marcas, json));
    api.MapGet("/vehiculos/marca/{idMarca:int}", (int idMarca) =>
        Results.Json(datos.Vehiculos.Where(v => v.IdMarca == idMarca).Select(v => new { v.IdVehiculo, v.Descripcion }), json));
    api.MapGet("/vehiculos/todos", () => Results.Json(datos.Vehiculos.Select(v =>
        new { v.IdVehiculo, v.Descripcion, Marca = datos.Marcas.First(m => m.IdMarca == v.IdMarca).Descripcion }), json));
    api.MapGet("/modelos/{idVehiculo:int}", (int idVehiculo) =>
        Results.Json(datos.Vehiculos.Where(v => v.IdVehiculo == idVehiculo).SelectMany(v => v.Modelos).Order()
            .Select(a => new { IdModelo = a, Descripcion = a.ToString() }), json));
    api.MapGet("/familias/{idVehiculo:int}/{anio:int}", (int idVehiculo, int anio) =>
        Results.Json(datos.Familias.Where(f => datos.Aplicaciones(idVehiculo, anio).Any(p => p.Producto.IdFamilia == f.IdFamilia)), json));
    api.MapGet("/productos/todos/{idVehiculo:int}/{anio:int}", (int idVehiculo, int anio) =>
        Results.Json(datos.Aplicaciones(idVehiculo, anio).Select(datos.Fila), json));
    api.MapGet("/productos/familia/{idVehiculo:int}/{anio:int}/{idFamilia:int}", (int idVehiculo, int anio, int idFamilia) =>
        Results.Json(datos.Aplicaciones(idVehiculo, anio).Where(p => p.Producto.IdFamilia == idFamilia).Select(datos.Fila), json));
    api.MapGet("/producto/aplicaciones/{codigo}", (string codigo) =>
        Results.Json(datos.Productos.Where(p => p.Codigo.Equals(codigo, StringComparison.OrdinalIgnoreCase))
            .SelectMany(p => p.Aplicaciones.Select(a => datos.Fila((p, a)))), json));
    api.MapGet("/codigos/{texto}/{equivalencias:int}", (string texto, int equivalencias) =>
        Results.Json(datos.Productos
            .Where(p => p.Codigo.Contains(texto, StringComparison.OrdinalIgnoreCase)
                     || (equivalencias == 1 && p.Equivalencias.Contains(texto, StringComparison.OrdinalIgnoreCase)))
            .Select(p => new { p.Codigo, p.Equivalencias, Familia = datos.Familia(p.IdFamilia) }), json));
}

app.Run();

record Marca(int IdMarca, string Descripcion);
record Vehiculo(int IdVehiculo, int IdMarca, string Descripcion, int[] Modelos);
record Familia(int IdFamilia, string Descripcion);
record Aplicacion(int IdVehiculo, int ModIni, int ModFin);
record Producto(string Codigo, int IdFamilia, string Posicion, string Condicion, int Nuevo, string Disponibilidad, string Equivalencias, Aplicacion[] Aplicaciones);
record Ubicacion(int IdUbicacion, int OrdenGrupo, int OrdenSucursal, string Grupo, string Sucursal, string Direccion);
record Configuracion(int IdAplicacion, string Llave, string Valor1, string Valor2, string Valor3);

record Catalogo(Marca[] Marcas, Vehiculo[] Vehiculos, Familia[] Familias, Producto[] Productos, Ubicacion[] Ubicaciones, Configuracion[] Configuracion)
{
    public string Familia(int idFamilia) => Familias.First(f => f.IdFamilia == idFamilia).Descripcion;

    /// <summary>The applications of every product that fit a vehicle in a model year.</summary>
    public IEnumerable<(Producto Producto, Aplicacion Aplicacion)> Aplicaciones(int idVehiculo, int anio) =>
        from p in Productos
        from a in p.Aplicaciones
        where a.IdVehiculo == idVehiculo && a.ModIni <= anio && anio <= a.ModFin
        select (p, a);

    /// <summary>One row of the Producto model: the product with one of its applications.</summary>
    public object Fila((Producto Producto, Aplicacion Aplicacion) fila)
    {
        var (p, a) = fila;
        var v = Vehiculos.First(x => x.IdVehiculo == a.IdVehiculo);
        var marca = Marcas.First(m => m.IdMarca == v.IdMarca);
        return new
        {
            marca.IdMarca, Marca = marca.Descripcion,
            IdTipoVehiculo = v.IdVehiculo, TipoVehiculo = marca.Descripcion + " " + v.Descripcion,
            p.IdFamilia, Familia = Familia(p.IdFamilia),
            p.Codigo, p.Posicion, p.Condicion,
            ModIni = a.ModIni.ToString(), ModFin = a.ModFin.ToString(),
            p.Nuevo, p.Disponibilidad, Foto = p.Codigo + ".jpg"
        };
    }
}
