namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities
{
    public class OrderItemDto
    {
        public OrderItemDto()
        {
        }

        /// <summary>
        /// Prices exclude tax; VAT is given as a percentage, for example 21 for 21%.
        /// </summary>
        public OrderItemDto(int quantity, decimal unitPriceExcludingTax, string description, decimal vatPercentage)
        {
            Quantity = quantity;
            UnitPriceExcludingTax = unitPriceExcludingTax;
            Description = description;
            VATPercentage = vatPercentage;
        }

        public int Quantity { get; set; }

        public decimal UnitPriceExcludingTax { get; set; }

        public string Description { get; set; }

        public decimal VATPercentage { get; set; }
    }
}
