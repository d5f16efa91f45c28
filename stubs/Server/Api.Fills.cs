// Stand-in of the app's server: what fills need beside the fill records: racks (reserved, paused with their fill
// data, resumed, released), product lots and the ramp lots opened under them, lot numbers, lot labels and the
// fill work orders of a location.
using TelviNix.Mobile.Data.Tables;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Server;

public sealed partial class Api
{
    /// <summary>A ramp lot may open on the rack when the rack has none open for another asset family.</summary>
    public SuccessFailureResult Handle(ValidateFillRampLot request)
    {
        var open = OpenRampLot(request.RackTId);
        return open == null || open.AssetFamilyId == request.AssetFamily?.TId
            ? Success()
            : Failure($"Rack {Rack(request.RackTId).Rack} has the open lot {open.LotNumber} of another asset family.");
    }

    public SuccessFailureResult Handle(OpenFillRampLot request)
    {
        if (Handle(new ValidateFillRampLot { RackTId = request.RackTId, AssetFamily = request.AssetFamily }) is { IsValid: false } refused)
        {
            return refused;
        }

        var lot = Lot(request.LotNumber, create: true);
        lot.IsRampLot = true;
        lot.RackId = request.RackTId;
        lot.AssetFamilyId = request.AssetFamily?.TId;
        lot.IsOpen = true;
        return Success();
    }

    /// <summary>A ramp lot may close once a fill used it.</summary>
    public CloseFillRampLotResult Handle(ValidateCloseFillRampLot request)
    {
        var lot = Store.Lots.FirstOrDefault(l => l.LotNumber == request.LotNumber);
        return new CloseFillRampLotResult
        {
            IsValid = lot is { IsOpen: true },
            ErrorMessage = lot is { IsOpen: true } ? null : $"The lot {request.LotNumber} is not open."
        };
    }

    public SuccessFailureResult Handle(CloseFillRampLot request)
    {
        Lot(request.LotNumber, create: false).IsOpen = false;
        return Success();
    }

    /// <summary>
    /// A new ramp lot number for the rack, under the open product lot of the asset family at the user's location
    /// (a new product lot when there is none).
    /// </summary>
    public GenerateLotNumbersResult Handle(GenerateLotNumbers request)
    {
        var locationId = User.DefaultLocationId ?? 0;
        var prefix = Location(locationId)?.LotNumberId ?? "L";
        var productLot = Store.Lots.FirstOrDefault(l => !l.IsRampLot && l.IsOpen && l.LocationId == locationId && l.AssetFamilyId == request.AssetFamily?.TId);
        if (productLot == null)
        {
            productLot = Lot($"{prefix}{Store.NewId()}", create: true);
            productLot.AssetFamilyId = request.AssetFamily?.TId;
        }

        var rampLot = Lot($"{productLot.LotNumber}-{Store.Lots.Count(l => l.ParentLotNumber == productLot.LotNumber) + 1}", create: true);
        rampLot.IsRampLot = true;
        rampLot.ParentLotNumber = productLot.LotNumber;
        rampLot.RackId = request.RackTId;
        rampLot.AssetFamilyId = request.AssetFamily?.TId;
        return new GenerateLotNumbersResult { IsValid = true, RampLot = rampLot.LotNumber, ProductLot = productLot.LotNumber };
    }

    /// <summary>Reserves the rack for the user; a rack paused by a fill says so (its fill can be resumed).</summary>
    public ReserveRackResult Handle(ReserveRack request)
    {
        var rack = Rack(request.RackTId);
        if (rack.ReservedByUserId is { } user && user != User.Id)
        {
            return new ReserveRackResult { IsValid = false, ErrorMessage = $"Rack {rack.Rack} is in use by {UserName(user)}.", RackName = rack.Rack };
        }

        rack.ReservedByUserId = User.Id;
        rack.AssetFamilyId = request.AssetFamily?.TId ?? rack.AssetFamilyId;
        return new ReserveRackResult
        {
            IsValid = true,
            IsPaused = rack.PausedFillData != null,
            RackName = rack.Rack,
            AssetFamilyName = Store.AssetFamilies.FirstOrDefault(f => f.Id == rack.AssetFamilyId)?.Name,
            PauseTime = rack.PauseTime ?? default,
            PauseUser = rack.PausedByUserId.HasValue ? UserName(rack.PausedByUserId.Value) : null
        };
    }

