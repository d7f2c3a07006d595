// TallyStub: a stand-in for the Tally accounting program's XML-over-HTTP interface, for tests and
// local runs. It is not Tally. It is written only from what IxneRex's own Tally services send and
// read (TallyExportService, TallyMasterExportService, TallyMasterImportService):
//   - an "Import Data" envelope: each TALLYMESSAGE's masters (LEDGER, STOCKITEM, STOCKGROUP, UNIT,
//     GODOWN) are kept by NAME, a new NAME counting as CREATED and a repeat as ALTERED; each VOUCHER
//     is checked against the masters held (its party ledger and every stock item must be known, and
//     its ledger and inventory AMOUNTs must add up to zero). The answer carries CREATED, ALTERED and
//     ERRORS counts and one LINEERROR per rejected object, which is all the services read.
//   - an "Export Data" envelope: answered with the masters held, one TALLYMESSAGE each, in the same
//     shape the services send them.
//   - anything else (not POST, not XML, not such an envelope): HTTP 400 or 405 with a text body.
// Usage: dotnet run --project stubs/TallyStub -- <port>
// It listens on http://127.0.0.1:<port>/ and serves until killed, keeping the masters in memory.
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

if (args.Length < 1 || !int.TryParse(args[0], out var port) || port is < 1 or > 65535)
{
    Console.Error.WriteLine("usage: TallyStub <port>");
    return 2;
}

var masterKinds = new HashSet<string> { "LEDGER", "STOCKITEM", "STOCKGROUP", "UNIT", "GODOWN" };
// Masters by kind and NAME, in the order first received; vouchers by REMOTEID (or number).
var masters = new Dictionary<(string Kind, string Name), XElement>();
var vouchers = new HashSet<string>();

using var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"listening on http://127.0.0.1:{port}");

// One request at a time, so the store needs no locking.
while (true)
{
    var context = await listener.GetContextAsync();
    try
    {
        var (status, contentType, body) = Handle(context.Request);
        Reply(context.Response, status, contentType, body);
    }
    catch (Exception ex)
    {
        try { Reply(context.Response, 500, "text/plain", "stub error: " + ex.Message); } catch { }
    }
}

(int Status, string ContentType, string Body) Handle(HttpListenerRequest request)
{
    if (request.HttpMethod != "POST") return (405, "text/plain", "POST an XML ENVELOPE.");

    string text;
    using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
        text = reader.ReadToEnd();

    XDocument doc;
    try { doc = XDocument.Parse(text); }
    catch (XmlException ex) { return (400, "text/plain", "Request is not XML: " + ex.Message); }

    var envelope = doc.Root!;
    var tallyRequest = envelope.Element("HEADER")?.Element("TALLYREQUEST")?.Value.Trim();
    if (envelope.Name != "ENVELOPE" || tallyRequest is null)
        return (400, "text/plain", "Expected <ENVELOPE><HEADER><TALLYREQUEST>.");

    if (tallyRequest == "Import Data")
    {
        var requestData = envelope.Element("BODY")?.Element("IMPORTDATA")?.Element("REQUESTDATA");
        if (requestData is null) return (400, "text/plain", "Import Data needs BODY/IMPORTDATA/REQUESTDATA.");
        return (200, "text/xml", Import(requestData).ToString(SaveOptions.DisableFormatting));
    }

    if (tallyRequest == "Export Data")
    {
        var exportData = envelope.Element("BODY")?.Element("EXPORTDATA");
        if (exportData is null) return (400, "text/plain", "Export Data needs BODY/EXPORTDATA.");
        var reportName = exportData.Element("REQUESTDESC")?.Element("REPORTNAME")?.Value ?? string.Empty;
        var answer = new XElement("ENVELOPE",
            new XElement("HEADER", new XElement("TALLYREQUEST", "Export Data")),
            new XElement("BODY", new XElement("EXPORTDATA",
                new XElement("REQUESTDESC", new XElement("REPORTNAME", reportName)),
                new XElement("REQUESTDATA", masters.Values.Select(m => new XElement("TALLYMESSAGE", m))))));
        return (200, "text/xml", answer.ToString(SaveOptions.DisableFormatting));
    }

    return (400, "text/plain", $"Unknown TALLYREQUEST '{tallyRequest}'.");
}

