using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Security.Cryptography;
using System.Text;

namespace ObsaLia.Counter.Services
{
    // One printer slot (3 per counter): a title, the format it prints, the Windows printer name
    // (empty = the computer's default printer), the number of copies, and the report. A slot whose
    // format is None is OFF.
    public class CounterPrinter
    {
        public string Title { get; set; }

        // None = printing off, Html = the saved HTML template, Crystal = the .rpt,
        // Rdlc = a Microsoft report layout.
        public PrintMode PrintMode { get; set; }

        // Empty = the computer's default printer.
        public string? PrinterName { get; set; }

        public int Copies { get; set; } = 1;

        // The HTML template this slot prints: null = the default template.
        public int? HtmlTemplateId { get; set; }

        // Path to a .rpt for this slot; null = the built-in report.
        public string? CrystalReportPath { get; set; }

        // Path to a .rdlc for this slot; null = the built-in layout.
        public string? RdlcReportPath { get; set; }

        // On = the report is printed on a continuous roll; off = sheet paper.
        public bool RdlcRollPaper { get; set; } = true;

        // A slot with PrintMode None is off.
        [JsonIgnore] public bool IsOn => PrintMode != PrintMode.None;

        [JsonIgnore] public string PrinterText => string.IsNullOrWhiteSpace(PrinterName) ? "Windows default printer" : PrinterName!;
    }

    // The client's own settings, kept on this PC in %LocalAppData%\FiscalCounter\settings.json.
    public class ClientSettings
    {
        public const int PrinterSlots = 3;

        // The base address of the ObsaLia API, e.g. http://localhost:5117/ (ends with a slash).
        public string ApiBaseUrl { get; set; } = "";

        public string? LastEmail { get; set; }

        // The counter setup after sign in: the branch, its warehouse and the walk-in
        // customer. BranchId 0 = not chosen yet.
        public int CompanyId { get; set; }
        public int BranchId { get; set; }
        public int WarehouseId { get; set; }
        public int WalkInCustomerId { get; set; }
        public int? DefaultPayModeId { get; set; }
        public int? DefaultPayTermId { get; set; }

        public bool PrintAfterPost { get; set; } = true;
        public bool PreviewBeforePrint { get; set; }
        public string? CrystalHelperPath { get; set; }

        // The three printer slots. The bill prints on every slot that is turned on.
        // ActivePrinters keeps the slots that are on.
        public List<CounterPrinter> Printers { get; set; } = [];

        [JsonIgnore] public List<CounterPrinter> ActivePrinters => Printers.Where(p => p.IsOn).ToList();
        [JsonIgnore] public bool PrintingOn => Printers.Any(p => p.IsOn);

