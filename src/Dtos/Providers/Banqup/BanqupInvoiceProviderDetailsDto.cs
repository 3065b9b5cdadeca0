/*
 * Provider details with the API key, secret and space id needed for this provider type.
 */
using System;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Library.Dtos.Providers.Banqup
{
    public class BanqupInvoiceProviderDetailsDto : BaseInvoiceProviderDetailsDto
    {
        public BanqupInvoiceProviderDetailsDto()
        {
        }

        /// <summary>
        /// Fixes the provider type to InvoiceProviderType.Banqup, so callers supply only the
        /// identity, name, default flag and credentials.
        /// </summary>
        public BanqupInvoiceProviderDetailsDto(Guid id, Guid clientId, string displayName, bool isDefaultProvider, string apiKey, string apiSecret, string spaceId) : base(id, clientId, InvoiceProviderType.Banqup, displayName, isDefaultProvider)
        {
            ApiKey = apiKey;
            ApiSecret = apiSecret;
            SpaceId = spaceId;
        }

        public string ApiKey { get; set; }

        public string ApiSecret { get; set; }

        public string SpaceId { get; set; }
    }
}
