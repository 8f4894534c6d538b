/*
 * Holds per-voucher-type configuration: a custom field definition and a voucher type's default
 * subject and terms. The field definition has a key, label, data type, default value, raw Data
 * text and an optional flag. ListData turns the raw Data text into a list of options.
 */
using ObsaLia.Models;

namespace ObsaLia.Models.MasterModels
{
    public class VoucherTypeCustomFieldConfig
    {
        public int VchTypeId { get; set; }
        public required string FieldKey { get; set; }
        public required string FieldLabel { get; set; }
        public FieldDataType DataType { get; set; }
        public string? DefaultValue { get; set; }
        public string? Data { get; set; }
        public bool IsOptional { get; set; }

        public List<string> ListData
        {
            get
            {
                // Null or empty Data yields a new empty list, not a list holding one empty entry.
                if (string.IsNullOrEmpty(this.Data))
                    return new List<string>();

                try
                {
                    // Splits on commas with no trimming and no removal of empty entries, so "a,
                    // b,,c" gives "a", " b", "" and "c"; every read builds a new list.
                    return this.Data.Split(',').ToList();
                }
                catch (Exception)
                {
                    return new List<string>();
                }
            }
        }
    }

    public class VoucherTypeDefaultData
    {
        public int VchTypeId { get; set; }
        public string? Subject { get; set; }
        public string? Terms { get; set; }
    }
}
