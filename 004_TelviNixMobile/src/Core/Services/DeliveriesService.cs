/*
 * Turns delivery, fill-for-customer and receipt-email actions recorded on the device into REST
 * request models, and sends them through the base service's post and get helpers.
 * CreateDeliveryRequest is the hub: it flattens a BaseDeliveryAction into one Delivery request and
 * hands each section (tagged assets, not-scanned assets, hard goods, service items, containers,
 * reason codes, line-item prices) to its own mapper. A shared fallback line number of -1 is set
 * only for planned orders and is passed to those mappers for entries with no line number.
 * Not-scanned assets and hard goods are split into one record per lot when lot quantity data
 * exists. The lazily evaluated clientUsesRampLot flag decides whether a lot number travels on the
 * tagged asset itself or as a custom property.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.Mobile.Core.Services
{
	/// <summary>
	/// Holds only dependencies supplied to the constructor plus the cached lot flag; each request
	/// is built anew from the action passed in.
	/// </summary>
	public class DeliveriesService : BaseService
	{
		/// <summary>
		/// Custom asset info type ids that GetCustomProperties writes as CustomAssetProperty TIds;
		/// the lot number id is also checked in the constructor to set clientUsesRampLot.
		/// </summary>
		private const int CustomAssetInfoTypeCodeBlankedLastDateId = 14;
		private const int CustomAssetInfoTypeCodeLotNumberId = 130;
		private const int CustomAssetInfoTypeCodeDeliverAsphError = 1298;
		private const int CustomAssetInfoTypeCodeDelPolyBlend = 1446;

		/// <summary>
		/// Evaluated on first use, so the repository existence check runs once per service
		/// instance; when true, lot numbers go into custom properties and LotNumber on delivery
		/// tagged assets is sent as null.
		/// </summary>
		private readonly System.Lazy<bool> clientUsesRampLot;
		private readonly DeviceConfig deviceConfig;
		private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;

		public DeliveriesService(
			ICustomAssetInfoTypeRepository customAssetInfoTypeRepository,
			OrderItemOwnerFlagRepository orderItemOwnerFlagRepository,
			IDeviceConfigManager deviceConfigManager)
		{
			this.orderItemOwnerFlagRepository = orderItemOwnerFlagRepository;
			this.clientUsesRampLot = new(() => customAssetInfoTypeRepository.Exists(CustomAssetInfoTypeCodeLotNumberId));
			// Only the reference is captured here, so if deviceConfigManager.Current is later
			// replaced by another object, this instance does not see it.
			this.deviceConfig = deviceConfigManager.Current;
		}

		/// <summary>
		/// The whole request shape is decided by CreateDeliveryRequest; this method only builds it
		/// and passes it to PostAndThrowIfError.
		/// </summary>
		public async Task CreateDelivery(BaseDeliveryAction action)
		{
			TelviNix.RestApi.Interface.Models.Delivery request = this.CreateDeliveryRequest(action);

			await this.PostAndThrowIfError(request, true, true);
		}

		/// <summary>
		/// Only a DeliveryAction can be completing a paused delivery; any other subtype, or a null
		/// action, yields false.
		/// </summary>
		public static bool IsCompletingPausedDelivery(BaseDeliveryAction action)
		{
			return (action as DeliveryAction)?.IsCompletingPausedDelivery ?? false;
		}

		private TelviNix.RestApi.Interface.Models.Delivery CreateDeliveryRequest(BaseDeliveryAction action)
		{
			DeliveryAction deliveryAction = action as DeliveryAction;
			// Planned orders get -1 as the fallback line number; unplanned orders and
			// non-DeliveryAction subtypes get null. Example: a tagged asset with LineNumber -1 is
			// sent as -1 on a planned order and as null otherwise.
			decimal? newLineItemNumber = deliveryAction?.Order?.IsPlanned == true ? -1 : null;
			// Subtypes other than DeliveryAction have no payments, so an empty list keeps the
			// mapping to RecordPayments valid.
			List<Payment> payments = deliveryAction?.Payments ?? [];

			// A carrier with Id 0 is sent with AllowCarrierNameNotInSystem set in CarrierInfo.
			Carrier carrier = action.GetActionData<CarrierResult>(ActionDataType.Carrier)?.Carrier;

			// The start date is the first asset-entry time only when the device config asks for it
			// and the action recorded one, otherwise Started. The end date is Finished only when
			// configured and Finished is not default(DateTime), otherwise Effective. A tagged
			// asset's TId is sent only for a positive AssetId, while IsProductCodeSystemAssigned
			// is true for any non-null AssetId. MediaAssociationId is sent only when media files
			// are attached.
			TelviNix.RestApi.Interface.Models.Delivery request = new()
			{
				UserEntryStartDate = this.deviceConfig.UseFirstEntryDateAsStartDate && deliveryAction != null && deliveryAction.InitialEnterAssetsDateTime.HasValue ? deliveryAction.InitialEnterAssetsDateTime.Value : action.Started,
				UserEntryEndDate = this.deviceConfig.UseSavingTimeAsRecordDateForDeliveries && action.Finished != default ? action.Finished : action.Effective,
				Customer = this.ConvertHolder(action.Holder, action.KeyedInHolder),
				RecordPayments = payments.Select(MapToRecordPayment).ToList(),
				Assets = new DeliveryAssetCollection
				{
					Tagged = action.Assets.Select(ae => new HandoffTaggedAsset
					{
						Tag = this.ConvertToTag(ae.Tag),
						SerialNumber = ae.SerialNumber,
						TId = ae.AssetId > 0 ? ae.AssetId : null,
						TimeEntered = ae.EnteredAt,
						Direction = ae.IsShip ? AssetMovement.Ship : AssetMovement.Return,
						Geolocation = ae.Geolocation.ConvertForApi(),
						ProductCode = this.GetProductCode(ae),
						BulkTankProductCode = this.GetBulkProductCode(ae),
						BillingCode = this.GetBillingCode(ae.OrderItemOwnerFlagId),
						IsBulkDelivery = ae is BulkTankEntry,
						Volume = GetVolumeFor(ae),
						VolumeUnitOfMeasureId = GetVolumeUnitOfMeasureIdFor(ae),
						IgnoredInPlanning = (ae as BulkTankEntry)?.IsIgnoredInPlanning ?? false,
						CustomProperties = this.GetCustomProperties(ae, action.Effective),
						LotNumber = this.clientUsesRampLot.Value ? null : ae.LotNumber,
						PickedAsEmpty = ae.PickedAsEmpty ?? false,
						IsProductCodeSystemAssigned = ae.AssetId != null,
						LineNumber = ae.LineNumber >= 0 ? ae.LineNumber : newLineItemNumber,
					}).ToList(),
					NotScanned = GetNotScanned(
							action.NotScannedAssets.ToList(),
							action.GetActionData<List<OrderLineItem>>(ActionDataType.DeliveryNsLotNumbersWithQuantity),
							(action as DeliveryAction)?.NotScannedVolumes,
							newLineItemNumber
						),
				},
				HardGoods = GetHardGoods(action.HardGoods.ToList(), action.GetActionData<List<OrderLineItem>>(ActionDataType.DeliveryHardGoodLotNumbersWithQuantity), newLineItemNumber),
				ServiceItems = GetServiceItems(action.ServiceItems.ToList(), newLineItemNumber),
				Containers = action.Containers.Select(this.MapContainer).ToList(),
				OrderNumberScannable = this.GetOrderNumberScannable(action),
				PONumber = this.GetPONumber(action),
				TripNumber = action.GetActionData<OrderTrip>(ActionDataType.OrderTrip)?.TripNumber,
				OriginLocation = new DeliveryLocation
				{
					TId = this.GetOriginLocationId(action),
				},
				Notes = action.GetActionData<string>(ActionDataType.RecordNotes),
				Signature = new SignatureInformation
				{
					Image = action.SignatureData?.Bytes?.ToBase64String(),
					SignersName = action.SignersName
				},
				Truck = action.Truck.NullOr(t => new DeliveryTruck
				{
					TId = t.TId
				}),
				DynamicFormEntries = this.GetDynamicFormEntries(action),
				Geolocations = action.Geolocations.ConvertForApi(),
				ReceiptEmailAddress = action.ReceiptEmail,
				FormattedPrintContent = action.CachedFormattedPrintContent,
				DifferenceReasonCodes = MapReasonCodes(action),
				MediaAssociationId = action.ActionMediaFiles.Any()
					? action.MediaAssociationId
					: null,
				CarrierInfo = carrier.NullOr(c => new CarrierInfo
				{
					CarrierId = c.Id,
					CarrierName = c.CarrierName,
					CarrierTrackingNumber = c.TrackingNumber,
					CarrierFreightCharge = c.FreightCharge,
					CarrierInvoiceNumber = c.CarrierInvoiceNumber,
					AllowCarrierNameNotInSystem = c.Id == 0
				}),
				CompletingPausedDelivery = IsCompletingPausedDelivery(action)
			};

			// Prices are attached only when the order requires pricing and cached line-item prices
			// exist; otherwise the four price fields keep their defaults.
			if (deliveryAction?.Order?.IsPricingRequired == true)
			{
				List<DeliveryLineItemPrice> deliveryLineItemPrices = deliveryAction.CachedLineItemPrices;

				if (deliveryLineItemPrices != null)
				{
					// Each cached line is routed by which product code id it carries, so a line
					// with several ids set appears in several lists, while GetTotalPrice sums
					// every line.
					request.AssetLineItemPrices = GetAssetLineItemPrices(deliveryLineItemPrices);
					request.HardGoodLineItemPrices = GetHardGoodLineItemPrices(deliveryLineItemPrices);
					request.ServiceItemLineItemPrices = GetServiceLineItemPrices(deliveryLineItemPrices);
					request.Price = GetTotalPrice(deliveryLineItemPrices);
				}
			}

			return request;
		}

		/// <summary>
		/// The entry method falls back to Unknown when no order number item is stored in the action
		/// data.
		/// </summary>
		private ScannableValue GetOrderNumberScannable(BaseDeliveryAction action)
		{
			return new ScannableValue
			{
				Value = action.GetActionData<ScannedItem>(ActionDataType.OrderNumber).TagValueOrDefault(),
				EntryMethod = action.GetActionData<ScannedItem>(ActionDataType.OrderNumber) != null ? this.ConvertToEntryMethod(action.GetActionData<ScannedItem>(ActionDataType.OrderNumber).Tag.EntryMethod) : ValueEntryMethod.Unknown,
			};
		}

		/// <summary>
		/// PO numbers are always treated as typed in, so the entry method is fixed to Manual.
		/// </summary>
		private ScannableValue GetPONumber(BaseDeliveryAction action)
		{
			return new ScannableValue
			{
				Value = action.GetActionData<string>(ActionDataType.PurchaseOrder),
				EntryMethod = ValueEntryMethod.Manual,
			};
		}

		/// <summary>
		/// Any payment method other than Cash maps to Check.
		/// </summary>
		private static RecordPayment MapToRecordPayment(Payment payment)
		{
			return new RecordPayment
			{
				Amount = payment.Amount,
				CheckNumber = payment.CheckNumber,
				Currency = payment.CurrencyIsoSymbol,
				PaymentNotes = payment.Notes,
				PaymentType = payment.PaymentMethod == PaymentMethod.Cash ? PaymentTypes.Cash : PaymentTypes.Check
			};
		}

		private static List<HardGood> GetHardGoods(IReadOnlyCollection<HardGoodEntry> hardGoods, List<OrderLineItem> hardGoodLotNumbersWithQuantity, decimal? newLineItemNumber)
		{
			List<HardGood> hardGoodsWithNoLotNumbersSelected = hardGoods
				.Where(hg => hardGoodLotNumbersWithQuantity == null || !hardGoodLotNumbersWithQuantity.Any(p => p.OrderItemOwnerFlag?.Id == hg.OrderItemOwnerFlagId && p.LineNumber == hg.LineNumber && p.HardGoodProductCode?.Id == hg.HardGoodProductCodeId))
				.Select(hg => ConvertTo(hg, string.Empty, hg.Quantity, newLineItemNumber))
				.ToList();

			// With no lot entries the second pass would add nothing, so the first-pass list is
			// already complete.
			if (hardGoodLotNumbersWithQuantity.None())
			{
				return hardGoodsWithNoLotNumbersSelected;
			}

			foreach (OrderLineItem hgq in hardGoodLotNumbersWithQuantity)
			{
				// Only the first matching entry is used, so when several hard-good entries share a
				// key, the lot quantities are added once.
				HardGoodEntry hardGood = hardGoods.FirstOrDefault(h => h.HasQuantity && h.HardGoodProductCodeId == hgq.HardGoodProductCode?.Id && h.OrderItemOwnerFlagId == hgq.OrderItemOwnerFlag?.Id && h.LineNumber == hgq.LineNumber);

				if (hardGood != null)
				{
					foreach (LotNumberWithDecimalQuantity lotNumberWithQuantity in hgq.LotNumbers.Where(h => h.Quantity > 0))
					{
						hardGoodsWithNoLotNumbersSelected.Add(ConvertTo(hardGood, lotNumberWithQuantity.LotNumber, lotNumberWithQuantity.Quantity, newLineItemNumber));
					}
				}
			}

			return hardGoodsWithNoLotNumbersSelected;
		}

		/// <summary>
		/// Each service item becomes one record through the service-item ConvertTo overload.
		/// </summary>
		private static List<RecordServiceItem> GetServiceItems(IReadOnlyCollection<ServiceItemEntry> serviceItems, decimal? newLineItemNumber)
		{
			return serviceItems.Select(si => ConvertTo(si, newLineItemNumber)).ToList();
		}

		/// <summary>
		/// Follows the same two passes as GetHardGoods for not-scanned assets, with two
		/// differences: returns are never split by lot, so they stay in the first pass even when a
		/// lot entry matches, and entries without quantity are dropped in both passes. Volumes come
		/// from notScannedVolumes and are filtered by lot in the second pass.
		/// </summary>
		private static List<DeliveryNotScannedAsset> GetNotScanned(IReadOnlyCollection<NotScannedAssetEntry> notScanned,
			List<OrderLineItem> nsLotNumbersWithQuantity,
			Dictionary<(int ProductCodeId, decimal LineNumber), List<DecimalLine>> notScannedVolumes,
			decimal? newLineItemNumber)
		{
			// ProductCode must be non-null on every entry and lot line, because its Id is read
			// without a null check.
			List<DeliveryNotScannedAsset> notScannedWithNoLotNumbersSelected = notScanned
				.Where(ns => ns.IsReturn || nsLotNumbersWithQuantity.None() || !nsLotNumbersWithQuantity.Any(n => n.OrderItemOwnerFlag?.Id == ns.OrderItemOwnerFlag?.Id && n.ProductCode.Id == ns.ProductCode.Id && n.LineNumber == ns.LineNumber))
				.Where(ns => ns.HasQuantity)
				.Select(ns => ConvertTo(ns, string.Empty, ns.Quantity, GetNsVolumesFor(notScannedVolumes, ns), newLineItemNumber))
				.ToList();

			if (nsLotNumbersWithQuantity.None())
			{
				return notScannedWithNoLotNumbersSelected;
			}

			foreach (OrderLineItem nsq in nsLotNumbersWithQuantity)
			{
				NotScannedAssetEntry ns = notScanned.FirstOrDefault(n =>
					!n.IsReturn && n.HasQuantity && n.ProductCode.Id == nsq.ProductCode.Id && n.OrderItemOwnerFlag?.Id == nsq.OrderItemOwnerFlag?.Id && n.LineNumber == nsq.LineNumber);

				if (ns != null)
				{
					foreach (LotNumberWithDecimalQuantity lotNumberWithQuantity in nsq.LotNumbers.Where(n => n.Quantity > 0))
					{
						// Lot quantities are decimals but are cast to int here, which truncates
						// toward zero; a lot quantity of 2.7 is sent as 2.
						notScannedWithNoLotNumbersSelected.Add(ConvertTo(ns, lotNumberWithQuantity.LotNumber, (int)lotNumberWithQuantity.Quantity, GetNsVolumesFor(notScannedVolumes, ns, lotNumberWithQuantity.LotNumber), newLineItemNumber));
					}
				}
			}

			return notScannedWithNoLotNumbersSelected;
		}

		/// <summary>
		/// Returns carry no volumes. The dictionary key is product code id plus line number. With a
		/// lot number, only volumes whose AssociationKey equals that lot are kept; without one,
		/// every volume under the key is used. A missing dictionary or key gives null.
		/// </summary>
		private static List<Measurement> GetNsVolumesFor(Dictionary<(int ProductCodeId, decimal LineNumber), List<DecimalLine>> notScannedVolumes, NotScannedAssetEntry notScanned, string lotNumber = null)
		{
			if (notScanned.IsReturn)
			{
				return null;
			}

			var key = (notScanned.ProductCode.Id, notScanned.LineNumber);

			if (lotNumber.HasValue())
			{
				return notScannedVolumes?.GetValueOrDefault(key)?.Where(v => v.AssociationKey == lotNumber).Select(v => v.Measurement).ToList();
			}

			List<DecimalLine> volumesByProductCodeAndLineNumber = notScannedVolumes?.GetValueOrDefault(key);

			return volumesByProductCodeAndLineNumber?.Select(v => v.Measurement).ToList();
		}

		/// <summary>
		/// Maps the entry's product code to an id and name pair, or returns null when the entry has
		/// none.
		/// </summary>
		private ProductCodeCreateRequest GetProductCode(AssetEntry assetEntry)
		{
			if (assetEntry.ProductCode == null)
			{
				return null;
			}

			return new()
			{
				TId = assetEntry.ProductCode.Id,
				MId = assetEntry.ProductCode.Name
			};
		}

		/// <summary>
		/// Same mapping as GetProductCode, applied to the bulk product code.
		/// </summary>
		private ProductCodeCreateRequest GetBulkProductCode(AssetEntry assetEntry)
		{
			if (assetEntry.BulkProductCode == null)
			{
				return null;
			}

			return new()
			{
				TId = assetEntry.BulkProductCode.Id,
				MId = assetEntry.BulkProductCode.Name
			};
		}

		/// <summary>
		/// Builds up to four properties. A bulk tank that is shipped and in house gets the record
		/// date as invariant-culture text, so the text does not depend on the device locale. A lot
		/// number is added here only when clientUsesRampLot is true. Two values are copied from the
		/// entry's own custom info when present and non-empty. An empty list, not null, comes back
		/// when none of these apply.
		/// </summary>
		private List<CustomAssetProperty> GetCustomProperties(AssetEntry assetEntry, System.DateTime recDate)
		{
			var customAssetProperties = new List<CustomAssetProperty>();

			if (assetEntry is BulkTankEntry {IsShip: true, IsInHouse: true})
			{
				customAssetProperties.Add(new CustomAssetProperty
				{
					TId = CustomAssetInfoTypeCodeBlankedLastDateId,
					Value = recDate.ToString(CultureInfo.InvariantCulture),
				});
			}

			if (assetEntry.LotNumber.HasValue() && this.clientUsesRampLot.Value)
			{
				customAssetProperties.Add(new CustomAssetProperty
				{
					TId = CustomAssetInfoTypeCodeLotNumberId,
					Value = assetEntry.LotNumber
				});
			}

			// Only the first property of each type is forwarded, and CustomAssetInfoProperties
			// must not be null.
			CustomAssetInfo asphErrorInfo = assetEntry.CustomAssetInfoProperties.FirstOrDefault(property => property.TypeId == CustomAssetInfoTypeCodeDeliverAsphError);
			if (asphErrorInfo != null && asphErrorInfo.Value.HasValue())
			{
				customAssetProperties.Add(new CustomAssetProperty
				{
					TId = asphErrorInfo.TypeId,
					Value = asphErrorInfo.Value
				});
			}

			CustomAssetInfo blendPercentInfo = assetEntry.CustomAssetInfoProperties.FirstOrDefault(property => property.TypeId == CustomAssetInfoTypeCodeDelPolyBlend);
			if (blendPercentInfo != null && blendPercentInfo.Value.HasValue())
			{
				customAssetProperties.Add(new CustomAssetProperty
				{
					TId = blendPercentInfo.TypeId,
					Value = blendPercentInfo.Value
				});
			}

			return customAssetProperties;
		}

		/// <summary>
		/// Returns carry no volume. Bulk tanks report the filled volume of their reading. Other
		/// assets report a volume only when one was required during delivery. Every missing value
		/// becomes 0.
		/// </summary>
		private static decimal GetVolumeFor(AssetEntry assetEntry)
		{
			if (assetEntry.IsReturn)
			{
				return 0M;
			}

			if (assetEntry is BulkTankEntry bte)
			{
				return bte.VolumeReading?.VolumeFilled ?? 0M;
			}

			if (assetEntry.WasVolumeRequiredDuringDelivery)
			{
				return assetEntry.Volume?.Value ?? 0M;
			}

			return 0M;
		}

		/// <summary>
		/// Takes the same branches as GetVolumeFor, so the unit matches the volume sent, but yields
		/// null instead of 0 where nothing applies.
		/// </summary>
		private static int? GetVolumeUnitOfMeasureIdFor(AssetEntry assetEntry)
		{
			if (assetEntry.IsReturn)
			{
				return null;
			}

			if (assetEntry is BulkTankEntry bte)
			{
				return bte.VolumeUnitOfMeasure?.Id;
			}

			if (assetEntry.WasVolumeRequiredDuringDelivery)
			{
				return assetEntry.Volume?.UnitOfMeasure?.Id;
			}

			return null;
		}

		/// <summary>
		/// Each reason-code key may carry a product, hard-good product or owner flag, and any of
		/// them may be null. Only a DeliveryAction has reason codes; other subtypes give an empty
		/// list.
		/// </summary>
		private List<DifferenceReasonCodeData> MapReasonCodes(BaseDeliveryAction action)
		{
			if (action is DeliveryAction deliveryAction)
			{
				return deliveryAction.ReasonCodes.Select(reason =>
					new DifferenceReasonCodeData
					{
						ProductCodeTId = reason.Key.ProductCode?.Id,
						HardGoodProductCodeTId = reason.Key.HardGoodProductCode?.Id,
						ReasonCodeTId = reason.Value.Id,
						BillingCodeTId = reason.Key.OrderItemOwnerFlag?.Id
					}
				).ToList();
			}
			return [];
		}

		/// <summary>
		/// Looks up the repository on every call, which is once per tagged asset; an id the
		/// repository does not return gives a null billing code.
		/// </summary>
		private string GetBillingCode(int? orderItemOwnerFlagId)
		{
			if (orderItemOwnerFlagId == null)
			{
				return null;
			}

			OrderItemOwnerFlag flag = this.orderItemOwnerFlagRepository.Get(orderItemOwnerFlagId.Value);
			return flag?.AccountingCode;
		}

		/// <summary>
		/// The action's own origin location is used only when positive. A null or 0 value falls
		/// through to the session default, and 0 is used when that is also absent.
		/// </summary>
		public int GetOriginLocationId(BaseDeliveryAction action)
		{
			int? actionDataValue = action.GetActionData<int?>(ActionDataType.OriginLocationId);

			if (actionDataValue > 0)
			{
				return actionDataValue.Value;
			}

			return PreferencesManager.AuthenticationSession.DefaultLocationTId ?? 0;
		}

		/// <summary>
		/// Missing asset ids become 0, and a missing owner flag gives billing TId 0. Container and
		/// each not-scanned ProductCode must be non-null.
		/// </summary>
		private DeliveryContainer MapContainer(ContainerEntry containerEntry)
		{
			return new DeliveryContainer
			{
				TId = containerEntry.Container.Id,
				AssetId = containerEntry.AssetId.GetValueOrDefault(),
				ContainerAssets = containerEntry.AssetsInContainer.Select(ast => new DeliveryContainerAsset { TId = ast.AssetId.GetValueOrDefault() }).ToList(),
				ContainerNotScannedAssets = containerEntry.NotScannedAssetsInContainer
					.Select(ns => new DeliveryContainerNotScannedAsset
					{
						ProductCode = new ProductCodeExistsRequest { TId = ns.ProductCode.Id },
						BillingCode = new DeliveryBillingCode { TId = ns.OrderItemOwnerFlag?.Id ?? 0 },
						Quantity = ns.Quantity
					}).ToList(),
				ContainerHardGoods = containerEntry.HardGoodsInContainer
					.Select(hg => new DeliveryContainerHardGood
					{
						ProductCode = new() { TId = hg.HardGoodProductCodeId },
						OrderItemOwnerFlagId = hg.OrderItemOwnerFlagId,
						Quantity = hg.Quantity,
					}).ToList()
			};
		}

		/// <summary>
		/// A positive TId is sent alone. Otherwise a non-empty MId is sent together with the
		/// keyed-in flag. With neither, the customer is null.
		/// </summary>
		private DeliveryCustomerRequest ConvertHolder(Holder holder, bool keyedIn)
		{
			if (holder == null)
			{
				return null;
			}

			if (holder.TId > 0)
			{
				return new DeliveryCustomerRequest { TId = holder.TId };
			}

			if (holder.MId.HasValue())
			{
				return new DeliveryCustomerRequest { MId = holder.MId, MIdKeyedIn = keyedIn };
			}

			return null;
		}

		/// <summary>
		/// Only lines with a product code id appear here. A billing code is attached only for a
		/// positive owner flag id, so 0 or null gives none.
		/// </summary>
		private List<DeliveryAssetLineItemPrice> GetAssetLineItemPrices(IEnumerable<DeliveryLineItemPrice> lineItems)
		{
			return lineItems.Where(li => li.ProductCodeId != null).Select(li => new DeliveryAssetLineItemPrice
			{
				ProductCode = new ProductCodeExistsRequest { TId = li.ProductCodeId.Value },
				BillingCode = li.OrderItemOwnerFlagId > 0 ? new DeliveryBillingCode { TId = li.OrderItemOwnerFlagId.Value } : null,
				UnitOfMeasureId = li.UnitOfMeasureId,
				PricingQuantity = li.PricingQuantity,
				UnitPrice = li.UnitPrice,
				OriginalUnitPrice = li.OriginalUnitPrice,
				PreTaxTotal = li.PreTaxTotal,
				Tax = li.Tax,
				Currency = li.Currency
			}).ToList();
		}

		/// <summary>
		/// Same rules as GetAssetLineItemPrices, selected by hard-good product code id.
		/// </summary>
		private List<DeliveryHardGoodLineItemPrice> GetHardGoodLineItemPrices(IEnumerable<DeliveryLineItemPrice> lineItems)
		{
			return lineItems.Where(li => li.HardGoodProductCodeId != null).Select(li => new DeliveryHardGoodLineItemPrice
			{
				ProductCode = new() { TId = li.HardGoodProductCodeId.Value },
				BillingCode = li.OrderItemOwnerFlagId > 0 ? new DeliveryBillingCode { TId = li.OrderItemOwnerFlagId.Value } : null,
				UnitOfMeasureId = li.UnitOfMeasureId,
				PricingQuantity = li.PricingQuantity,
				UnitPrice = li.UnitPrice,
				OriginalUnitPrice = li.OriginalUnitPrice,
				PreTaxTotal = li.PreTaxTotal,
				Tax = li.Tax,
				Currency = li.Currency
			}).ToList();
		}

		/// <summary>
		/// Service lines are selected by service product code id and carry no billing code or unit
		/// of measure.
		/// </summary>
		private List<DeliveryServiceItemLineItemPrice> GetServiceLineItemPrices(IEnumerable<DeliveryLineItemPrice> lineItems)
		{
			return lineItems.Where(li => li.ServiceProductCodeId != null).Select(li => new DeliveryServiceItemLineItemPrice
			{
				ProductCode = new() { TId = li.ServiceProductCodeId.Value },
				PricingQuantity = li.PricingQuantity,
				UnitPrice = li.UnitPrice,
				OriginalUnitPrice = li.OriginalUnitPrice,
				PreTaxTotal = li.PreTaxTotal,
				Tax = li.Tax,
				Currency = li.Currency,
			}).ToList();
		}

		/// <summary>
		/// The currency is the first non-empty one found, while every line is summed whatever its
		/// currency. Example: lines of 10 plus 2 tax and 5 plus 1 tax give PreTaxTotal 15, Tax 3
		/// and Total 18.
		/// </summary>
		private DeliveryRecordPrice GetTotalPrice(List<DeliveryLineItemPrice> lineItems)
		{
			string isoCurrencySymbol = lineItems.Where(l => l.Currency.HasValue()).Select(l => l.Currency).FirstOrDefault();
			decimal totalPreTax = lineItems.Sum(l => l.PreTaxTotal);
			decimal totalTax = lineItems.Sum(l => l.Tax);

			return new DeliveryRecordPrice
			{
				PreTaxTotal = totalPreTax,
				Tax = totalTax,
				Total = totalPreTax + totalTax,
				Currency = isoCurrencySymbol
			};
		}

		/// <summary>
		/// Same flow as CreateDelivery for fill-for-customer records, with the post typed to
		/// RecordSyncResponse.
		/// </summary>
		public async Task CreateFillForCustomerRecord(FillForCustomerAction action)
		{
			FillForCustomer request = this.CreateFillForCustomerRecordRequest(action);

			await this.PostAndThrowIfError<RecordSyncResponse>(request, true, true);
		}

		/// <summary>
		/// A reduced form of the delivery request. Dates come straight from Started and Effective,
		/// without the device-config options. Tagged assets omit product codes, volumes and custom
		/// properties. LotNumber is always sent on the asset, whatever clientUsesRampLot says.
		/// </summary>
		public FillForCustomer CreateFillForCustomerRecordRequest(FillForCustomerAction action)
		{
			FillForCustomer request = new()
			{
				UserEntryStartDate = action.Started,
				UserEntryEndDate = action.Effective,
				Customer = this.ConvertHolder(action.Holder, action.KeyedInHolder),
				Assets = new FillForCustomerAssetCollection
				{
					Tagged = action.Assets.Select(ae => new HandoffTaggedAsset
					{
						Tag = this.ConvertToTag(ae.Tag),
						SerialNumber = ae.SerialNumber,
						TId = ae.AssetId > 0 ? ae.AssetId : null,
						TimeEntered = ae.EnteredAt,
						Direction = ae.IsShip ? AssetMovement.Ship : AssetMovement.Return,
						Geolocation = ae.Geolocation.ConvertForApi(),
						BillingCode = this.GetBillingCode(ae.OrderItemOwnerFlagId),
						LotNumber = ae.LotNumber,
					}).ToList(),
				},
				OrderNumberScannable = this.GetOrderNumberScannable(action),
				PONumber = new ScannableValue
				{
					Value = action.GetActionData<string>(ActionDataType.PurchaseOrder),
					EntryMethod = ValueEntryMethod.Manual,
				},
				OriginLocation = new FillForCustomerLocation
				{
					TId = this.GetOriginLocationId(action),
				},
				Notes = action.GetActionData<string>(ActionDataType.RecordNotes),
				Signature = new SignatureInformation
				{
					Image = action.SignatureData?.Bytes?.ToBase64String(),
					SignersName = action.SignersName
				},
				Truck = action.Truck.NullOr(t => new FillForCustomerTruck
				{
					TId = t.TId
				}),
				DynamicFormEntries = this.GetDynamicFormEntries(action),
				Geolocations = action.Geolocations.ConvertForApi(),
				ReceiptEmailAddress = action.ReceiptEmail,
				FormattedPrintContent = action.CachedFormattedPrintContent
			};

			return request;
		}

		/// <summary>
		/// Only the customer MId, order number and recipients are sent; there is no other action
		/// data.
		/// </summary>
		public async Task SendEmailDeliveryReceipt(EmailDeliveryReceiptAction action)
		{
			EmailDeliveryReceipt request = new()
			{
				CustomerMId = action.CustomerMId,
				OrderNumber = action.OrderNumber,
				EmailRecipients = action.EmailRecipients
			};

			await this.PostAndThrowIfError(request, true, true);
		}

		/// <summary>
		/// The lambda fetches the details and wraps them in an ApiResponse; any error handling is
		/// left to ExecuteApiAndWrapErrors.
		/// </summary>
		public async Task<ApiResponse<PendingOrderDeliveryDetailsResult>> GetPendingOrderDeliveryDetails(string orderNumber)
		{
			return await this.ExecuteApiAndWrapErrors(async () =>
			{
				PendingOrderDeliveryDetailsRequest request = new()
				{
					OrderNumber = orderNumber
				};

				PendingOrderDeliveryDetailsResult data = await this.GetAndThrowIfError<PendingOrderDeliveryDetailsResult>(request, true);

				return new ApiResponse<PendingOrderDeliveryDetailsResult> { Data = data };
			}, false);
		}

		static internal HardGood ConvertTo(HardGoodEntry hg, string lotNumber, decimal quantity, decimal? unknownLineItemNumber)
		{
			return new HardGood
			{
				OrderItemOwnerFlagId = hg.OrderItemOwnerFlagId,
				ProductCode = new() { TId = hg.HardGoodProductCodeId, MId = hg.HardGoodProductCode.Name },
				Quantity = quantity,
				Geolocation = hg.Geolocation.ConvertForApi(),
				LotNumber = lotNumber,
				LineNumber = hg.LineNumber > 0
					? hg.LineNumber
					: unknownLineItemNumber
			};

		}

		/// <summary>
		/// Each service item is sent with quantity 1; ResolutionCode and ServiceProductCode must be
		/// non-null.
		/// </summary>
		static internal RecordServiceItem ConvertTo(ServiceItemEntry si, decimal? unknownLineItemNumber)
		{
			return new RecordServiceItem
			{
				Geolocation = si.Geolocation.ConvertForApi(),
				LineNumber = si.LineNumber > 0
					? si.LineNumber
					: unknownLineItemNumber,
				Quantity = 1,
				ResolutionCodeId = si.ResolutionCode.Id,
				SerialNumber = si.SerialNumber,
				ServiceNotes = si.Notes,
				ServiceProductCodeId = si.ServiceProductCode.Id
			};

		}

		/// <summary>
		/// The single quantity goes to QuantityReturned for returns and to QuantityDelivered
		/// otherwise, and the other field is 0; a return of 3 gives 3 returned and 0 delivered.
		/// Null volumes give null Volumes.
		/// </summary>
		static internal DeliveryNotScannedAsset ConvertTo(NotScannedAssetEntry ns, string lotNumber, int quantity, List<Measurement> nsVolumes, decimal? unknownLineItemNumber)
		{
			return new DeliveryNotScannedAsset
			{
				ProductCode = new ProductCodeExistsRequest { TId = ns.ProductCode.Id },
				BillingCode = ns.OrderItemOwnerFlag?.AccountingCode,
				QuantityReturned = ns.IsReturn ? quantity : 0,
				QuantityDelivered = ns.IsReturn ? 0 : quantity,
				Geolocation = ns.Geolocation.ConvertForApi(),
				IsFullReturn = ns.IsFullReturn,
				LotNumber = lotNumber,
				LineNumber = ns.LineNumber >= 0 ? ns.LineNumber : unknownLineItemNumber,
				Volumes = nsVolumes?.Select(measurement => new DeliveryNotScannedVolume
				{
					Volume = measurement.Value,
					UnitOfMeasureId = measurement.UnitOfMeasure?.Id
				})
				.ToList()
			};
		}
	}
}