    /// <summary>Keeps the fill in progress on the rack, to be resumed later (by any user).</summary>
    public SuccessFailureResult Handle(PauseRack request)
    {
        var rack = Rack(request.RackTId);
        rack.PausedFillData = request.SerializedFillData;
        rack.PausedByUserId = User.Id;
        rack.PauseTime = DateTime.UtcNow;
        rack.ReservedByUserId = null;
        return Success();
    }

    public ResumeRackResult Handle(ResumeRack request)
    {
        var rack = Rack(request.RackTId);
        var result = new ResumeRackResult { IsValid = rack.PausedFillData != null, SerializedFillData = rack.PausedFillData, ErrorMessage = rack.PausedFillData == null ? $"Rack {rack.Rack} has no paused fill." : null };
        rack.PausedFillData = null;
        rack.PausedByUserId = null;
        rack.PauseTime = null;
        rack.ReservedByUserId = User.Id;
        return result;
    }

    public SuccessFailureResult Handle(ReleaseRack request)
    {
        Rack(request.RackTId).ReservedByUserId = null;
        return Success();
    }

    /// <summary>The ramp lot of the previous rack may go on to the new one when that rack has no lot open.</summary>
    public RampLotReuseResult Handle(ValidateRampLotReuse request)
    {
        var reusable = OpenRampLot(request.PreviousRackId)?.AssetFamilyId == request.AssetFamily?.TId && OpenRampLot(request.NewRackId) == null;
        return new RampLotReuseResult { IsValid = true, LotReusable = reusable };
    }

    public QueryResult<ProductLotResult> Handle(OpenProductLots request) =>
        Rows<QueryResult<ProductLotResult>, ProductLotResult>(Store.Lots.Where(l => !l.IsRampLot && l.IsOpen && l.LocationId == request.LocationTId).Select(l => new ProductLotResult
        {
            Id = l.Id,
            LotNumber = l.LotNumber,
            AssetFamilyName = Store.AssetFamilies.FirstOrDefault(f => f.Id == l.AssetFamilyId)?.Name,
            CanBeClosed = Store.Lots.Where(r => r.ParentLotNumber == l.LotNumber).All(r => !r.IsOpen),
            CreatedByUser = l.CreatedBy,
            CreateDate = l.Created,
            RampLots = Store.Lots.Where(r => r.ParentLotNumber == l.LotNumber).Select(r => new RampLotResult { LotNumber = r.LotNumber, IsClosed = !r.IsOpen, CreatedByUser = r.CreatedBy }).ToList()
        }));

    public SuccessFailureResult Handle(CloseProductLot request)
    {
        var lot = Lot(request.LotNumber, create: false);
        if (Store.Lots.Any(r => r.ParentLotNumber == lot.LotNumber && r.IsOpen))
        {
            return Failure($"The lot {lot.LotNumber} has open ramp lots.");
        }

        lot.IsOpen = false;
        return Success();
    }

    public bool Handle(LotInUseRequest request) => Store.Lots.Any(l => l.LotNumber == request.LotNumber && l.InUse);

    /// <summary>The labels of the lot that the asset was last filled with.</summary>
    public LotLabelsResult Handle(LotLabelsForAssetRequest request)
    {
        var asset = AssetsByTag(request.AssetTag).FirstOrDefault() ?? throw NotFound("asset", request.AssetTag);
        return LotLabels(Store.Lots.FirstOrDefault(l => l.LotNumber == asset.LotNumber) ?? throw NotFound("lot of asset", request.AssetTag));
    }

    public LotLabelsResult Handle(LotLabelsForRampLotRequest request) => LotLabels(Lot(request.LotNumber, create: false));

