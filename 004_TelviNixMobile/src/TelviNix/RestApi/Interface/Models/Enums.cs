using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Models;

/// <summary>
/// Enum indicating the type of location where the asset was at a point in history
/// </summary>
public enum AssetHistoryResultLocationType
{
    /// <summary>
    /// Zero is Location, so an unset location type reads as Location.
    /// </summary>
    Location = 0,
    Customer = 1,
    Truck = 2
}

/// <summary>
/// An enum referring to the observed or prescribed data type being entered for a
/// custom asset property
/// </summary>
public enum AssetIntakeCustomAssetPropertyDataTypes
{
    /// <summary>
    /// Appropriate data type is not set.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Text values.
    /// </summary>
    String = 1,

    /// <summary>
    /// Whole numbers.
    /// </summary>
    Integer = 2,

    /// <summary>
    /// Time and dates.
    /// </summary>
    Date = 3,

    /// <summary>
    /// Values with decimal places.
    /// </summary>
    Decimal = 4,

    /// <summary>
    /// True / False values or checkbox state statuses.
    /// </summary>
    Boolean = 5, 

    /// <summary>
    /// Some type of value list, drop down list, or radio button selection options.
    /// User selected just one value.
    /// </summary>
    OptionList = 6,

    /// <summary>
    /// A date value (time is set to midnight) 
    /// </summary>
    DateOnly = 10
}

/// <summary>
/// The type of value entered for a custom record property.
/// </summary>
public enum AssetIntakeCustomRecordPropertyDataTypes
{
    /// <summary>
    /// The names and values match DynamicFormEntryType and
    /// MaintenanceCustomRecordPropertyDataTypes, so keep the three aligned.
    /// </summary>
    Text = 0,
    
    Signature = 1,

    Boolean = 2,
    
    DateTime = 3,
    
    SignatureBase64Png = 4
}

/// <summary>
/// An enum to report the available asset statuses reported by the API to consumers.
/// </summary>
public enum AssetResultAssetStatus
{
    /// <summary>
    /// An asset that is active.
    /// </summary>
    Active = 0,

    /// <summary>
    /// An asset that has been reported as missing.
    /// </summary>
    Lost = 1,

    /// <summary>
    /// An asset that has been reported as retired.
    /// </summary>
    Retired = 2,

    /// <summary>
    /// An asset that has been reported as scrapped or destroyed.
    /// </summary>
    Junk = 3,

    /// <summary>
    /// An asset that has been marked as merged with another asset,
    /// thus removing the value of this asset.
    /// </summary>
    Merged = 4
}

/// <summary>
/// Rule for how assets by customer are rolled up.
/// </summary>
public enum AssetsByCustomerRollUpTypes
{
    /// <summary>
    /// No roll up.
    /// </summary>
    None = 0,
    
    /// <summary>
    /// Add bill items together by bill
    /// </summary>
    BillsWithCustomer = 1,
    
    /// <summary>
    /// Add bill items together by department. 
    /// </summary>
    Department = 2
}

/// <summary>
/// Specification of the various types of documents in Reference Data available.
/// </summary>
public enum DocumentTypes
{
    InHouseCompanyAssets = 0,
    InHouseCustomerAssets = 1,
    MaintenanceAtCustomer = 2
}

/// <summary>
/// An enum referring to if an action was an internal fill or an external
/// fill.
/// </summary>
public enum FillActionFillTypes
{
    /// <summary>
    /// The values match FillResponseFillTypes, so a cast between the two keeps the meaning.
    /// </summary>
    Internal = 0,

    Vendor = 1
}

/// <summary>
/// An enum reporting the expected status of an asset being filled.
/// </summary>
public enum FillResponseAssetStatus
{
    /// <summary>
    /// Zero is Empty here, while TripDetailAssetProductCodeStatuses uses zero for Full, so the two
    /// cannot be converted by cast.
    /// </summary>
    Empty = 0,

    Full = 1
}

/// <summary>
/// An enum referring to if a fill was internal or done by a vendor.
/// </summary>
public enum FillResponseFillTypes
{
    /// <summary>
    /// This mirrors FillActionFillTypes value for value.
    /// </summary>
    Internal = 0,

    Vendor = 1
}

/// <summary>
/// An enum for the industry type.
/// </summary>
public enum IndustryType
{
    Gas = 0,
    
    Chemical = 1,
    
    Medical = 2,
    
    Construction = 3,
    
    Other = 4
}

/// <summary>
/// An enum for the type of label.
/// </summary>
public enum LabelType
{
    Lot = 0,
    
    AssetFamily = 1,
    
    Rack = 2
}

/// <summary>
/// An enum for a state that can be set when asking the system to locate an asset 
/// for the purposes of changing its status. 
/// </summary>
public enum LocateUseState
{
    /// <summary>
    /// The values are not contiguous: 3 to 7, 9 and 10 are not members. Code must not assume every
    /// integer from 0 to 11 is a valid state. Renumbering changes what the API receives.
    /// </summary>
    NoChange = 0,
    
    NotReadyForUse = 1,
    
    ReadyForUse = 2,
    
    EmptySorted = 8,
    
    Maintenance = 11
}

/// <summary>
/// An enum referring to the observed or prescribed data type being entered for a
/// custom maintenance asset property
/// </summary>
public enum MaintenanceCustomAssetPropertyDataTypes
{
    /// <summary>
    /// Appropriate data type is not set.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Text values.
    /// </summary>
    String = 1,

    /// <summary>
    /// Whole numbers.
    /// </summary>
    Integer = 2,

