// Stand-in for the ZALMEZO web services (e-İrsaliye, e-Fatura and e-Mail), used by the tests and the
// example in place of the real services: SOAP 1.1 over https on localhost, its state in memory.
// Usage: ZalmezoStandIn PORT CERTDIR  (CERTDIR holds localhost.crt and localhost.key, PEM)
using System.Security.Cryptography.X509Certificates;
using ZalmezoStandIn;

int port = int.Parse(args[0]);
string certDir = args[1];
var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(port, listen =>
    listen.UseHttps(X509Certificate2.CreateFromPemFile(Path.Combine(certDir, "localhost.crt"), Path.Combine(certDir, "localhost.key")))));
var app = builder.Build();

var store = new Store(Path.Combine(AppContext.BaseDirectory, "data"));
app.MapGet("/", () => "ZALMEZO stand-in");
app.MapPost("/EIrsaliye", new IrsaliyeService(store).Handle);
app.MapPost("/EFatura", new FaturaService(store).Handle);
app.MapPost("/EMail", new EMailService(store).Handle);
app.Run();
