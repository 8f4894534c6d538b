// Stand-in for FiscalCrystalPrint.exe, the Crystal Reports host that the counter's CrystalPrinter
// starts; Crystal Reports itself can't be had here. It takes the same arguments
//   --report <file.rpt> --data <file.xml> --printer <name> --copies <n> [--preview]
// checks the report file, loads the data set, and writes what it would print to standard output
// instead of printing it. On a failure it writes the error to standard error and exits with 1.
using System.Data;
using System.Globalization;

try
{
    string Argument(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? "";
    var report = Argument("--report");
    if (!File.Exists(report))
        throw new FileNotFoundException($"The Crystal report file cannot be found: {report}. Choose it in Settings.");

    var data = new DataSet();
    data.ReadXml(Argument("--data"), XmlReadMode.ReadSchema);
    var company = data.Tables["Company"]!.Rows[0];
    var invoice = data.Tables["Invoice"]!.Rows[0];
    string Money(object value) => Convert.ToDecimal(value).ToString("N2", CultureInfo.InvariantCulture);

    var printer = Argument("--printer");
    Console.WriteLine($"{(args.Contains("--preview") ? "Preview" : "Print")} {Path.GetFileName(report)} on {(printer.Length == 0 ? "the default printer" : printer)}, {Argument("--copies")} copies");
    Console.WriteLine($"{company["Name"]} (VAT {company["VatNumber"]})");
    Console.WriteLine($"{invoice["DocumentType"]} {invoice["InvoiceNo"]} {invoice["InvoiceDate"]:dd/MM/yyyy HH:mm} {invoice["CustomerName"]}");
    foreach (DataRow line in data.Tables["Lines"]!.Rows)
        Console.WriteLine($"{line["LineNo"]}. {line["ItemName"]} {Convert.ToDecimal(line["Qty"]):0.###} {line["UnitCode"]} x {Money(line["NetRate"])} = {Money(line["Total"])}");
    Console.WriteLine($"Taxable {Money(invoice["TotalTaxable"])} Tax {Money(invoice["TotalTax"])} Total {Money(invoice["GrandTotal"])}");
    return 0;
}
catch (Exception ex)
{
    Console.Error.WriteLine(ex.Message);
    return 1;
}
