/*
 * Request that names the operation to associate with a provider, with an empty constructor for
 * deserialization.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Operations
{
    public class OperationProviderAssociationRequestDto
    {
        public OperationProviderAssociationRequestDto()
        {
        }

        public OperationProviderAssociationRequestDto(Guid operationId)
        {
            OperationId = operationId;
        }

        public Guid OperationId { get; set; }
    }
}
