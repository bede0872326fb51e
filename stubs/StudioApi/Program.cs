// STAND-IN for the photo studio's REST server (the app's ServiceManager talks to it under /api/studio/).
// The real server cannot be had, so this small ASP.NET Core minimal API serves the same routes from
// tables held in memory, loaded at start from seed.json beside the built dll. It shares no code with the
// app: rows are plain JSON objects whose property names are those of the app's models, and every
// filter is by property name. Every GET answers {"Result":true,"Data":[rows],"Message":null}; the POSTs
// store the posted row with a new id (one more than the table's highest) and print one line to stdout.
// Start: dotnet run --project stubs/StudioApi --urls http://127.0.0.1:5080
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning); // keep stdout for the POST lines
var app = builder.Build();

var json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
var seedPath = Path.Combine(AppContext.BaseDirectory, "seed.json");
var tables = new Dictionary<string, JsonArray>();
foreach (var (name, rows) in JsonNode.Parse(File.ReadAllText(seedPath))!.AsObject())
    tables[name] = rows!.AsArray();
var gate = new object();

JsonArray Table(string name) => tables.TryGetValue(name, out var t) ? t : tables[name] = new JsonArray();

// A JSON value as text for comparing with a path segment: strings as they are, numbers as written,
// booleans as "true"/"false", null as null.
string? Text(JsonNode? n) => n is null ? null : n.GetValueKind() switch
{
    JsonValueKind.String => n.GetValue<string>(),
    JsonValueKind.Null => null,
    _ => n.ToJsonString(),
};
bool Is(JsonObject row, string field, string value) =>
    string.Equals(Text(row[field]), value, StringComparison.OrdinalIgnoreCase);
bool Published(JsonObject row, string field) => Text(row[field]) == "true";

string Answer(bool result, JsonNode? data, string? message = null) =>
    new JsonObject { ["Result"] = result, ["Data"] = data, ["Message"] = message }.ToJsonString(json);
IResult Send(string body) => Results.Text(body, "application/json; charset=utf-8");

IResult Rows(string table, Func<JsonObject, bool> keep)
{
    lock (gate)
        return Send(Answer(true, new JsonArray(Table(table).OfType<JsonObject>().Where(keep)
            .Select(r => (JsonNode)r.DeepClone()).ToArray())));
}

var api = app.MapGroup("/api/studio");

// GET {id}/Route: the rows of table whose field equals the id; GET Route: all rows (or those kept).
void ById(string route, string table, string field, Func<JsonObject, bool>? keep = null) =>
    api.MapGet("{id}/" + route, (string id) => Rows(table, r => Is(r, field, id) && (keep?.Invoke(r) ?? true)));
void All(string route, string table, Func<JsonObject, bool>? keep = null) =>
    api.MapGet(route, () => Rows(table, r => keep?.Invoke(r) ?? true));

ById("AyarlariGetir", "Ayarlar", "ID");
ById("kullaniciMusteriGet", "Musteriler", "MusteriID");
ById("RandevulariGetir", "Randevular", "MusteriID");
All("CekimTurleriGetir", "CekimTurleri");
ById("SozlesmeGetir", "Sozlesmeler", "RandevuID");
ById("OdemeleriGetir", "Odemeler", "RandevuID");
ById("OdemeSozleriGetir", "OdemeSozleri", "RandevuID");
ById("SurecGetir", "Surecler", "surecRandevuID");
ById("AlbumGetir", "Albumler", "RandevuID");
ById("gorevListesiGetir", "Gorevler", "RandevuID");
ById("musteriFotolariGet", "MusteriFotograflari", "RandevuID");
ById("AlbumModeliSecilenGetir", "AlbumModeliSecilen", "RandevuID");
ById("gorevDetayiGet", "Gorevler", "GorevID");
ById("urunAdiGet", "Urunler", "UrunID");
ById("AlbumFotograflariGetir", "AlbumFotograflari", "AlbumID");
ById("MesajGetir", "AlbumMesajlari", "AlbumID");
All("AlbumModeliAdlariGetir", "AlbumModeliAdlari");
All("AlbumModeliFotograflariGetir", "AlbumModeliFotograflari");
// Public lists: published rows only.
All("BloglariGetir", "Bloglar", r => Published(r, "yayin"));
All("PaketleriGetir", "Paketler", r => Published(r, "Yayindami"));
All("PortfolioTurleriGetir", "PortfolioKategorileri", r => Published(r, "yayindami"));
ById("PortfolyolariGetir", "Portfolyolar", "PortfolyoKategoriID", r => Published(r, "YayindaMi"));
ById("BackgroundImagesGetir", "BackgroundImages", "yayindaMi"); // the path says True or False
ById("BlogMedyaGetir", "BlogMedya", "BlogID", r => Text(r["BlogSutunId"]) is null); // the post's own media
ById("BlogSutunlariGetir", "BlogSutunlari", "BlogID");
ById("BlogSutunMedyaGetir", "BlogMedya", "BlogSutunId");
ById("PortfolyoImagesGetir", "PortfolyoImages", "PortfolyoID");

