// Stand-in for the outside internet: the CDN files, the own-IP service and the ValreLin service, on HTTP and HTTPS.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

var l_Cert = MakeCertificate();
var l_CertFile = Environment.GetEnvironmentVariable("SERVERS_CERT_FILE");
if (!string.IsNullOrEmpty(l_CertFile))
  File.WriteAllText(l_CertFile, l_Cert.ExportCertificatePem() + "\n");

var l_Builder = WebApplication.CreateSlimBuilder(args);
l_Builder.Logging.ClearProviders();
l_Builder.WebHost.ConfigureKestrel(a_Options =>
{
  a_Options.Listen(IPAddress.Any, Port("SERVERS_HTTP_PORT", 80));
  a_Options.Listen(IPAddress.Any, Port("SERVERS_HTTPS_PORT", 443), a_Listen => a_Listen.UseHttps(l_Cert));
});
var l_App = l_Builder.Build();

l_App.MapGet("/ajax/jQuery.Validate/1.6/localization/{a_Name}", (string a_Name) =>
  a_Name is "messages_es.js" or "messages_de.js"
    ? Results.File(Path.Combine(AppContext.BaseDirectory, "localization", a_Name), "application/javascript; charset=utf-8")
    : Results.NotFound());

// The caller's IP and the name its reverse lookup gives, or the IP again when it has none.
l_App.MapGet("/OwnIp", async (HttpContext a_Context) =>
{
  var l_Ip = a_Context.Connection.RemoteIpAddress;
  string l_Name;
  try { l_Name = (await Dns.GetHostEntryAsync(l_Ip)).HostName; }
  catch (Exception) { l_Name = null; }
  return l_Ip + "|" + (string.IsNullOrEmpty(l_Name) ? l_Ip.ToString() : l_Name);
});

ValreLinEndpoint.Map(l_App);

l_App.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("servers: ready"));
l_App.Run();

static int Port(string a_Name, int a_Default) =>
  int.TryParse(Environment.GetEnvironmentVariable(a_Name), out var l_Port) ? l_Port : a_Default;

// The certificate is self-signed and names all four hosts at once, unlike the real hosts, whose
// certificates come from public authorities; its PEM is written to SERVERS_CERT_FILE when that
// variable is set.
static X509Certificate2 MakeCertificate()
{
  using var l_Key = RSA.Create(2048);
  var l_Request = new CertificateRequest("CN=Stand-in internet", l_Key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
  var l_San = new SubjectAlternativeNameBuilder();
  foreach (var l_Host in new[] { "ajax.aspnetcdn.com", "s1.ipservice.example", "api.valrelin.example", "localhost" })
    l_San.AddDnsName(l_Host);
  l_Request.CertificateExtensions.Add(l_San.Build());
  l_Request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
  return l_Request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
}