    /// <summary>The lots that fills used, with the labels printed for them so far.</summary>
    public LotsForLabelPrintingResult Handle(LotsForLabelPrintingRequest request) => new()
    {
        Rows = Store.Lots.Where(l => l.InUse).Select(l => new PrintableLotResult
        {
            LotNumber = l.LotNumber,
            CreatedDate = l.Created,
            AssetFamilyTId = l.AssetFamilyId,
            RackTId = l.RackId,
            AssetQuantity = LotAssets(l).Count(),
            PrintedLabelQuantity = l.PrintedLabels
        }).ToList()
    };

    public object Handle(LotPrintedRequest request) => Printed(request, request.RampLot, request.PrintedProducts);

    public object Handle(LotReprintedRequest request) => Printed(request, request.RampLot, request.PrintedProducts);

    /// <summary>The fill of the asset: its lot, who filled it where, and the assets of each product code filled with it.</summary>
    public AllLotLabelsForFillResponse Handle(AllLotLabelsForFillRequest request)
    {
        var asset = AssetsByTag(request.AssetTag).FirstOrDefault() ?? throw NotFound("asset", request.AssetTag);
        var fill = Store.History.LastOrDefault(h => h.AssetId == asset.Id && h.ActionId == RecordActions[typeof(Fill)]);
        var lot = Store.Lots.FirstOrDefault(l => l.LotNumber == asset.LotNumber);
        if (fill == null || lot == null)
        {
            return new AllLotLabelsForFillResponse();
        }

        var filled = Store.History.Where(h => h.RecordId == fill.RecordId).Select(h => Asset(h.AssetId)).ToList();
        var record = Store.Records.First(r => r.Id == fill.RecordId);
        return new AllLotLabelsForFillResponse
        {
            LotNumber = lot.LotNumber,
            LotCreationDate = lot.Created,
            ProductionDate = fill.Date,
            AssetFamilyTId = lot.AssetFamilyId,
            FilledByUserName = UserName(record.UserId),
            LocationStr = Location(fill.LocationId ?? 0)?.Str,
            ProductCodeDetails = filled.GroupBy(a => a.ProductCodeId).Select(g => new LotLabelProductCodeDetails
            {
                ProductCodeId = g.Key,
                ProductCodeName = ProductCode(g.Key)?.Name,
                ProductDescription = ProductCode(g.Key)?.Description,
                ExpirationDate = DateTime.TryParse(g.First().ExpDate, out var expiration) ? expiration : lot.ExpirationDate ?? default,
                Volume = g.First().Volume ?? 0,
                VolumeUnitOfMeasure = Store.UnitOfMeasures.FirstOrDefault(u => u.Id == g.First().VolumeUnitOfMeasureId)?.Code,
                Assets = g.Select(a => new AssetReference { TId = a.Id, Tag = a.TrackNum, SerialNumber = a.CrossRef }).ToList()
            }).ToList()
        };
    }

    /// <summary>The location's fill work orders not yet filled, with what fills have filled of them.</summary>
    public QueryResult<WorkOrderReference> Handle(UnfulfilledWorkOrdersByLocation request) =>
        Rows<QueryResult<WorkOrderReference>, WorkOrderReference>(Store.WorkOrders
            .Where(w => w.LocationId == request.LocationTId && w.FilledQuantity < w.OrderedQuantity && (request.AssetFamilyTId == null || w.AssetFamilyId == null || w.AssetFamilyId == request.AssetFamilyTId))
            .OrderBy(w => w.Priority)
            .Select(w => new WorkOrderReference
            {
                TId = w.Id,
                OrderNumber = w.OrderNumber,
                ProductCode = ProductCodeReference(w.ProductCodeId),
                OrderedQuantity = w.OrderedQuantity,
                FilledQuantity = w.FilledQuantity,
                Priority = w.Priority,
                LotNumber = w.LotNumber,
                PlannedFulfillmentDate = w.PlannedFulfillmentDate ?? DateTime.Today.ToString("yyyy-MM-dd")
            }));

    private static SuccessFailureResult Success() => new() { IsValid = true };

    private static SuccessFailureResult Failure(string message) => new() { IsValid = false, ErrorMessage = message };

