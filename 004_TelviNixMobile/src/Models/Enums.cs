/*
 * Shared enumerations for models: asset use states, predefined use states, user types, vendor
 * receive modes, and the validation and mapping types for voice-entry fields. Only the first three
 * enums set explicit numbers. The rest count from zero in declaration order, so inserting a member
 * shifts every later value.
 */
namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Values jump from 2 to 118, so test for a member by name, not by numeric range.
    /// </summary>
    public enum UseStates
    {
        NoChange = 0,
        NotReadyForUse = 1,
        ReadyForUse = 2,
        FullComplaint = 118,
        Recall = 119,
        Blocked = 120,
        EmptyComplaint = 128
    }

    /// <summary>
    /// Use states that an edit of a never-filled asset checks before collecting its asset family.
    /// </summary>
    public enum PredefinedUseStates
    {
        /// <summary>
        /// Values 3 to 5 don't match any UseStates value, so the two enums never share a number.
        /// </summary>
        Default = 3,
        RejectedMobile = 4,
        PaymentReceived = 5
    }

    public enum UserType
    {
        NotSet = 0,
        ClientUser = 1,
        FotUser = 2,
        SuperUser = 3,
        LocationRestrictedClientUser = 4
    }

    public enum VendorReceiveTypes
    {
        Normal,
        GeneratedProductCode,
        NormalWithOnlineLookup,
        None,
        With,
        With_And_Without_PoNumbers
    }

    public enum VoiceEntryFieldValidationTypes
    {
        None,
        Date,
        DateMonthYear,
        DateWeekYear,
        Integer,
        Decimal,
        RawAlphaNumeric,
        KnownValues,
        SerialNumber
    }

    public enum VoiceEntryMappingType
    {
        NotSet,
        AlphaNumericInput,
        ListSelection
    }
}