XElement Import(XElement requestData)
{
    int created = 0, altered = 0;
    var lineErrors = new List<string>();

    // Messages are taken in order, so masters sent ahead of a voucher are known when it is checked.
    foreach (var obj in requestData.Elements("TALLYMESSAGE").SelectMany(m => m.Elements()))
    {
        var kind = obj.Name.LocalName;
        string? error;
        bool isNew;
        if (masterKinds.Contains(kind)) error = KeepMaster(obj, out isNew);
        else if (kind == "VOUCHER") error = CheckVoucher(obj, out isNew);
        else { error = $"Unknown object <{kind}>."; isNew = false; }

        if (error is not null) lineErrors.Add(error);
        else if (isNew) created++;
        else altered++;
    }

    return new XElement("ENVELOPE",
        new XElement("HEADER", new XElement("TALLYREQUEST", "Import Data")),
        new XElement("BODY", new XElement("IMPORTRESULT",
            new XElement("CREATED", created),
            new XElement("ALTERED", altered),
            new XElement("ERRORS", lineErrors.Count),
            lineErrors.Select(e => new XElement("LINEERROR", e)))));
}

string? KeepMaster(XElement master, out bool isNew)
{
    var kind = master.Name.LocalName;
    var name = master.Attribute("NAME")?.Value.Trim();
    isNew = false;
    if (string.IsNullOrEmpty(name)) return $"{kind} has no NAME.";

    isNew = !masters.ContainsKey((kind, name));
    masters[(kind, name)] = new XElement(master);
    return null;
}

string? CheckVoucher(XElement voucher, out bool isNew)
{
    isNew = false;
    var number = voucher.Element("VOUCHERNUMBER")?.Value ?? string.Empty;
    var label = $"Voucher '{number}'";

    var party = voucher.Element("PARTYLEDGERNAME")?.Value ?? string.Empty;
    if (party.Length == 0) return $"{label}: no PARTYLEDGERNAME.";
    if (!masters.ContainsKey(("LEDGER", party))) return $"{label}: ledger '{party}' does not exist.";

    var inventory = voucher.Elements("ALLINVENTORYENTRIES.LIST").ToList();
    foreach (var entry in inventory)
    {
        var item = entry.Element("STOCKITEMNAME")?.Value ?? string.Empty;
        if (!masters.ContainsKey(("STOCKITEM", item))) return $"{label}: stock item '{item}' does not exist.";
    }

    // Debits go as negative amounts and credits as positive ones, so a voucher balances at zero.
    var total = 0m;
    foreach (var entry in voucher.Elements("ALLLEDGERENTRIES.LIST").Concat(inventory))
    {
        var amount = entry.Element("AMOUNT")?.Value.Trim();
        if (!decimal.TryParse(amount, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var value))
            return $"{label}: AMOUNT '{amount}' in {entry.Name.LocalName} is not a number.";
        total += value;
    }
    if (total != 0)
        return $"{label}: ledger and inventory amounts do not balance (they add up to {total.ToString(CultureInfo.InvariantCulture)}, not 0).";

    var key = voucher.Attribute("REMOTEID")?.Value is { Length: > 0 } remoteId ? remoteId : number;
    isNew = vouchers.Add(key);
    return null;
}

static void Reply(HttpListenerResponse response, int status, string contentType, string body)
{
    var bytes = Encoding.UTF8.GetBytes(body);
    response.StatusCode = status;
    response.ContentType = contentType + "; charset=utf-8";
    response.ContentLength64 = bytes.Length;
    response.OutputStream.Write(bytes);
    response.Close();
}