    private RackState Rack(int rackId)
    {
        var rack = Store.RackStates.FirstOrDefault(r => r.RackId == rackId);
        if (rack == null)
        {
            rack = new RackState { RackId = rackId, Rack = Store.Racks.FirstOrDefault(r => r.Id == rackId)?.Name ?? throw NotFound("rack", rackId) };
            Store.RackStates.Add(rack);
        }

        return rack;
    }

    private Lot OpenRampLot(int rackId) => Store.Lots.LastOrDefault(l => l.IsRampLot && l.IsOpen && l.RackId == rackId);

    /// <summary>The lot of the number: a new one, opened now by the user at their location, when asked to create it.</summary>
    private Lot Lot(string lotNumber, bool create)
    {
        var lot = Store.Lots.FirstOrDefault(l => l.LotNumber.Equals(lotNumber, StringComparison.OrdinalIgnoreCase));
        if (lot == null && create)
        {
            lot = new Lot { Id = Store.NewId(), LotNumber = lotNumber, LocationId = User.DefaultLocationId ?? 0, CreatedBy = $"{User.FirstName} {User.LastName}", Created = DateTime.UtcNow };
            Store.Lots.Add(lot);
        }

        return lot ?? throw NotFound("lot", lotNumber);
    }

    private LotLabelsResult LotLabels(Lot lot)
    {
        var assets = LotAssets(lot).ToList();
        var family = Store.AssetFamilies.FirstOrDefault(f => f.Id == lot.AssetFamilyId);
        var labels = assets.GroupBy(a => a.ProductCodeId).Select(g => new PrintableLabel
        {
            LabelType = LabelType.Lot,
            Description = ProductCode(g.Key)?.Description,
            AssetQuantity = g.Count(),
            PrintedQuantity = lot.PrintedLabels,
            LabelData = new LotLabelData
            {
                ProductCodeId = g.Key,
                ProductCodeName = ProductCode(g.Key)?.Name,
                ProductDescription = ProductCode(g.Key)?.Description,
                LotNumber = lot.LotNumber,
                LocationStr = Location(lot.LocationId)?.Str,
                ProductionDate = lot.Created,
                ExpirationDate = lot.ExpirationDate ?? default,
                Volume = g.First().Volume ?? 0,
                VolumeUnitOfMeasure = Store.UnitOfMeasures.FirstOrDefault(u => u.Id == g.First().VolumeUnitOfMeasureId)?.Code
            }
        }).ToList();
        if (family != null)
        {
            labels.Add(new PrintableLabel { LabelType = LabelType.AssetFamily, Description = family.Name, AssetQuantity = assets.Count, PrintedQuantity = lot.PrintedLabels });
        }

        if (lot.RackId.HasValue)
        {
            labels.Add(new PrintableLabel { LabelType = LabelType.Rack, Description = Store.Racks.FirstOrDefault(r => r.Id == lot.RackId)?.Name, AssetQuantity = assets.Count, PrintedQuantity = lot.PrintedLabels });
        }

        return new LotLabelsResult
        {
            LotNumber = lot.LotNumber,
            CreatedDate = lot.Created,
            IsRampLot = lot.IsRampLot,
            AssetFamilyDescription = family?.Description ?? family?.Name,
            RackName = Store.Racks.FirstOrDefault(r => r.Id == lot.RackId)?.Name,
            PrintableLabels = labels
        };
    }

    private object Printed(object request, string lotNumber, List<PrintedLotProduct> products)
    {
        Keep(request);
        Lot(lotNumber, create: false).PrintedLabels += products?.Sum(p => p.PrintQuantity) ?? 0;
        return null;
    }

    /// <summary>The lot's assets: those that carry its lot number.</summary>
    private IEnumerable<AssetTable> LotAssets(Lot lot) => Store.Assets.Where(a => a.LotNumber == lot.LotNumber);

    private string UserName(int userId) => Store.Users.FirstOrDefault(u => u.Id == userId) is { } user ? $"{user.FirstName} {user.LastName}" : null;
}
