/*
 * Reply that pairs an operation identifier with the provider it is now associated with.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Operations
{
    public class OperationProviderAssociationResponseDto
    {
        public OperationProviderAssociationResponseDto()
        {
        }

        public OperationProviderAssociationResponseDto(Guid operationId, Guid providerId)
        {
            OperationId = operationId;
            ProviderId = providerId;
        }

        public Guid OperationId { get; set; }

        public Guid ProviderId { get; set; }
    }
}
