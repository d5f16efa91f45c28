/*
 * Turns a scanned lot number, optionally paired with a product code name, into a delivery entry on
 * the current delivery action. ProcessLotNumberScan first collects lot-to-product mappings from
 * the action's temporary data and from the repository. With mappings it applies one, through a
 * menu when there are several. Otherwise it asks the user to confirm, runs a caller-supplied
 * secondary workflow to choose a line item and records a new temporary mapping. Both paths end in
 * AddEntryToOrderLine, which resolves the order line and calls AddEntry to add or merge an asset
 * or hard-good entry and raise the lot quantity kept in action data. Mutable state lives on the
 * current DeliveryAction, and the caller's delegates show menus, confirm, report the added entry
 * and notify the user.
 */
using Microsoft.Recognizers.Text;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class LotNumberScanEntryService
{
    private readonly ProductCodeRepository productCodeRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    private readonly DeliveryLotProductCodeMappingRepository deliveryLotProductCodeMappingRepository;
    private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;

    /// <summary>
    /// Every member goes through this property. The as cast yields null when the current action is
    /// not a DeliveryAction, so the service is only usable while a delivery is current.
    /// </summary>
    private DeliveryAction DeliveryAction => AppData.CurrentAction as DeliveryAction;

    private string TripNumber => this.DeliveryAction.Order.TripNumber;

    /// <summary>
    /// Evaluated afresh on each access and copied to an array, so each read reflects the order's
    /// line items at that moment.
    /// </summary>
    private IEnumerable<OrderLineItem> LineItems => this.DeliveryAction.GetLineItems(this.DeliveryAction.Order).ToArray();

    /// <summary>
    /// Falls back to a new empty list when no temporary mappings are stored. That list is only kept
    /// once SetActionData is called with it, as ProcessNotMapped does.
    /// </summary>
    private List<DeliveryLotProductCodeMapping> DeliveryActionMappings
        => this.DeliveryAction.GetActionData<List<DeliveryLotProductCodeMapping>>(ActionDataType.TempDeliveryLotProductCodeMapping) ?? new List<DeliveryLotProductCodeMapping>();

    public LotNumberScanEntryService(
        ProductCodeRepository productCodeRepository,
        HardGoodProductCodeRepository hardGoodProductCodeRepository,
        DeliveryLotProductCodeMappingRepository deliveryLotProductCodeMappingRepository,
        OrderItemOwnerFlagRepository orderItemOwnerFlagRepository)

    {
        this.productCodeRepository = productCodeRepository;
        this.hardGoodProductCodeRepository = hardGoodProductCodeRepository;
        this.deliveryLotProductCodeMappingRepository = deliveryLotProductCodeMappingRepository;
        this.orderItemOwnerFlagRepository = orderItemOwnerFlagRepository;

    }

    /// <summary>
    /// Handles one scan. An empty productCode widens the lookup to every mapping for the lot on
    /// this trip. Menu options run their work only when the user picks one, so this task can
    /// complete before any entry has been added.
    /// </summary>
    public async Task ProcessLotNumberScan(
        Action<string, List<MenuOption>> showMenuAction, 
        Action<string, string> postAddAction,
        Action<bool> notifyUserAction, 
        Func<Task<OrderLineItem>> startSecondaryWorkflowFunc,
        Func<string, string, string, string, Task<bool>> confirmAsyncFunc, 
        string lotNumber, 
        string productCode)
    {
        var mappings = GetMappingsForLotProductCode(lotNumber, productCode);

        if (mappings.Any())
        {
            this.ProcessMapped(mappings, showMenuAction, postAddAction, notifyUserAction, lotNumber);
        }
        else
        {
            await this.ProcessNotMapped(showMenuAction, postAddAction, notifyUserAction, startSecondaryWorkflowFunc,
                confirmAsyncFunc, TripNumber, lotNumber, productCode);
        }
    }

    /// <summary>
    /// Called only with a non-empty list. Several mappings become a menu labelled with product
    /// names, and a single mapping is applied at once. lineNumber is passed on unchanged to
    /// AddEntryToOrderLine, where null means no line filter.
    /// </summary>
    private void ProcessMapped(
        List<DeliveryLotProductCodeMapping> mappings, 
        Action<string, List<MenuOption>> showMenuAction,
        Action<string, string> postAddAction, 
        Action<bool> notifyUserAction, 
        string lotNumber,
        decimal? lineNumber = null)
    {
        if (mappings.Count > 1)
        {
            showMenuAction(LocalizableStrings.ViewTitleSelectProductCode,
                mappings
                    .Select(mapping =>
                    {
                        // The label falls back to the localized Unknown when the mapping has
                        // neither id. A product code id takes precedence over a hard-good id, and
                        // hard goods get a prefix so the two kinds can be told apart in the menu.
                        var productName = LocalizableStrings.Unknown;
                        if (mapping.ProductCodeId.HasValue)
                        {
                            productName = this.productCodeRepository.Get(mapping.ProductCodeId.Value).Name;
                        }
                        else if (mapping.HardGoodProductCodeId.HasValue)
                        {
                            productName = LocalizableStrings.Hardgood + " - " +
                                          this.hardGoodProductCodeRepository.Get(mapping.HardGoodProductCodeId.Value)
                                              .Name;
                        }

                        // A null Name becomes an empty label. The option's action captures this
                        // mapping and runs only when the option is selected.
                        return new MenuOption(productName ?? string.Empty,
                            () =>
                            {
                                this.AddEntryToOrderLine(mapping, showMenuAction, postAddAction,
                                    notifyUserAction, lotNumber, lineNumber);
                            });
                    }).ToList());
        }
        else if (mappings.Count == 1)
        {
            this.AddEntryToOrderLine(mappings.First(), showMenuAction, postAddAction, notifyUserAction, lotNumber,
                lineNumber);
        }
    }

    /// <summary>
    /// Runs when no mapping exists for the scan. Nothing is added if the user answers No or the
    /// secondary workflow returns null, and in neither case is notifyUserAction called.
    /// </summary>
    private async Task ProcessNotMapped(
        Action<string, List<MenuOption>> showMenuAction,
        Action<string, string> postAddAction,
        Action<bool> notifyUserAction,
        Func<Task<OrderLineItem>> startSecondaryWorkflowFunc,
        Func<string, string, string, string, Task<bool>> confirmAsyncFunc,
        string tripNumber,
        string lotNumber,
        string productCodeName)
    {
        // The message names the product only when a product code name was scanned.
        var confirmMessage = productCodeName.DoesNotHaveValue()
            ? LocalizableStrings.ProductCodeLotNumberCombinationNotFoundMessage.FormatUsing(lotNumber, tripNumber)
            : LocalizableStrings.ProductCodeLotNumberProductCombinationNotFoundMessage.FormatUsing(lotNumber, tripNumber,
                productCodeName);

        if (await confirmAsyncFunc(LocalizableStrings.ProductCodeLotNumberCombinationNotFoundTitle, 
            confirmMessage, LocalizableStrings.Yes, LocalizableStrings.No))
        {
            // The scanned name is resolved both as an active product code and as the first
            // hard-good search hit. Both results are written to action data before the secondary
            // workflow starts, so that workflow can read them. Either result is null when no name
            // was scanned or nothing matches.
            var productCode = productCodeName.HasValue() ? this.productCodeRepository.GetByName(productCodeName, ProductSearchTypes.ActiveProductCodes) : null;
            this.DeliveryAction.SetActionData(ActionDataType.ProductCode, productCode);

            var hardGoodProductCode = productCodeName.HasValue()
                ? this.hardGoodProductCodeRepository.SearchHardGoodProductCodes(productCodeName).FirstOrDefault()
                : null;
            this.DeliveryAction.SetActionData(ActionDataType.HardGoodProductCode, hardGoodProductCode);
            
            var lineItem = await startSecondaryWorkflowFunc();

            if (lineItem != null)
            {
                // The new mapping takes its product from the line item the workflow returned: hard
                // goods set HardGoodProductCodeId, and asset lines set ProductCodeId.
                var mapping = new DeliveryLotProductCodeMapping
                {
                    LotNumber = lotNumber,
                    TripNumber = TripNumber
                };
                if (lineItem.IsHardGoodsLineItem)
                {
                    mapping.HardGoodProductCodeId = lineItem.HardGoodProductCode.Id;
                    mapping.MappingType = DeliveryLotProductCodeMappingType.HardGoodProductCode;
                }
                else if (lineItem.IsAssetLineItem)
                {
                    mapping.ProductCodeId = lineItem.ProductCode.Id;
                    mapping.MappingType = DeliveryLotProductCodeMappingType.ProductCode;
                }

                // The mapping is stored only in the action's temporary mappings, not in the
                // repository, so later scans of the same lot during this action find it through
                // DeliveryActionMappings.
                var addMappings = this.DeliveryActionMappings;
                addMappings.Add(mapping);
                this.DeliveryAction.SetActionData(ActionDataType.TempDeliveryLotProductCodeMapping, addMappings);

                // Passing the chosen line's number restricts AddEntryToOrderLine to that line when
                // it is one of the product's lines.
                this.AddEntryToOrderLine(mapping, showMenuAction, postAddAction, notifyUserAction, lotNumber, lineItem.LineNumber);
            }
        }
    }

    /// <summary>
    /// Decides which order line the entry belongs to. Candidates are the line items whose product
    /// matches the mapping, and a mapping without an id matches lines that have no product of that
    /// kind. A null mapping, or a mapping type other than the two handled, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void AddEntryToOrderLine(
        DeliveryLotProductCodeMapping mapping,
        Action<string, List<MenuOption>> showMenuAction,
        Action<string, string> postAddAction,
        Action<bool> notifyUserAction,
        string lotNumber,
        decimal? lineNumber)
    {
        var productCodeId = mapping?.ProductCodeId;
        var hardGoodProductCodeId = mapping?.HardGoodProductCodeId;

        var lineNumbersForProduct = (mapping?.MappingType switch
            {
                DeliveryLotProductCodeMappingType.ProductCode => this.LineItems
                    .Where(li =>
                    {
                        if (productCodeId.HasValue)
                        {
                            return li.ProductCode?.Id == productCodeId;
                        }

                        return li.ProductCode == null;
                    })
                    .Select(li => li.LineNumber),
                DeliveryLotProductCodeMappingType.HardGoodProductCode => LineItems
                    .Where(li =>
                    {
                        if (hardGoodProductCodeId.HasValue)
                        {
                            return li.HardGoodProductCode?.Id == hardGoodProductCodeId;
                        }

                        return li.HardGoodProductCode == null;
                    })
                    .Select(li => li.LineNumber),
                _ => throw new ArgumentOutOfRangeException()
            }).ToArray();

        // A supplied line number other than -1 narrows the candidates to that line. If it matches
        // none, the list becomes empty and the entry goes to line -1. For example, candidates {1,
        // 3} with lineNumber 2 leave an empty list.
        if (lineNumbersForProduct.Any() && lineNumber.HasValue && lineNumber != decimal.MinusOne)
        {
            lineNumbersForProduct = lineNumbersForProduct.Where(ln => ln == lineNumber.Value).ToArray();
        }

        // With no matching line, the entry is added under line number -1, the same value this
        // method treats as "no line" when filtering.
        if (lineNumbersForProduct.None())
        {
            var (idKey, productDetail) = this.AddEntry(decimal.MinusOne, mapping, lotNumber);
            postAddAction(idKey, productDetail);
            notifyUserAction(true);
        }
        else if (lineNumbersForProduct.Length == 1)
        {
            var (idKey, productDetail) = this.AddEntry(lineNumbersForProduct.First(), mapping, lotNumber);
            postAddAction(idKey, productDetail);
            notifyUserAction(true);
        }
        else if (lineNumbersForProduct.Length > 1)
        {
            // Asset names are looked up among active product codes only, so the name can be null
            // and the menu title is then formatted with null.
            var productName = string.Empty;
            if (productCodeId.HasValue)
            {
                productName = this.productCodeRepository
                    .GetByIdForSearchType(productCodeId.Value, ProductSearchTypes.ActiveProductCodes)?.Name;
            }
            else if (hardGoodProductCodeId.HasValue)
            {
                productName = this.hardGoodProductCodeRepository.Get(hardGoodProductCodeId.Value)?.Name;
            }

            showMenuAction(
                LocalizableStrings.SelectLineNumber.FormatUsing(productName),
                lineNumbersForProduct.OrderBy(ln => ln)
                    .Select(ln => new MenuOption($"{LocalizableStrings.LineLabel} {ln}", () =>
                    {
                        var (idKey, productDetail) = this.AddEntry(ln, mapping, lotNumber);
                        postAddAction(idKey, productDetail);
                        notifyUserAction(true);
                    })).ToList());
        }
    }
    
    /// <summary>
    /// Adds one unit of the mapping's product at lineNumber and returns a pair for postAddAction.
    /// The first item is the total quantity of the merged entry as text, and the second is the lot
    /// number and the product name separated by a newline. It throws when the mapping lacks the id
    /// its type requires.
    /// </summary>
    private (string idKey, string productDetail) AddEntry(
        decimal lineNumber, 
        DeliveryLotProductCodeMapping map, 
        string lotNumber)
    {
        switch (map.MappingType)
        {
            case DeliveryLotProductCodeMappingType.ProductCode:
            {
                if (!map.ProductCodeId.HasValue)
                {
                    throw new ArgumentNullException("ProductCodeId");
                }
                
                // The owner flag starts as the repository default. It is replaced by the flag of
                // the first order line with the same product code, whatever that line's number is.
                var owner = this.orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
                var assetForLine = this.LineItems?.FirstOrDefault(li => li.ProductCode?.Id == map.ProductCodeId);
                if (assetForLine != null)
                {
                    owner = assetForLine.OrderItemOwnerFlag;
                }

                var assetProductCode = this.productCodeRepository.Get(map.ProductCodeId.Value);
                var entry = new NotScannedAssetEntry
                {
                    LineNumber = lineNumber,
                    Quantity = 1,
                    OrderItemOwnerFlag = owner,
                    IsShip = true,
                    ProductCode = assetProductCode,
                    EnteredAt = DateTime.UtcNow
                };

                // Merges with an existing matching entry when there is one, so idKey holds the
                // total after this scan, for example 3 after the third identical scan.
                var idKey = this.AddNotScannedEntry(entry);

                // Lot quantities are tracked only when a lot number was scanned. The entry itself
                // is added either way.
                if (lotNumber.HasValue())
                {
                    this.MutateLotActionState(ActionDataType.DeliveryNsLotNumbersWithQuantity, null,
                        assetProductCode, owner?.Id, lineNumber, lotNumber);
                }

                return (idKey.ToString(), lotNumber + " \n " + assetProductCode.Name);
            }
            case DeliveryLotProductCodeMappingType.HardGoodProductCode:
            {
                if (!map.HardGoodProductCodeId.HasValue)
                {
                    throw new ArgumentNullException("ProductCodeId");
                }
                
                // Same owner rule as for assets: the default flag, unless an order line carries
                // this hard-good code.
                var owner = this.orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
                var hardGoodForLine =
                    this.LineItems?.FirstOrDefault(li => li.HardGoodProductCode?.Id == map.HardGoodProductCodeId);
                if (hardGoodForLine != null)
                {
                    owner = hardGoodForLine.OrderItemOwnerFlag;
                }

                var productCode = this.hardGoodProductCodeRepository.Get(map.HardGoodProductCodeId.Value);
                var entry = new HardGoodEntry
                {
                    Quantity = decimal.One,
                    LineNumber = lineNumber,
                    HardGoodProductCode = productCode,
                    OrderItemOwnerFlagId = owner?.Id
                };

                // Returns the merged quantity, so it includes earlier scans with the same code,
                // owner and line.
                var quantity = this.AddHardGoodEntry(entry);

                if (lotNumber.HasValue())
                {
                    this.MutateLotActionState(ActionDataType.DeliveryHardGoodLotNumbersWithQuantity, productCode,
                        null,
                        owner?.Id, lineNumber, lotNumber);
                }

                return (quantity.Normalize(), lotNumber + " \n " + productCode.Name);
            }
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// The merge key is hard-good code, owner flag id and line number. SingleOrDefault throws if
    /// more than one existing entry matches, so the merge depends on there being at most one entry
    /// per key. This method keeps that rule by adding an entry only when none matches. A new entry
    /// reports one, which equals the Quantity that AddEntry sets.
    /// </summary>
    private decimal AddHardGoodEntry(HardGoodEntry entry)
    {
        var existingHardGood = this.DeliveryAction.HardGoods.SingleOrDefault(hg =>
            hg.HardGoodProductCodeId == entry.HardGoodProductCodeId &&
            hg.OrderItemOwnerFlagId == entry.OrderItemOwnerFlagId &&
            hg.LineNumber == entry.LineNumber);
        if (existingHardGood != null)
        {
            existingHardGood.Quantity += entry.Quantity;
            return existingHardGood.Quantity;
        }
        else
        {
            this.DeliveryAction.AddHardGood(entry);
            return decimal.One;
        }
    }

    /// <summary>
    /// Follows the same merge pattern as AddHardGoodEntry, with IsShip and IsFullReturn added to
    /// the key. Owners are compared by id, so two entries with null owner flags count as the same
    /// owner.
    /// </summary>
    private int AddNotScannedEntry(NotScannedAssetEntry entry)
    {
        // Look in current delivery action for a similar not scanned asset entry.
        var existingEntry = this.DeliveryAction.NotScannedAssets.SingleOrDefault(ns =>
            ns.ProductCode.Id == entry.ProductCode.Id &&
            ns.OrderItemOwnerFlag?.Id == entry.OrderItemOwnerFlag?.Id &&
            ns.LineNumber == entry.LineNumber &&
            ns.IsShip == entry.IsShip &&
            ns.IsFullReturn == entry.IsFullReturn);

        // If it does exist, update the quantity and return the new quantity
        if (existingEntry != null)
        {
            existingEntry.Quantity += entry.Quantity;
            return existingEntry.Quantity;
        }

        // If it doesn't exist: add the entry to the delivery action and return the quantity.
        this.DeliveryAction.AddNotScannedAsset(entry);
        // Returning 1 matches the Quantity of 1 that AddEntry sets on new entries.
        return 1;
    }

    /// <summary>
    /// Combines temporary mappings for the lot with stored ones for this trip. With a product code
    /// name, temporary mappings are narrowed to whichever ids the name resolved to, and to either
    /// id when both resolve. If neither resolves, they stay unfiltered and the repository query
    /// receives two null ids. Concat does not remove duplicates between the two sources, and the
    /// deferred chain is materialized once by ToList.
    /// </summary>
    private List<DeliveryLotProductCodeMapping> GetMappingsForLotProductCode(string lotNumber, string productCode)
    {
        var lotMappings = this.DeliveryActionMappings
            .Where(m => m.LotNumber == lotNumber);

        if (productCode.HasValue())
        {
            var productCodeId = this.productCodeRepository.GetByName(productCode, ProductSearchTypes.ActiveProductCodes)?.Id;
            var hardGoodProductCodeId = this.hardGoodProductCodeRepository.SearchHardGoodProductCodes(productCode).FirstOrDefault()?.Id;

            if (productCodeId.HasValue && hardGoodProductCodeId.DoesNotHaveValue())
            {
                lotMappings = lotMappings.Where(m => m.ProductCodeId == productCodeId.Value);
            }
            else if (productCodeId.DoesNotHaveValue() && hardGoodProductCodeId.HasValue)
            {
                lotMappings = lotMappings.Where(m => m.HardGoodProductCodeId == hardGoodProductCodeId.Value);
            }
            else if (productCodeId.HasValue)
            {
                lotMappings = lotMappings.Where(
                    m => m.ProductCodeId == productCodeId.Value || m.HardGoodProductCodeId == hardGoodProductCodeId.Value);
            }
            
            lotMappings = lotMappings.Concat(this.deliveryLotProductCodeMappingRepository.GetByTripLotNumberProductCode(
                this.TripNumber, lotNumber, productCodeId, hardGoodProductCodeId));
        }
        else
        {
            lotMappings = lotMappings.Concat(this.deliveryLotProductCodeMappingRepository.GetByTripLotNumber(this.TripNumber, lotNumber));
        }

        return lotMappings.ToList();
    }

    /// <summary>
    /// Records one more unit of lotNumber against the line keyed by product, owner flag id and line
    /// number in the given action data list. A non-null hardGoodProductCode selects the hard-good
    /// branch, and otherwise assetProductCode is used. All lines under the key are removed and the
    /// single updated line is re-added at the end. The list is then written back to action data,
    /// leaving one line per key.
    /// </summary>
    private void MutateLotActionState(
        ActionDataType.ActionDataIndex<List<OrderLineItem>> actionDataType,
        HardGoodProductCode hardGoodProductCode,
        ProductCode assetProductCode,
        int? ownershipFlagId,
        decimal lineNumber,
        string lotNumber)
    {
        OrderLineItem line;
        var lines = this.DeliveryAction.GetActionData(actionDataType);
        if (hardGoodProductCode != null)
        {
            // Ids are read without null checks, so every line in the hard-good list needs a
            // HardGoodProductCode, and every line in the asset list needs a ProductCode.
            line = lines.FirstOrDefault(li =>
                       li.HardGoodProductCode.Id == hardGoodProductCode.Id &&
                       li.OrderItemOwnerFlag?.Id == ownershipFlagId &&
                       li.LineNumber == lineNumber)
                   ?? new OrderLineItem
                   {
                       OrderItemOwnerFlag = ownershipFlagId.NullOr(o => new OrderItemOwnerFlag { Id = o }),
                       LineNumber = lineNumber,
                       HardGoodProductCode = hardGoodProductCode
                   };

            this.IncrementLotNumberQuantity(line, lotNumber);

            lines.RemoveAll(li =>
                li.HardGoodProductCode.Id == hardGoodProductCode.Id &&
                li.OrderItemOwnerFlag?.Id == ownershipFlagId &&
                li.LineNumber == lineNumber);

            lines.Add(line);
        }
        else
        {
            line = lines.FirstOrDefault(li =>
                li.ProductCode.Id == assetProductCode.Id && 
                li.OrderItemOwnerFlag?.Id == ownershipFlagId && 
                li.LineNumber == lineNumber)
                   ?? new OrderLineItem
                   {
                       OrderItemOwnerFlag = ownershipFlagId.NullOr(o => new OrderItemOwnerFlag { Id = o }),
                       LineNumber = lineNumber,
                       ProductCode = assetProductCode
                   };

            this.IncrementLotNumberQuantity(line, lotNumber);

            lines.RemoveAll(li =>
                li.ProductCode.Id == assetProductCode.Id && 
                li.OrderItemOwnerFlag?.Id == ownershipFlagId &&
                li.LineNumber == lineNumber);

            lines.Add(line);
        }

        this.DeliveryAction.SetActionData(actionDataType, lines);
    }

    /// <summary>
    /// Finds the lot's entry in the line's list, or creates and appends one, then adds one to its
    /// Quantity. Scanning lot A twice on the same line leaves a single entry for A, raised by two.
    /// </summary>
    private void IncrementLotNumberQuantity(OrderLineItem line, string lotNumber)
    {
        line.LotNumbers ??= new List<LotNumberWithDecimalQuantity>();

        var lotNumberWithDecimalQuantity = line.LotNumbers
                                               .FirstOrDefault(l => l.LotNumber == lotNumber)
                                           ?? new LotNumberWithDecimalQuantity
                                           {
                                               LotNumber = lotNumber
                                           };

        if (!line.LotNumbers.Contains(lotNumberWithDecimalQuantity))
        {
            line.LotNumbers.Add(lotNumberWithDecimalQuantity);
        }

        lotNumberWithDecimalQuantity.Quantity++;
    }
}
