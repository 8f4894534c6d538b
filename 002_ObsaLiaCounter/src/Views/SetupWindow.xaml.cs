/*
 * A setup dialog for a counter PC that shows the saved client settings, lets the user edit them,
 * and writes them back only when Save passes its checks. LoadAsync fills the branch, warehouse,
 * pay, walk-in customer, scale barcode and printer controls from Settings, then downloads the
 * voucher templates and looks up the walk-in customer. The five printer setups are edited as
 * working copies in _printers, and _slot says which copy is on the screen. The controls are copied
 * into the working copy whenever the slot changes and once more on Save. Saved ids are reused only
 * while the saved company is the login's company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ObsaLia.Counter.Services;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using Microsoft.Win32;

namespace ObsaLia.Counter.Views
{
    public partial class SetupWindow : Window
    {
        /// <summary>
        /// First entry of the printer list. ReadSlot turns it back into a null printer name, and
        /// ShowSlot falls back to it when the saved printer is not in the list.
        /// </summary>
        private const string DefaultPrinterText = "(Windows default printer)";
        private readonly CounterSession _session;
        /// <summary>
        /// Working copies in slot order: 0 to 2 are the sales printers, 3 is credit notes and 4 is
        /// estimates. They are built in LoadAsync and become the saved objects in Save_Click.
        /// </summary>
        private List<CounterPrinter> _printers = new();
        /// <summary>
        /// Stays -1 until the first radio button is checked, so ReadSlot never reads the controls
        /// into a printer before any printer has been shown.
        /// </summary>
        private int _slot = -1; // the printer whose settings are on the screen
        /// <summary>
        /// Keyed by document kind (DocInvoice, DocCreditNote, DocEstimate). Each list starts with
        /// an Id 0 entry that stands for the default template.
        /// </summary>
        private readonly Dictionary<int, List<VoucherTemplate>> _templates = new();
        /// <summary>
        /// While false, ShowTemplate leaves the box alone and ReadSlot keeps HtmlTemplateId.
        /// Without this guard, the empty box would wipe the saved template ids.
        /// </summary>
        private bool _templatesLoaded; // the templates are downloaded after the window shows

        /// <summary>
        /// Document kinds are only keys into _templates. The slot constants are indexes into
        /// _printers and SlotButtons.
        /// </summary>
        private const int DocInvoice = 0, DocCreditNote = 1, DocEstimate = 2;
        private const int CreditNoteSlot = 3, EstimateSlot = 4;

        /// <summary>
        /// Slots 0, 1 and 2 map to DocInvoice, slot 3 maps to DocCreditNote and slot 4 maps to
        /// DocEstimate.
        /// </summary>
        private static int DocOf(int slot) =>
            slot == EstimateSlot ? DocEstimate : slot == CreditNoteSlot ? DocCreditNote : DocInvoice;

        /// <summary>
        /// Sales slots are shown counting from one, so slot 1 gives "Printer 2".
        /// </summary>
        private static string SlotName(int slot) =>
            slot == EstimateSlot ? "Estimate" : slot == CreditNoteSlot ? "Credit note" : $"Printer {slot + 1}";

        /// <summary>
        /// The order matches the slot indexes, so SlotButtons[i] belongs to _printers[i]. A new
        /// array is built on each access.
        /// </summary>
        private RadioButton[] SlotButtons => [Slot1, Slot2, Slot3, SlotCreditNote, SlotEstimate];

        /// <summary>
        /// Loading waits for the Loaded event, so the controls and printer list exist before any
        /// settings are put into them.
        /// </summary>
        public SetupWindow(CounterSession session)
        {
            InitializeComponent();
            _session = session;
            Loaded += async (_, _) => await LoadAsync();
        }

        /// <summary>
        /// Save_Click writes its values through this property and then calls Save on it.
        /// </summary>
        private ClientSettings Settings => _session.Settings;

        /// <summary>The saved setting belongs to the current company. Lists of ids do not
        /// survive switching companies, their value is ignored then.</summary>
        private bool SameCompany => Settings.CompanyId == _session.Login.CompanyId;

        /// <summary>
        /// The steps run in a set order: branch, then warehouse, then pay mode and term, then the
        /// plain options, the printer list and the slots, and last the templates and walk-in
        /// customer over the network.
        /// </summary>
        private async Task LoadAsync()
        {
            // Only branches the login may use are offered.
            var allowed = _session.Login.AllowedBranches.Where(b => b.IsAllowed).ToList();
            BranchBox.ItemsSource = allowed;
            // The saved branch is used only when it is from the same company and is still allowed.
            // Otherwise the default branch is used, then the first one, and null when the list is
            // empty.
            BranchBox.SelectedValue = SameCompany && allowed.Any(b => b.BranchId == Settings.BranchId)
                ? Settings.BranchId
                : (allowed.FirstOrDefault(b => b.IsDefault) ?? allowed.FirstOrDefault())?.BranchId;
            // Setting the branch already ran Branch_Changed, which picked the default warehouse.
            // This then puts the saved warehouse over it, but only for the same company and only
            // when it is in the chosen branch's list.
            if (SameCompany && WarehouseBox.Items.OfType<AllowedWarehouseAccess>().Any(w => w.Id == Settings.WarehouseId))
                WarehouseBox.SelectedValue = Settings.WarehouseId;

            // For the same company the saved id is used as it stands, even when it is null.
            // Otherwise the first cash pay mode is chosen.
            PayModeBox.ItemsSource = _session.PayModes;
            PayModeBox.SelectedValue = SameCompany ? Settings.DefaultPayModeId : _session.PayModes.FirstOrDefault(p => p.IsCash)?.Id;
            PayTermBox.ItemsSource = _session.PayTerms;
            // Across companies the first pay term is used, and the box is left empty when there
            // are none.
            PayTermBox.SelectedValue = SameCompany ? Settings.DefaultPayTermId : _session.PayTerms.FirstOrDefault()?.ID;

            PrintAfterPostBox.IsChecked = Settings.PrintAfterPost;
            PreviewBox.IsChecked = Settings.PreviewBeforePrint;
            HelperPathBox.Text = Settings.CrystalHelperPath ?? "";
            ScaleBox.IsChecked = Settings.ScaleBarcodes;
            ScalePrefixesBox.Text = Settings.ScalePrefixes;
            ScaleItemDigitsBox.Text = Settings.ScaleItemDigits.ToString();
            ScaleValueDigitsBox.Text = Settings.ScaleValueDigits.ToString();
            ScaleDecimalsBox.Text = Settings.ScaleValueDecimals.ToString();
            (Settings.ScaleValueIsPrice ? ScalePrice : ScaleWeight).IsChecked = true;

            // The default entry comes first, then the full names of local and connected print
            // queues, sorted by name.
            var printerNames = new List<string> { DefaultPrinterText };
            try
            {
                using var server = new System.Printing.LocalPrintServer();
                printerNames.AddRange(server
                    .GetPrintQueues([System.Printing.EnumeratedPrintQueueTypes.Local, System.Printing.EnumeratedPrintQueueTypes.Connections])
                    .Select(q => q.FullName).OrderBy(n => n));
            }
            catch { /* no spooler, only the default printer can be offered */ }
            PrinterBox.ItemsSource = printerNames;

            // The printers are copied so that edits here do not touch Settings before Save. The
            // slot indexes rely on Settings.Printers holding three entries, which puts the credit
            // note printer at 3 and the estimate printer at 4. Template ids from another company
            // are dropped.
            _printers = Settings.Printers
                .Append(Settings.CreditNotePrinter).Append(Settings.EstimatePrinter)
                .Select(p => new CounterPrinter
                {
                    Title = p.Title, PrintMode = p.PrintMode, PrinterName = p.PrinterName, Copies = p.Copies,
                    HtmlTemplateId = SameCompany ? p.HtmlTemplateId : null,
                    CrystalReportPath = p.CrystalReportPath, RdlcReportPath = p.RdlcReportPath, RdlcRollPaper = p.RdlcRollPaper
                }).ToList();
            // Checking this button raises Slot_Checked, which sets _slot to 0 and shows the first
            // printer, so _printers must already be filled.
            Slot1.IsChecked = true;
            ShowPinDevice();

            // Both downloads run after the window is usable. Until they finish, the template box
            // and the customer box stay empty.
            await LoadTemplatesAsync();
            await LoadWalkInCustomerAsync();
        }

        private bool PinDeviceIsOurs => _session.PinDeviceIsOurs;

        private void ShowPinDevice()
        {
            // There are three states: no PIN device, a device paired for this company with its
            // branch, or a device paired for another company.
            PinDeviceText.Text = !Settings.HasPinDevice ? "Off on this PC."
                : PinDeviceIsOurs ? $"On for this PC ({Settings.PinBranchName})."
                : "On for another company. Turning it on here replaces it.";
            PinOnButton.Content = PinDeviceIsOurs ? "Set it up again" : "Turn on PIN sign-in for this PC";
            PinOffButton.IsEnabled = Settings.HasPinDevice;
        }

        /// <summary>
        /// PairAsync returns an error text or null, and null clears any earlier message.
        /// </summary>
        private async void PinOn_Click(object sender, RoutedEventArgs e)
        {
            if (BranchBox.SelectedValue is not int branchId) { ErrorText.Text = "Choose the branch first."; return; }
            ErrorText.Text = await PairAsync(branchId) ?? "";
            ShowPinDevice();
        }

        /// <summary>
        /// The button is disabled for the call so the PC cannot be paired twice at once. The
        /// finally block enables it again even when the call throws.
        /// </summary>
        private async Task<string?> PairAsync(int branchId)
        {
            PinOnButton.IsEnabled = false;
            try { return await _session.PairThisPcAsync(branchId); }
            finally { PinOnButton.IsEnabled = true; }
        }

        /// <summary>
        /// The server is told to unpair only when the device belongs to this company, using the
        /// stored token. If the server refuses, the local pairing is kept and its message is shown.
        /// A device of another company is only cleared locally.
        /// </summary>
        private async void PinOff_Click(object sender, RoutedEventArgs e)
        {
            if (PinDeviceIsOurs && Settings.GetPinDevice() is var (_, _, token))
            {
                var r = await _session.Api.PostAsync<bool>("api/counter/unpair", new CounterPairRequest { ReplaceToken = token });
                if (!r.Success) { ErrorText.Text = r.Message; return; }
            }
            Settings.ClearPinDevice();
            Settings.Save();
            ShowPinDevice();
        }

        /// <summary>Downloaded after the window shows and the printers are listed.
        /// Until then the templates box is empty.</summary>
        private async Task LoadTemplatesAsync()
        {
            // Each voucher type id is fetched in turn with its own name for the default entry. The
            // flag is set only after all three lists are in place.
            _templates[DocInvoice] = await LoadTemplatesAsync(12, "(default invoice template)");
            _templates[DocCreditNote] = await LoadTemplatesAsync(29, "(default credit note template)");
            _templates[DocEstimate] = await LoadTemplatesAsync(11, "(default estimate template)");
            _templatesLoaded = true;
            // A slot was already shown while the templates were loading, so its template box is
            // filled now.
            if (_slot >= 0) ShowTemplate(_printers[_slot]);
        }

        private async Task<List<VoucherTemplate>> LoadTemplatesAsync(int vchTypeId, string defaultName)
        {
            // The Id 0 default entry always comes first. A failed call or a null list leaves only
            // that entry, so a printer can still be saved with the default template.
            var templates = new List<VoucherTemplate> { new() { Id = 0, Name = defaultName } };
            var r = await _session.Api.GetAsync<List<VoucherTemplate>>($"api/vouchertemplate/{vchTypeId}/templates");
            if (r.Success && r.Data is not null) templates.AddRange(r.Data);
            return templates;
        }

        private async Task LoadWalkInCustomerAsync()
        {
            // The lookup runs only for a saved positive id from the same company. It tries the
            // session's customer cache first, then the server. A customer from the server is taken
            // only when IsActive is 1.
            if (!SameCompany || Settings.WalkInCustomerId <= 0) return;
            var customer = _session.CustomersById.GetValueOrDefault(Settings.WalkInCustomerId);
            if (customer is null)
            {
                var r = await _session.Api.GetAsync<Client>($"api/client/{Settings.WalkInCustomerId}");
                if (r.Success && r.Data?.IsActive == 1) customer = r.Data;
            }
            if (customer is null) return;
            // The box gets a one-item list, so the customer shows without a search.
            CustomerBox.ItemsSource = new List<Client> { customer };
            CustomerBox.SelectedValue = customer.Id;
        }

        private void Branch_Changed(object sender, SelectionChangedEventArgs e)
        {
            var branch = BranchBox.SelectedItem as AllowedBranchAccess;
            // Only warehouses that are both allowed and active are offered. With no branch
            // selected the list is empty and the selection becomes null.
            var warehouses = branch?.Warehouses.Where(w => w.IsAllowed && w.IsActive).ToList() ?? [];
            WarehouseBox.ItemsSource = warehouses;
            WarehouseBox.SelectedValue = (warehouses.FirstOrDefault(w => w.IsDefault) ?? warehouses.FirstOrDefault())?.Id;
        }

        private async void FindCustomer_Click(object sender, RoutedEventArgs e) => await FindCustomersAsync();

        private async void CustomerSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts a search. Setting Handled keeps the key from being processed
            // further.
            if (e.Key != Key.Enter) return;
            e.Handled = true;
            await FindCustomersAsync();
        }

        private async Task FindCustomersAsync()
        {
            var query = CustomerSearchBox.Text.Trim();
            List<Client> results;
            // The in-memory customer list is searched when it holds any customers, and the server
            // otherwise. Both ways return at most 100 results.
            if (_session.Data.Customers.Count > 0)
                results = _session.SearchCustomers(query).Take(100).ToList();
            else
            {
                var r = await _session.Api.GetAsync<List<Client>>($"api/client/search-customer?searchQuery={Uri.EscapeDataString(query)}&limit=100");
                // On a failed call the old results stay in the box and the server message is
                // shown.
                if (!r.Success) { ErrorText.Text = r.Message; return; }
                results = r.Data ?? new List<Client>();
            }
            CustomerBox.ItemsSource = results;
            if (results.Count > 0)
            {
                CustomerBox.SelectedIndex = 0;
                // The first result is selected. The drop-down opens only when there is more than
                // one result to choose from.
                CustomerBox.IsDropDownOpen = results.Count > 1;
            }
            ErrorText.Text = results.Count == 0 ? "No customer found." : "";
        }

        /// <summary>Five printers: three for sales, one for credit notes and one for estimates.
        /// Each has its own settings, chosen by radio button here.</summary>
        private void Slot_Checked(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds the slot index. Checking the slot already shown does nothing,
            // so its controls are not read back and shown again.
            if (sender is not RadioButton { Tag: string tag } || !int.TryParse(tag, out var slot) || slot == _slot)
                return;
            // The controls are read into the printer being left before _slot changes. Without
            // this, its edits would be lost when the next printer is shown.
            if (_slot >= 0) ReadSlot(_printers[_slot]);
            _slot = slot;
            ShowSlot(_printers[slot]);
            UpdateSlotButtons();
        }

        private void SelectSlot(int slot)
        {
            // Checking the radio button raises Slot_Checked, which does the actual switch.
            if (slot != _slot) SlotButtons[slot].IsChecked = true;
        }

        /// <summary>"Printer 1 · Office thermal (off)" so the page says what is where.</summary>
        private void UpdateSlotButtons()
        {
            for (var i = 0; i < _printers.Count; i++)
            {
                var printer = _printers[i];
                // Only sales slots show their title. For example, slot 0 titled "Front" and
                // switched off reads "Printer 1 · Front (off)", while slot 3 reads "Credit note"
                // whatever its title.
                var title = i >= CreditNoteSlot || string.IsNullOrWhiteSpace(printer.Title) ? "" : " · " + printer.Title;
                SlotButtons[i].Content = SlotName(i) + title + (printer.IsOn ? "" : " (off)");
            }
        }

        private void ShowSlot(CounterPrinter printer)
        {
            var documentSlot = _slot >= CreditNoteSlot;
            // The title box is hidden for the credit note and estimate slots because Save_Click
            // overwrites their titles.
            PrinterTitleLabel.Visibility = PrinterTitleBox.Visibility = documentSlot ? Visibility.Collapsed : Visibility.Visible;
            var doc = DocOf(_slot) switch { DocCreditNote => "Credit note", DocEstimate => "Estimate", _ => "Invoice" };
            TemplateLabel.Text = doc + " template";
            SlotHint.Text = documentSlot
                ? doc + "s print on this one printer, with one template, in the way chosen here. Off: they are saved but not printed."
                : "Up to three printers, each with its own template. A sale prints on every printer that is on; with more than one, the cashier confirms which ones before printing (all ticked).";
            PrinterTitleBox.Text = printer.Title ?? "";
            // Any mode not listed, Html included, shows as HTML.
            switch (printer.PrintMode)
            {
                case PrintMode.Crystal: PrintCrystal.IsChecked = true; break;
                case PrintMode.Rdlc: PrintRdlc.IsChecked = true; break;
                case PrintMode.None: PrintNone.IsChecked = true; break;
                default: PrintHtml.IsChecked = true; break;
            }
            var printers = (List<string>)PrinterBox.ItemsSource;
            // A saved printer name that is not installed shows the default entry. Reading the slot
            // back then stores null.
            PrinterBox.SelectedItem = printers.Contains(printer.PrinterName ?? "") ? printer.PrinterName : DefaultPrinterText;
            // Copies of 0 or less show as 1.
            CopiesBox.Text = Math.Max(1, printer.Copies).ToString();
            ReportPathBox.Text = printer.CrystalReportPath ?? "";
            RdlcPathBox.Text = printer.RdlcReportPath ?? "";
            RollPaperBox.IsChecked = printer.RdlcRollPaper;
            ShowTemplate(printer);
        }

        /// <summary>The template list depends on the document the printer is set up for.</summary>
        private void ShowTemplate(CounterPrinter printer)
        {
            if (!_templatesLoaded) return;
            var templates = _templates[DocOf(_slot)];
            TemplateBox.ItemsSource = templates;
            // A null id, or an id that is no longer offered, selects the Id 0 default entry.
            TemplateBox.SelectedValue = templates.Any(t => t.Id == printer.HtmlTemplateId) ? printer.HtmlTemplateId : 0;
        }

        private void ReadSlot(CounterPrinter printer)
        {
            // Blank text boxes are stored as null and other text is trimmed.
            printer.Title = string.IsNullOrWhiteSpace(PrinterTitleBox.Text) ? null : PrinterTitleBox.Text.Trim();
            printer.PrintMode = PrintCrystal.IsChecked == true ? PrintMode.Crystal
                : PrintRdlc.IsChecked == true ? PrintMode.Rdlc
                : PrintNone.IsChecked == true ? PrintMode.None
                : PrintMode.Html;
            printer.PrinterName = PrinterBox.SelectedItem is string p && p != DefaultPrinterText ? p : null;
            // Text that does not parse is stored as 0, which CheckPrinter rejects when the printer
            // is on.
            printer.Copies = int.TryParse(CopiesBox.Text, out var c) ? c : 0;
            // Choosing the Id 0 default entry stores null.
            if (_templatesLoaded) printer.HtmlTemplateId = TemplateBox.SelectedValue is int t and > 0 ? t : null;
            printer.CrystalReportPath = string.IsNullOrWhiteSpace(ReportPathBox.Text) ? null : ReportPathBox.Text.Trim();
            printer.RdlcReportPath = string.IsNullOrWhiteSpace(RdlcPathBox.Text) ? null : RdlcPathBox.Text.Trim();
            printer.RdlcRollPaper = RollPaperBox.IsChecked == true;
        }

        private static string? CheckPrinter(CounterPrinter printer)
        {
            // A printer that is off is not checked at all.
            if (!printer.IsOn) return null;
            if (printer.Copies is < 1 or > 9) return "Copies must be 1 to 9.";
            // Crystal mode needs an existing report file. An empty path also fails here.
            if (printer.PrintMode == PrintMode.Crystal && !File.Exists(printer.CrystalReportPath ?? ""))
                return "Choose the Crystal report file (.rpt).";
            // For RDLC the path may be null, which means the built-in receipt. A path that is
            // given must exist.
            if (printer.PrintMode == PrintMode.Rdlc && printer.RdlcReportPath is not null && !File.Exists(printer.RdlcReportPath))
                return "The RDLC report file cannot be found. Choose it again, or leave it empty for the built-in receipt.";
            return null;
        }

        private void Mode_Changed(object sender, RoutedEventArgs e)
        {
            // The null checks let this run while the window is still being built, before all the
            // panels exist.
            if (HtmlPanel is null || CrystalPanel is null || RdlcPanel is null || PrinterPanel is null) return;
            PrinterPanel.Visibility = PrintNone.IsChecked == true ? Visibility.Collapsed : Visibility.Visible;
            HtmlPanel.Visibility = PrintHtml.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            CrystalPanel.Visibility = PrintCrystal.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            RdlcPanel.Visibility = PrintRdlc.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }

        private void BrowseRdlc_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "RDLC reports (*.rdlc)|*.rdlc", FileName = RdlcPathBox.Text };
            if (dialog.ShowDialog(this) == true) RdlcPathBox.Text = dialog.FileName;
        }

        /// <summary>Writes the built-in receipt report out, so it can be changed and put
        /// back as the report file of this printer.</summary>
        private void SaveRdlcTemplate_Click(object sender, RoutedEventArgs e)
        {
            // The built-in report is copied over any file already at the chosen place. A failing
            // copy shows its exception message.
            var dialog = new SaveFileDialog { Filter = "RDLC report (*.rdlc)|*.rdlc", FileName = "FiscalReceipt.rdlc" };
            if (dialog.ShowDialog(this) != true) return;
            try { File.Copy(RdlcPrinter.BuiltInReportPath, dialog.FileName, overwrite: true); }
            catch (Exception ex) { ErrorText.Text = ex.Message; }
        }

        private void TestScale_Click(object sender, RoutedEventArgs e)
        {
            // The test reads the layout into a separate settings object, so unsaved values can be
            // tried without changing Settings.
            var settings = new ClientSettings { ScaleBarcodes = true };
            if (!ReadScaleSettings(settings, out var error)) { ScaleTestText.Text = error; return; }
            if (!ScaleBarcode.TryParse(ScaleTestBox.Text, settings, out var label))
            { ScaleTestText.Text = "This is not a scale label with these settings (check the prefix and the number of digits)."; return; }
            var item = _session.FindScaleItem(label.ItemCode);
            // A price is shown with two decimals, and a weight with up to three.
            var value = settings.ScaleValueIsPrice ? $"price {label.Value:N2}" : $"weight {label.Value:0.###}";
            ScaleTestText.Text = item is null
                ? $"Item code {label.ItemCode}, {value}: no item with this code or barcode."
                : $"Item code {label.ItemCode} = {item.ItemCode} {item.ItemName}, {value}.";
        }

        /// <summary>
        /// Nothing is written to target unless every check passes, and the checks run in the order
        /// of the boxes.
        /// </summary>
        private bool ReadScaleSettings(ClientSettings target, out string error)
        {
            error = "";
            if (!int.TryParse(ScaleItemDigitsBox.Text, out var itemDigits) || itemDigits is < 1 or > 10)
            { error = "Item code digits must be 1 to 10."; return false; }
            if (!int.TryParse(ScaleValueDigitsBox.Text, out var valueDigits) || valueDigits is < 1 or > 10)
            { error = "Value digits must be 1 to 10."; return false; }
            // Decimals must be less than the value digits. For example, 5 value digits allow 0 to
            // 4 decimals.
            if (!int.TryParse(ScaleDecimalsBox.Text, out var decimals) || decimals < 0 || decimals >= valueDigits)
            { error = "Decimals must be 0 or more and less than the value digits."; return false; }
            // Empty parts are dropped and spaces are trimmed, so " 20, 21,,22" is stored as
            // "20,21,22".
            var prefixes = ScalePrefixesBox.Text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (prefixes.Length == 0 || prefixes.Any(p => !p.All(char.IsAsciiDigit)))
            { error = "Enter the scale prefixes as digits, separated by commas (e.g. 20,21,22)."; return false; }
            target.ScalePrefixes = string.Join(",", prefixes);
            target.ScaleItemDigits = itemDigits;
            target.ScaleValueDigits = valueDigits;
            target.ScaleValueDecimals = decimals;
            target.ScaleValueIsPrice = ScalePrice.IsChecked == true;
            return true;
        }

        private void BrowseReport_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Crystal Reports (*.rpt)|*.rpt", FileName = ReportPathBox.Text };
            if (dialog.ShowDialog(this) == true) ReportPathBox.Text = dialog.FileName;
        }

        private void BrowseHelper_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Fiscal Crystal print helper (FiscalCrystalPrint.exe)|FiscalCrystalPrint.exe" };
            if (dialog.ShowDialog(this) == true) HelperPathBox.Text = dialog.FileName;
        }

        private void SaveSchema_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "XML schema (*.xsd)|*.xsd", FileName = "FiscalInvoice.xsd" };
            if (dialog.ShowDialog(this) != true) return;
            // Writes the schema of an empty data set, so a report can be designed against it.
            InvoiceDataSet.CreateEmpty().WriteXmlSchema(dialog.FileName);
        }

        private void SaveSample_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "XML data (*.xml)|*.xml", FileName = "FiscalInvoice-sample.xml" };
            if (dialog.ShowDialog(this) != true) return;
            // A sample invoice with fixed values and the login's company name and tax id. The line
            // totals are 100 and 50, the tax is 15 and 7.5, and the total with tax is 172.5.
            var company = new TenantCompany
            {
                Name = _session.Login.CompanyName,
                CompanyRegName = _session.Login.CompanyName,
                CompanyVatRegNumber = _session.Login.CompanyTaxId,
                CompanyRegNumber = "1010123456",
                BuildingNo = "1234", StreetName = "King Fahd Road", District = "Al Olaya",
                PostalCode = "12211", AdditionalNo = "5678"
            };
            var invoice = new ObsaLia.Models.TransModels.SalesModels.InvoiceMaster
            {
                Id = 1, VchNo = 1, FullVchNo = "INV-0001", VchDateTime = DateTime.Now,
                InvoiceMode = ObsaLia.Models.InvoiceMode.Cash,
                EInvoiceType = ObsaLia.Models.eInvoiceType.B2B,
                PayModeName = "Bank Transfer", BranchName = "Main Branch", WarehouseName = "Main Store",
                CustomerCode = "C0001", CustomerName = "Al Noor Trading Co.",
                CustomerTaxNumber = "310987654300003",
                Client = new Client
                {
                    ClientName = "Al Noor Trading Co.", RegionalName = "شركة النور التجارية",
                    VatRegNo = "310987654300003", CompanyRegNumber = "4030123456",
                    BuildingNo = "7421", StreetName = "Prince Sultan Street", District = "Al Rawdah",
                    CityName = "Jeddah", PostalCode = "23435", AdditionalNo = "3344", CountryName = "Saudi Arabia"
                },
                CurrencyCode = _session.BaseCurrency?.CurrencyCode,
                TotalAmount = 150, TotalTaxableAmount = 150, TotalTaxAmount = 22.5m, TotalAmountWithTax = 172.5m,
                Details =
                [
                    new ObsaLia.Models.TransModels.SalesModels.InvoiceDetail
                    {
                        LineNo = 1, ItemCode = "ITEM-001", ItemName = "Sample item one", UnitCode = "PCS",
                        Qty = 2, Rate = 50, LineAmount = 100, DiscRate = 50, LineTaxableAmount = 100,
                        TaxName = "VAT 15%", LineTaxAmount = 15, LineAmountWithTax = 115
                    },
                    new ObsaLia.Models.TransModels.SalesModels.InvoiceDetail
                    {
                        LineNo = 2, ItemCode = "ITEM-002", ItemName = "Sample item two", UnitCode = "BOX",
                        Qty = 1, Rate = 50, LineAmount = 50, DiscRate = 50, LineTaxableAmount = 50,
                        TaxName = "VAT 15%", LineTaxAmount = 7.5m, LineAmountWithTax = 57.5m
                    }
                ]
            };
            var data = new CounterPrintData
            {
                Company = company, CompanyCity = "Riyadh", CompanyCountry = "Saudi Arabia",
                Invoice = invoice
            };
            var set = InvoiceDataSet.Build(data, _session, 200m);
            // The schema is written inline with the data, so the file can be opened on its own.
            set.WriteXml(dialog.FileName, XmlWriteMode.WriteSchema);
        }

        private async void Save_Click(object sender, RoutedEventArgs e)
        {
            // The branch, warehouse and customer are required before anything else is checked.
            if (BranchBox.SelectedValue is not int branchId) { ErrorText.Text = "Choose the branch."; return; }
            if (WarehouseBox.SelectedValue is not int warehouseId) { ErrorText.Text = "Choose the warehouse."; return; }
            if (CustomerBox.SelectedValue is not int customerId) { ErrorText.Text = "Find and choose the walk-in customer."; return; }

            // The printer on the screen is read into its working copy, so the checks see the
            // latest edits.
            if (_slot >= 0) ReadSlot(_printers[_slot]);
            // The labels are refreshed even when a check fails below.
            UpdateSlotButtons();
            for (var i = 0; i < _printers.Count; i++)
            {
                var error = CheckPrinter(_printers[i]);
                if (error is null) continue;
                // The first failing printer is brought onto the screen next to its message.
                SelectSlot(i);
                ErrorText.Text = SlotName(i) + ": " + error;
                return;
            }
            var scale = ScaleBox.IsChecked == true;
            // When the scale option is off, the saved scale layout is left as it was.
            if (scale && !ReadScaleSettings(Settings, out var scaleError)) { ErrorText.Text = scaleError; return; }

            Settings.CompanyId = _session.Login.CompanyId;
            Settings.BranchId = branchId;
            Settings.WarehouseId = warehouseId;
            Settings.WalkInCustomerId = customerId;
            // No selection is saved as null.
            Settings.DefaultPayModeId = PayModeBox.SelectedValue as int?;
            Settings.DefaultPayTermId = PayTermBox.SelectedValue as int?;
            Settings.PrintAfterPost = PrintAfterPostBox.IsChecked == true;
            Settings.PreviewBeforePrint = PreviewBox.IsChecked == true;
            // The working copies themselves become the saved printers, with the first three as the
            // sales printers.
            Settings.Printers = _printers.Take(3).ToList();
            Settings.CreditNotePrinter = _printers[CreditNoteSlot];
            // The credit note and estimate printers always get fixed titles, which is why their
            // title box is hidden.
            Settings.CreditNotePrinter.Title = "Credit note";
            Settings.EstimatePrinter = _printers[EstimateSlot];
            Settings.EstimatePrinter.Title = "Estimate";
            Settings.CrystalHelperPath = string.IsNullOrWhiteSpace(HelperPathBox.Text) ? null : HelperPathBox.Text.Trim();
            Settings.ScaleBarcodes = scale;
            Settings.Save();

            // PIN sign-in lists the users of one branch, so a new branch pairs this PC again.
            // If that fails the settings are still kept.
            if (PinDeviceIsOurs && Settings.PinBranchId != branchId
                && await PairAsync(branchId) is { } pairError)
                MessageBox.Show(this, $"The settings are saved, but PIN sign-in still lists the users of the old branch:\n\n{pairError}\n\nTurn it on again in Settings.",
                    "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
            // The dialog closes as saved even when pairing again failed.
            DialogResult = true;
        }

        /// <summary>
        /// The working copies and box values are dropped. PIN changes already made with the PIN
        /// buttons are not undone here.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e) => DialogResult = false;

    }
}
