namespace ObsaLia.Models.MasterModels
{
    /// <summary>
    /// Client category; SortOrder controls list ordering and TypeCode supplies the code prefix
    /// letter.
    /// </summary>
    public class ClientType
    {
        public int Id { get; set; }
        public required string TypeName { get; set; }

        /// <summary>
        /// Single char used in ClientCode: S = Sales Customer, V = Vendor, B = Both
        /// </summary>
        public char TypeCode { get; set; }

        public int SortOrder { get; set; }
    }
}
