/*
 * Asks for a stock reset by a user, with the warehouse selection, how dispatch and in-transit
 * transfers are handled, and a password and confirmation phrase.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class StockResetRequest
    {
        public int UserId { get; set; }
        /// <summary>خالی = همه انبارها</summary>
        public List<int> WarehouseIds { get; set; } = [];
        public StockResetDispatchMode DispatchMode { get; set; } = StockResetDispatchMode.MarkDispatched;
        public StockResetTransitMode TransitMode { get; set; } = StockResetTransitMode.Block;
        public string Password { get; set; } = "";
        public string ConfirmationPhrase { get; set; } = "";
    }
}