    /// <summary>
    /// Time and dates.
    /// </summary>
    Date = 3,

    /// <summary>
    /// Values with decimal places.
    /// </summary>
    Decimal = 4,

    /// <summary>
    /// True / False values or checkbox state statuses.
    /// </summary>
    Boolean = 5,

    /// <summary>
    /// Some type of value list, drop down list, or radio button selection options.
    /// User selected just one value.
    /// </summary>
    OptionList = 6,

    /// <summary>
    /// A date value (time is set to midnight) 
    /// </summary>
    DateOnly = 10
}

/// <summary>
/// The type of value entered for a custom maintenance record property.
/// </summary>
public enum MaintenanceCustomRecordPropertyDataTypes
{
    /// <summary>
    /// The names and values match DynamicFormEntryType and
    /// AssetIntakeCustomRecordPropertyDataTypes, so keep the three aligned.
    /// </summary>
    Text = 0,
    
    Signature = 1,

    Boolean = 2,
    
    DateTime = 3,
    
    SignatureBase64Png = 4
}

/// <summary>
/// Enum to represent status values
/// </summary>
public enum MaintenanceOrderStatusState
{
    /// <summary>
    /// An unset status reads as New.
    /// </summary>
    New = 0,
    InProgress = 1,
    Completed = 2
}

/// <summary>
/// Billing Method for a given deliver orderItem's asset once delivered.
/// </summary>
[DataContract(Namespace = "")]
public enum OrderDeliveryBillingMethod
{
    /// <summary>
    /// A delivery payment is billed separate from the Asset
    /// </summary>
    Separately = 0,

    /// <summary>
    /// A delivery payment is billed with the Asset.
    /// </summary>
    WithParent = 1
    
}

/// <summary>
/// An enum referring to the mechanisms of payment
/// for a Delivery.
/// </summary>
public enum PaymentTypes
{
    /// <summary>
    /// Zero is Cash, so a payment type left unset reads as Cash.
    /// </summary>
    Cash = 0,
    
    Check = 1
}

/// <summary>
/// An enum indicating the various types of reclassification activities that happen to an asset.
/// </summary>
public enum ReclassificationTypes
{
    /// <summary>
    /// When an asset is reclassified without having been filled
    /// </summary>
    Reclassification = 0,

    /// <summary>
    /// When an asset is filled
    /// </summary>
    Fill = 1,

    /// <summary>
    /// When an asset record is updated
    /// </summary>
    RecordUpdate = 2
}

/// <summary>
/// Zero is DoNotSend, so an unset value reads as DoNotSend rather than any address.
/// </summary>
public enum RentalBillActionMail
{
    DoNotSend = 0,
    SendToShipTo = 1,
    SendToBillTo = 2,
    SendToRemitTo = 3
}

/// <summary>
/// Zero is EmailAndOrFax, the combined method, while Email alone is 2 and Fax alone is 3.
/// </summary>
public enum RentalBillDeliveryMethod
{
    EmailAndOrFax = 0,
    PostalMail = 1,
    Email = 2,
    Fax = 3
}

/// <summary>
/// NotSet at zero is what an unassigned field holds. The numbers differ from OrderType and
/// ActivityType for the same names; for example, BranchTransfer is 3 here and 1 there.
/// </summary>
public enum SortContainerTypes
{
    NotSet = 0,
            
    Fill = 1,
            
    Delivery = 2,

    BranchTransfer = 3,

    Maintenance = 4
}

/// <summary>
/// Test method for a test.
/// </summary>
public enum TestMethods
{
    SingleAsset = 0,

    BatchOfAssets = 1
}

/// <summary>
/// Indicates when in the dispatch a test should be performed, either before
/// fill an asset or after filling an asset.
/// </summary>
public enum TestTimings
{
    /// <summary>
    /// PostFill is zero, so an unset timing reads as after the fill, not before.
    /// </summary>
    PostFill = 0,

    PreFill = 1
}

/// <summary>
/// An enum to reference the full or empty product code status of an asset on a trip.
/// </summary>
public enum TripDetailAssetProductCodeStatuses
{
    /// <summary>
    /// Zero is Full, so an unset status reads as Full, not Unresolved.
    /// </summary>
    Full = 0,

    Empty = 1,

    Unresolved = 2
}

/// <summary>
/// An enum to indicate if a trip is open or closed.
/// </summary>
public enum TripStatus
{
    /// <summary>
    /// An unset status reads as Open.
    /// </summary>
    Open = 0,

    Closed = 1
}

/// <summary>
/// An enum representing the different types of users of the system.
/// </summary>
public enum UserType
{
    /// <summary>
    /// Standard user logging in on main LogIn form.
    /// </summary>
    User = 0,
    
    /// <summary>
    /// Either Operator or TruckDriver logging in on the dispatch user screen.
    /// </summary>
    FollowOnUser = 1,
    
    /// <summary>
    /// TASuperUser logged in on dispatch user log in screen.
    /// </summary>
    TASuperUser = 2,
    
    /// <summary>
    /// Restricted Warehouse User.
    /// </summary>
    LocationRestrictedUser = 3,
    
    /// <summary>
    /// The user credentials entered were for the Super Admin User on main login screen
    /// </summary>
    TASuperAdmin = 4
}

/// <summary>
/// No member is 0, so an unassigned field of this type holds a value outside the named members
/// rather than Open.
/// </summary>
public enum WorkOrderRoutingStepStatus
{
    Open = 1,
    
    Completed = 2
}