// Customer login: user name ignoring case, password exactly, inactive customers (Aktifmi false) refused.
api.MapGet("{kAdi}/{sifre}/MusteriKullaniciDogrula", (string kAdi, string sifre) => Rows("Musteriler", r =>
    string.Equals(Text(r["MusteriKullaniciAdi"]), kAdi, StringComparison.OrdinalIgnoreCase)
    && Text(r["MusteriSifre"]) == sifre && Text(r["Aktifmi"]) != "false"));

async Task<JsonObject?> Body(HttpRequest request)
{
    try { return JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) as JsonObject; }
    catch (JsonException) { return null; }
}

// POST route: store the posted row in table with a new id in idField, answer the id.
void Insert(string route, string table, string idField) => api.MapPost(route, async (HttpRequest request) =>
{
    var body = await Body(request);
    if (body is null)
    {
        Console.WriteLine($"{route}: refused, the body is not a JSON object");
        return Send(Answer(false, null, "The body is not a JSON object."));
    }
    lock (gate)
    {
        var rows = Table(table);
        var id = rows.OfType<JsonObject>().Select(r => int.TryParse(Text(r[idField]), out var n) ? n : 0)
            .DefaultIfEmpty(0).Max() + 1;
        var row = new JsonObject { [idField] = id };
        foreach (var (key, value) in body)
            if (key != idField) row[key] = value?.DeepClone();
        rows.Add(row);
        Console.WriteLine($"{route}: {row.ToJsonString(json)}");
        return Send(Answer(true, id));
    }
});

Insert("SurecInsert", "Surecler", "ID");
Insert("BildirimInsert", "Bildirimler", "ID");
Insert("MesajBildirimInsert", "Bildirimler", "ID");
Insert("MesajGonder", "AlbumMesajlari", "MesajID");
Insert("AlbumModeliSecileniKaydet", "AlbumModeliSecilen", "ID");
Insert("IletisimInsert", "Iletisim", "iletisimID");

// POST update: replace the task (Gorevler row) that has the posted GorevID.
api.MapPost("update", async (HttpRequest request) =>
{
    var body = await Body(request);
    var gorevId = body is null ? null : Text(body["GorevID"]);
    lock (gate)
    {
        var rows = Table("Gorevler");
        var index = gorevId is null ? -1 : rows.ToList().FindIndex(r => r is JsonObject o && Is(o, "GorevID", gorevId));
        if (index < 0)
        {
            Console.WriteLine($"update: no task with GorevID {gorevId ?? "(none)"}");
            return Send(Answer(false, null, $"No task with GorevID {gorevId ?? "(none)"}."));
        }
        rows[index] = body!.DeepClone();
        Console.WriteLine($"update: {rows[index]!.ToJsonString(json)}");
        return Send(Answer(true, body["GorevID"]!.DeepClone()));
    }
});

app.Run();