        // The single-printer settings of an old settings.json: only read, moved into the first
        // slot by EnsurePrinters and cleared, so they are not written back.
        [JsonPropertyName("PrintMode"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public PrintMode? LegacyPrintMode { get; set; }

        [JsonPropertyName("PrinterName"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string? LegacyPrinterName { get; set; }

        [JsonPropertyName("Copies"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? LegacyCopies { get; set; }

        [JsonPropertyName("HtmlTemplateId"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? LegacyHtmlTemplateId { get; set; }

        [JsonPropertyName("CrystalReportPath"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string? LegacyCrystalReportPath { get; set; }

        [JsonPropertyName("RdlcReportPath"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string? LegacyRdlcReportPath { get; set; }

        [JsonPropertyName("RdlcRollPaper"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public bool? LegacyRdlcRollPaper { get; set; }

        // Makes sure there are exactly three printer slots: an empty list gets a Receipt slot from
        // the old settings, the missing slots are added turned off. The credit note and estimate
        // printers are filled in when missing.
        private void EnsurePrinters()
        {
            if (Printers.Count == 0)
            {
                Printers.Add(new CounterPrinter
                {
                    Title = "Receipt", PrintMode = LegacyPrintMode ?? PrintMode.Html, PrinterName = LegacyPrinterName, Copies = LegacyCopies ?? 1,
                    HtmlTemplateId = LegacyHtmlTemplateId, CrystalReportPath = LegacyCrystalReportPath, RdlcReportPath = LegacyRdlcReportPath,
                    RdlcRollPaper = LegacyRdlcRollPaper ?? true,
                });
            }

            // The legacy fields are cleared on every load so Save never writes them back; the
            // Receipt slot above must be built before this, or the old values are lost.
            LegacyPrintMode = null; LegacyCrystalReportPath = LegacyRdlcReportPath = LegacyPrinterName = null;
            LegacyHtmlTemplateId = LegacyCopies = null; LegacyRdlcRollPaper = null;

            // Extra slots past three are dropped; missing ones are appended turned off, so a
            // one-slot file becomes Receipt plus two off slots.
            if (Printers.Count > 3) Printers.RemoveRange(3, Printers.Count - 3);
            while (Printers.Count < 3) Printers.Add(new CounterPrinter { PrintMode = PrintMode.None });
            // Runs after the slot list is complete so DocumentPrinter can copy from the first slot
            // that is on; when none is on, the new printer starts off.
            if (CreditNotePrinter == null) CreditNotePrinter = DocumentPrinter("Credit note");
            if (EstimatePrinter == null) EstimatePrinter = DocumentPrinter("Estimate");
        }

        // A document printer that starts out on the printer of the first slot that is on.
        // Copied once, when the document is first given one; not tied to that printer slot after that.
        private CounterPrinter DocumentPrinter(string title)
        {
            // Only the printer name and roll-paper flag are copied; the mode is always Html and
            // copies always 1, whatever the source slot uses.
            var source = Printers.FirstOrDefault(p => p.IsOn);
            return new CounterPrinter
            {
                Title = title, PrintMode = source != null ? PrintMode.Html : PrintMode.None,
                PrinterName = source?.PrinterName, Copies = 1, RdlcRollPaper = source?.RdlcRollPaper ?? true,
            };
        }

        // Estimate and credit note printers, separate from the printer slots.
        public CounterPrinter CreditNotePrinter { get; set; }
        public CounterPrinter EstimatePrinter { get; set; }
        /// <summary>
        /// A comma separated list of the barcode prefixes treated as scale labels.
        /// </summary>
        public string ScalePrefixes { get; set; } = "20,21,22,23,24,25,26,27,28,29";

        // Barcodes in the weighing machine's layout -- the 13 digit EAN13 one: the
        // prefix, the item code, then the weight or the price, then the check digit.
        // ScaleItemDigits: the digits of the item code inside the barcode, leading zeros included.
        // ScaleValueDigits / ScaleValueDecimals: the weight or the price behind it, e.g. 5 digits with
        // 3 of them after the point is a weight in kg. ScaleValueIsPrice: decides between the weight
        // and the price -- it is not written in the barcode.
        public int ScaleItemDigits { get; set; } = 5;
        /// <summary>
        /// With the defaults, a value of 01250 reads as 1.250.
        /// </summary>
        public int ScaleValueDigits { get; set; } = 5;
        public int ScaleValueDecimals { get; set; } = 3;
        public bool ScaleValueIsPrice { get; set; }

        // Whether scale barcodes are used.
        public bool ScaleBarcodes { get; set; }

        // The PIN sign-in device: which computer this is to the server (its secret and pairing
        // token protected with DPAPI). Zero until paired.
        public int PinCompanyId { get; set; }
        public int PinBranchId { get; set; }
        public string? PinBranchName { get; set; }
        public string? PinSecretProtected { get; set; }
        public string? PinTokenProtected { get; set; }

        /// <summary>
        /// All three must be present; a company id with no secret or token counts as not paired.
        /// </summary>
        [JsonIgnore] public bool HasPinDevice =>
            PinCompanyId > 0 && !string.IsNullOrEmpty(PinSecretProtected) && !string.IsNullOrEmpty(PinTokenProtected);

        public (int CompanyId, string Secret, string Token)? GetPinDevice()
        {
            if (!HasPinDevice) return null;
            // Unprotect throws when the data was protected by another user or machine; the pairing
            // is then reported as absent rather than cleared.
            try { return (PinCompanyId, Unprotect(PinSecretProtected!), Unprotect(PinTokenProtected!)); }
            catch { return null; }   // a file moved from another machine
        }

        public void SetPinDevice(int companyId, string secret, string token, int branchId, string branchName)
        {
            PinCompanyId = companyId; PinBranchId = branchId; PinBranchName = branchName;
            // Only the protected, Base64 form is kept, so settings.json never holds the secret or
            // token in plain text.
            PinSecretProtected = Protect(secret); PinTokenProtected = Protect(token);
        }

        public void ClearPinDevice()
        {
            // Resets every pin field together so HasPinDevice goes false.
            PinCompanyId = PinBranchId = 0; PinBranchName = PinSecretProtected = PinTokenProtected = null;
        }

        // CurrentUser scope, with entropy so the values are not readable by any other
        // program running as this user.
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("FiscalCounter.PinDevice");

        private static string Protect(string value) =>
            Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), Entropy, DataProtectionScope.CurrentUser));

        private static string Unprotect(string value) =>
            Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), Entropy, DataProtectionScope.CurrentUser));

        /// <summary>
        /// A counter set up under another company counts as not set up, so switching company forces
        /// the branch to be chosen again.
        /// </summary>
        public bool IsCounterSetUp(int companyId) =>
            CompanyId == companyId && BranchId > 0 && WarehouseId > 0 && WalkInCustomerId > 0;

        private static string Folder => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FiscalCounter");
        private static string FilePath => Path.Combine(Folder, "settings.json");
        public static string TempFolder => Path.Combine(Folder, "temp");

        public static ClientSettings Load()
        {
            ClientSettings settings;
            try
            {
                // A missing, empty-object or unreadable file falls back to defaults rather than
                // failing start-up; a corrupt file is overwritten on the next Save.
                settings = !File.Exists(FilePath)
                    ? new ClientSettings()
                    : JsonSerializer.Deserialize<ClientSettings>(File.ReadAllText(FilePath)) ?? new ClientSettings();
            }
            catch { settings = new ClientSettings(); }

            // An address saved in settings.json wins over appsettings.json; the installer value is
            // used only while none is saved.
            if (string.IsNullOrWhiteSpace(settings.ApiBaseUrl))
                settings.ApiBaseUrl = DefaultApiBaseUrl();
            // Also runs for a new ClientSettings, so callers can always rely on three slots and
            // non-null document printers.
            settings.EnsurePrinters();
            return settings;
        }

        public void Save()
        {
            // CreateDirectory does nothing when the folder exists, so Save also works on first
            // run.
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(this, JsonOptions));
        }

        private static string DefaultApiBaseUrl()
        {
            // The installer puts an appsettings.json next to the EXE when the API address is known.
            try
            {
                var file = Path.Combine(AppContext.BaseDirectory, "appsettings.json");
                if (File.Exists(file))
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(file));
                    // An empty or blank value falls through to the built-in address, as does any
                    // read or parse error.
                    if (doc.RootElement.TryGetProperty("ApiBaseUrl", out var v) && !string.IsNullOrWhiteSpace(v.GetString()))
                        return v.GetString()!;
                }
            }
            catch { }
            return "https://localhost:7117/";
        }

        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            WriteIndented = true,
        };
    }
}
