namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class BookingRule
    {
        public string Ledger { get; set; }
        public decimal? PriceExclusive { get; set; }
        /// <summary>
        /// The Exact CSV writers read Btw.Card for every rule, so Btw must be set on each rule
        /// written there.
        /// </summary>
        public Btw Btw { get; set; }
        public decimal? Amount { get; set; } //Various: less or more than amount
        public decimal? Weight { get; set; } //Percentage: for BookingMethod "Percentage" or "Fixed"        
        public string ProjectCode { get; set; }
        public string ProjectDescription { get; set; }
        public string CostCenterCode { get; set; }
    }
}
