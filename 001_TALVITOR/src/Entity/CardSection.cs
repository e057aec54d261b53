namespace TALVITOR.Entity
{
    /// <summary>
    /// Sections of a voucher card, as stored in ccardsection ("T" holds the head items).
    /// </summary>
    public class CardSection
    {
        /// <summary>
        /// The body (detail lines) shown by the bill view.
        /// </summary>
        public const string BillView_Tag = "B";
    }
}
