/*
 * Lets the user split a product's lot-eligible quantity across lot numbers, then returns that
 * split with the product entry result. Initialization merges previously saved pairs and the
 * workflow's lot number list into one list, stored under "LotNumberQuantityPairs". The adapter
 * then calls back per lot, either with a step change or with a typed value. Both callbacks rewrite
 * that stored list and keep totalCount in step. Continuing is allowed only when the total equals
 * the required quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Models;
using System.Threading.Tasks;
using GT = TelviNix.Mobile.Extensions.DecimalExtensions;

namespace TelviNix.Mobile.UI.Controllers;

public class EnterLotQuantityController<T> : BaseSecondaryWorkflowController<IEnterLotQuantityAdapter, EnterLotQuantityController<T>> where T : ILotNumberCollectorOptions, new()
{
    /// <summary>
    /// Holds the options stored in the workflow when present, otherwise a default T. They supply
    /// the extra quantity from other line items and any prior lot assignments.
    /// </summary>
    private readonly ILotNumberCollectorOptions options;
    /// <summary>
    /// Running sum of all lot quantities. GetLines sets it, and each callback then adjusts it
    /// rather than re-summing the list.
    /// </summary>
    private decimal totalCount;
    private decimal lotQuantityRequired;
    private readonly DeviceConfig deviceConfig;

    public EnterLotQuantityController(IEnterLotQuantityAdapter adapter)
        : base(adapter)
    {
        T storedOptions = Workflow.GetData<T>(Workflow.WorkflowOptionsKey);
        options = storedOptions != null ? storedOptions : new T();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    protected async override Task InitializeAsync()
    {
        await base.InitializeAsync();

        ProductEntryResult result = Workflow.GetData<ProductEntryResult>("ProductEntryResult");
        // The target adds the quantity carried from other line items, and a null extra counts as
        // zero. For example, eligible 6 with 4 from other lines needs 10 allocated.
        lotQuantityRequired = result.LotEligibleQuantity + options.QuantityFromOtherLineItems.GetValueOrDefault();

        if (result.HardGoodEntry != null)
        {
            // Only hard goods pass the precision limit to the view, but SetLotQuantity checks the
            // same limit for every typed entry.
            Adapter.MaximumPrecisionAllowed = deviceConfig.MaxHardGoodQuantityPrecision;
        }

        // Prefers pairs already saved in this workflow, so revisiting keeps earlier edits. Falls
        // back to pairs passed in options, then to an empty list.
        List<LotNumberWithDecimalQuantity> lotNumberWithAssignedQuantity = Workflow.GetData<List<LotNumberWithDecimalQuantity>>("LotNumberQuantityPairs") ?? options.LotNumbersWithQuantity ?? new List<LotNumberWithDecimalQuantity>();

        // Each listed lot that has no pair yet is added with zero, so every lot gets a line while
        // existing quantities are kept.
        Workflow.GetData<List<string>>("LotNumberList")
            .Where((string ln) => !lotNumberWithAssignedQuantity.Select((LotNumberWithDecimalQuantity o) => o.LotNumber).Contains(ln))
            .ToList()
            .ForEach((string l) =>
            {
                lotNumberWithAssignedQuantity.Add(new LotNumberWithDecimalQuantity
                {
                    LotNumber = l,
                    Quantity = decimal.Zero
                });
            });

        Workflow.SetData("LotNumberQuantityPairs", lotNumberWithAssignedQuantity);
        Adapter.LotQuantityChanged = LotQuantityChanged;
        Adapter.SetLotQuantity = SetLotQuantity;
        // GetLines also sets totalCount, so it must run before CanContinue is computed on the next
        // line.
        Adapter.Lines = GetLines(lotNumberWithAssignedQuantity).ToList();
        Adapter.CanContinue = totalCount == lotQuantityRequired;
        Adapter.ViewTitle = LocalizableStrings.AllocateLotNumbersTitle;

        SetInstructions();
    }

    private void SetInstructions()
    {
        Adapter.Instructions = (options.QuantityFromOtherLineItems > decimal.Zero)
            ? LocalizableStrings.AllocateLotNumbersWithMultipleLineItems.FormatUsing(new object[] { GT.Normalize(lotQuantityRequired), GT.Normalize(options.QuantityFromOtherLineItems.Value) })
            : LocalizableStrings.AllocateLotNumbers.FormatUsing(new object[] { GT.Normalize(lotQuantityRequired) });
    }

    protected override object GetResult()
    {
        // Returns the same ProductEntryResult object held by the workflow, with the current pairs
        // attached.
        List<LotNumberWithDecimalQuantity> data = Workflow.GetData<List<LotNumberWithDecimalQuantity>>("LotNumberQuantityPairs");
        ProductEntryResult data2 = Workflow.GetData<ProductEntryResult>("ProductEntryResult");
        data2.LotNumberQuantities = data;
        return data2;
    }

    private IEnumerable<LotNumberProductCodeLine> GetLines(List<LotNumberWithDecimalQuantity> lotQuantityPair)
    {
        totalCount = lotQuantityPair.Sum((LotNumberWithDecimalQuantity ln) => ln.Quantity);
        return lotQuantityPair.Select((LotNumberWithDecimalQuantity lq) => new LotNumberProductCodeLine
        {
            LotNumber = lq.LotNumber,
            AssignedQuantity = lq.Quantity
        });
    }

    /// <summary>
    /// Applies a step of vector to one lot and returns the lot's resulting quantity for display.
    /// The step is clamped so the total never passes the required quantity and the lot never drops
    /// below zero. First throws when no pair matches lot.
    /// </summary>
    private decimal LotQuantityChanged(decimal vector, string lot)
    {
        List<LotNumberWithDecimalQuantity> data = Workflow.GetData<List<LotNumberWithDecimalQuantity>>("LotNumberQuantityPairs");
        LotNumberWithDecimalQuantity lotQuantityPair = data.First((LotNumberWithDecimalQuantity l) => l.LotNumber == lot);

        if (!lot.HasValue())
        {
            return lotQuantityPair.Quantity;
        }
        if (vector > decimal.Zero && totalCount + vector > lotQuantityRequired || vector < decimal.Zero && lotQuantityPair.Quantity + vector < decimal.Zero)
        {
            if (vector > decimal.Zero && lotQuantityPair.Quantity != totalCount + vector)
            {
                // Caps the step at what is still unallocated: with required 10, total 8 and step
                // 5, the step becomes 2. A negative remainder means the lots are already
                // over-allocated, so nothing changes.
                vector = lotQuantityRequired - totalCount;
                if (vector < decimal.Zero)
                {
                    return lotQuantityPair.Quantity;
                }
            }
            else if (vector < decimal.Zero && lotQuantityPair.Quantity > decimal.Zero)
            {
                // A decrease past zero removes only what the lot holds: quantity 3 with step -5
                // becomes a step of -3.
                vector = lotQuantityPair.Quantity * decimal.MinusOne;
            }
            else
            {
                return lotQuantityPair.Quantity;
            }
        }
        totalCount += vector;
        data.First((LotNumberWithDecimalQuantity l) => l.LotNumber == lotQuantityPair.LotNumber).Quantity = lotQuantityPair.Quantity + vector;
        Workflow.SetData("LotNumberQuantityPairs", data);
        SetInstructions();
        Adapter.CanContinue = totalCount == lotQuantityRequired;
        return data.First((LotNumberWithDecimalQuantity l) => l.LotNumber == lotQuantityPair.LotNumber).Quantity;
    }

    /// <summary>
    /// Sets one lot to a typed value. The total is rebuilt from the other lots plus this value, so
    /// it can exceed the requirement and simply keep Continue off. For example, other lots 4 plus 7
    /// against a requirement of 10 gives 11.
    /// </summary>
    private decimal SetLotQuantity(decimal value, string lot)
    {
        // Without a workflow there is nothing to update, so the typed value is echoed back.
        if (Workflow == null)
        {
            return value;
        }
        List<LotNumberWithDecimalQuantity> data = Workflow.GetData<List<LotNumberWithDecimalQuantity>>("LotNumberQuantityPairs");
        LotNumberWithDecimalQuantity lotQuantityPair = data.First((LotNumberWithDecimalQuantity l) => l.LotNumber == lot);

        // A typed quantity with too many decimals blocks Continue and leaves the entry
        // unchanged.
        if (!value.IsWithinPrecision(deviceConfig.MaxHardGoodQuantityPrecision))
        {
            Adapter.CanContinue = false;
            return lotQuantityPair.Quantity;
        }

        if (!lot.HasValue())
        {
            return lotQuantityPair.Quantity;
        }
        decimal otherLotsTotal = data.Where((LotNumberWithDecimalQuantity l) => l.LotNumber != lot).Sum((LotNumberWithDecimalQuantity c) => c.Quantity);
        if (value < decimal.Zero && lotQuantityPair.Quantity + value < decimal.Zero)
        {
            value = decimal.Zero;
        }
        totalCount = value + otherLotsTotal;
        data.First((LotNumberWithDecimalQuantity l) => l.LotNumber == lotQuantityPair.LotNumber).Quantity = value;
        Workflow.SetData("LotNumberQuantityPairs", data);
        SetInstructions();
        Adapter.CanContinue = totalCount == lotQuantityRequired;
        return data.First((LotNumberWithDecimalQuantity l) => l.LotNumber == lotQuantityPair.LotNumber).Quantity;
    }
}
