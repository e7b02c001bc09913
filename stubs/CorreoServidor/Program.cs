// Stand-in for the SMTP server that ContactPage sends through, built on the SmtpServer package:
// listens on 127.0.0.1 (port 25 unless --puerto says otherwise), offers STARTTLS with a
// self-signed certificate for the host name (--host, "localhost" by default) whose PEM it writes
// to --certificado so that the app's process can trust it through SSL_CERT_FILE, accepts the login
// and prints each message it receives (from, to, subject, body), decoded with MimeKit.
using System.Buffers;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using MimeKit;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.ComponentModel;
using SmtpServer.Protocol;
using SmtpServer.Storage;

string host = Argumento("--host") ?? "localhost";
int puerto = int.Parse(Argumento("--puerto") ?? "25");
string rutaCertificado = Argumento("--certificado") ?? Path.Combine(Path.GetTempPath(), "catalogo-correo.pem");

using var rsa = RSA.Create(2048);
var solicitud = new CertificateRequest("CN=" + host, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
var nombres = new SubjectAlternativeNameBuilder();
nombres.AddDnsName(host);
solicitud.CertificateExtensions.Add(nombres.Build());
using var autofirmado = solicitud.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
var certificado = X509CertificateLoader.LoadPkcs12(autofirmado.Export(X509ContentType.Pfx), null);
File.WriteAllText(rutaCertificado, autofirmado.ExportCertificatePem());

var opciones = new SmtpServerOptionsBuilder()
    .ServerName(host)
    .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, puerto)).Certificate(certificado))
    .Build();
var servicios = new ServiceProvider();
servicios.Add(new Buzon());
servicios.Add(new Autenticador());
Console.WriteLine($"correo: escuchando en 127.0.0.1:{puerto} como {host}");
await new SmtpServer.SmtpServer(opciones, servicios).StartAsync(CancellationToken.None);

string Argumento(string nombre)
{
    int i = Array.IndexOf(args, nombre);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
}

sealed class Buzon : MessageStore
{
    public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
    {
        var mensaje = MimeMessage.Load(new MemoryStream(buffer.ToArray()));
        Console.WriteLine("correo: de " + mensaje.From + " para " + mensaje.To);
        Console.WriteLine("correo: asunto " + mensaje.Subject);
        Console.WriteLine(mensaje.TextBody.TrimEnd());
        Console.WriteLine("correo: fin");
        return Task.FromResult(SmtpResponse.Ok);
    }
}

sealed class Autenticador : UserAuthenticator
{
    public override Task<bool> AuthenticateAsync(ISessionContext context, string user, string password, CancellationToken cancellationToken)
    {
        Console.WriteLine("correo: sesión de " + user);
        return Task.FromResult(true);
    }
}
