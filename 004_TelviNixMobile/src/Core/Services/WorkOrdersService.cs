/*
 * Lists unfulfilled work orders for a location, optionally narrowed to an asset family. Orders
 * that RecordWorkOrderRepository reports as already fulfilled on this device are dropped. The rest
 * are joined with product codes from the local ProductCodeRepository, and orders whose product
 * code is not stored locally are discarded.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services
{
    public class WorkOrdersService : BaseService
    {
        #region Private Members

        private readonly ProductCodeRepository productCodeRepository;
        private readonly RecordWorkOrderRepository recordWorkOrderRepository;

        #endregion

        #region Constructor

        public WorkOrdersService(RecordWorkOrderRepository recordWorkOrderRepository, ProductCodeRepository productCodeRepository)
        {
            this.productCodeRepository = productCodeRepository;
            this.recordWorkOrderRepository = recordWorkOrderRepository;
        }

        #endregion

        #region Public Methods

        public async Task<ApiResponse<IEnumerable<WorkOrderInfo>>> GetUnfulfilledWorkOrdersFor(int locationId)
        {
            // Sends a null asset family id, so the request carries only the location.
            return await GetUnfulfilledWorkOrdersFor(locationId, null);
        }

        public async Task<ApiResponse<IEnumerable<WorkOrderInfo>>> GetUnfulfilledWorkOrdersFor(int locationId, int? assetFamilyId)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new UnfulfilledWorkOrdersByLocation
                {
                    AssetFamilyTId = assetFamilyId,
                    LocationTId = locationId
                };

                var response = await GetAndThrowIfError(request, useAuthToken: true);
                var workOrdersFulfilledOnThisDevice = recordWorkOrderRepository.GetIdsOfWorkOrdersFulfilledOnThisDevice();

                // ToArray evaluates the filter once, because these rows are enumerated twice: once
                // for product code ids and once for mapping.
                var workOrdersAvailableForFulfillment = response.Rows.Where(wo => workOrdersFulfilledOnThisDevice.DoesNotContain(wo.TId)).ToArray();
                // Distinct keeps one id per product code even when several orders share it.
                var productCodeMap = BuildProductCodeMapFor(workOrdersAvailableForFulfillment.Select(wo => wo.ProductCode.TId).Distinct());

                // This Select and Where are not materialized, so mapping runs whenever the caller
                // enumerates Data, against the map built here.
                var mappedResponse = workOrdersAvailableForFulfillment.Select(wo => MapWorkOrderInfoFrom(wo, productCodeMap)).Where(workOrderInfo => workOrderInfo != null);

                return new ApiResponse<IEnumerable<WorkOrderInfo>>
                {
                    Data = mappedResponse
                };
            });
        }

        #endregion

        #region Private Methods

        private IDictionary<int, ProductCode> BuildProductCodeMapFor(IEnumerable<int> productCodeIds)
        {
            // An empty id set skips the repository query and yields an empty map.
            if (productCodeIds.None())
            {
                return new Dictionary<int, ProductCode>();
            }

            return productCodeRepository.GetMany(Mobile.UI.Controllers.Search.ProductSearchTypes.AllProductCodes, limitToIds: productCodeIds).ToDictionary(pc => pc.Id, pc => pc);
        }

        /// <summary>
        /// Returns null when the order's product code is missing from the map, and the caller's
        /// Where removes those orders. Ids, quantities and dates come from the order; the name and
        /// description come from the local product code.
        /// </summary>
        private WorkOrderInfo MapWorkOrderInfoFrom(WorkOrderReference workOrder, IDictionary<int, ProductCode> productCodeMap)
        {
            if (!productCodeMap.ContainsKey(workOrder.ProductCode.TId))
            {
                return null;
            }

            var productCode = productCodeMap[workOrder.ProductCode.TId];
            return new WorkOrderInfo
            {
                OrderedQuantity = workOrder.OrderedQuantity,
                FilledQuantity = workOrder.FilledQuantity,
                WorkOrderNumber = workOrder.OrderNumber,
                Id = workOrder.TId,
                Priority = workOrder.Priority,
                ProductCodeId = productCode.Id,
                ProductCodeName = productCode.Name,
                ProductCodeDescription = productCode.Description,
                LotNumber = workOrder.LotNumber,
                PlannedFulfillmentDate = workOrder.PlannedFulfillmentDate
            };
        }

        #endregion
    }
}
