using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models.Resolvers
{
    /// <summary>
    /// Provides various tools for extracting custom asset info values from assets, based on specific criteria.
    /// </summary>
    public class CustomAssetInfoResolver
    {
        private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;

        /// <summary>
        /// The repository is used only by GetOption to look up an option from a form display value.
        /// </summary>
        public CustomAssetInfoResolver(CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository)
        {
            this.customAssetInfoOptionsRepository = customAssetInfoOptionsRepository;
        }

        /// <summary>
        /// Returns a boolean value based on the value of a CustomAssetInfo.Value that matches the specified typeId.
        /// Can optionally utilize an action and first first checking DynamicFormFieldValues for the typeId.
        /// </summary>
        /// <param name="action">Specify an action to first look for a matching DynamicFormField value with the specified typeId.</param>
        /// <param name="assetEntry">The asset to retrieve the CustomAssetInfo.Value from, based on specified typeId.</param>
        /// <param name="typeId">The TypeId of the CustomAssetInfo and DynamicFormField that contain the value that needs to be resolved.</param>
        /// <param name="ignoreDynamicFormValues">True will ignore the action and the possibility of searching for a DynamicFormFieldValue with the specified typeId. False is default.</param>
        /// <returns>A boolean value that corresponds to the display value/option Code that matches the typeId.</returns>
        public bool? GetBooleanValue(IAction action, AssetEntry assetEntry, int typeId, bool ignoreDynamicFormValues = false)
        {
            // A null display value yields null; otherwise the text is converted with
            // ToBoolean(true).
            return this.GetDisplayValue(action, assetEntry, typeId, ignoreDynamicFormValues).NullOr(value => value.ToBoolean(true), false);
        }

        /// <summary>
        /// Returns a string value based on the value of a CustomAssetInfo.Value that matches the specified typeId.
        /// Can optionally utilize an action and first first checking DynamicFormFieldValues for the typeId.
        /// </summary>
        /// <param name="action">Specify an action to first look for a matching DynamicFormField value with the specified typeId.</param>
        /// <param name="assetEntry">The asset to retrieve the CustomAssetInfo.Value from, based on specified typeId.</param>
        /// <param name="typeId">The TypeId of the CustomAssetInfo and DynamicFormField that contain the value that needs to be resolved.</param>
        /// <param name="ignoreDynamicFormValues">True will ignore the action and the possibility of searching for a DynamicFormFieldValue with the specified typeId. False is default.</param>
        /// <returns>A string value that corresponds to the display value/option Code that matches the typeId.</returns>
        public string GetDisplayValue(IAction action, AssetEntry assetEntry, int typeId, bool ignoreDynamicFormValues = false)
        {
            // A value on the action's form overrides the asset's stored info for the same typeId.
            if (ignoreDynamicFormValues == false)
            {
                //get the first dynamic form field value that has value text and is of the specified type
                DynamicFormFieldValue firstActionDynamicFormFieldValueValue = action?.GetFirstDynamicFormFieldThatHasBeenSetFor(typeId);

                //if we got a value from the above dynamic form field value lookup, return it.
                if (firstActionDynamicFormFieldValueValue != null)
                {
                    // Returned as stored, even when it is an empty string, without falling back to
                    // the asset.
                    return firstActionDynamicFormFieldValueValue.Value;
                }
            }

            //get the specified dynamically enabled field selection, based on display value from the action dynamic form fields.
            CustomAssetInfo assetCustomInfo = assetEntry?.GetCustomAssetInfo(typeId);

            // A null asset and an asset without info of this type both end up here with null.
            if (assetCustomInfo == null)
            {
                //nothing was found, return null.
                return null;
            }

            return assetCustomInfo.Value;
        }

        /// <summary>
        /// Returns a <see cref="CustomAssetInfoOption"/> value based on the value of a CustomAssetInfo.Value that matches the specified typeId.
        /// </summary>
        /// <param name="action">Specify an action to first look for a matching DynamicFormField value with the specified typeId.</param>
        /// <param name="assetEntry">The asset to retrieve the CustomAssetInfo.Value from, based on specified typeId.</param>
        /// <param name="typeId">The TypeId of the CustomAssetInfo and DynamicFormField that contain the value that needs to be resolved.</param>
        /// <returns>A CustomAssetInfoOption value that corresponds to the display value/option Code that matches the typeId.</returns>
        public CustomAssetInfoOption GetOption(IAction action, AssetEntry assetEntry, int typeId)
        {
            //get the first dynamic form field value that has value text and is of the specified type
            DynamicFormFieldValue firstActionDynamicFormFieldValueValue = action?.GetFirstDynamicFormFieldThatHasBeenSetFor(typeId);

            //if we got a value from the above dynamic form field value lookup, return it.
            CustomAssetInfoOption option;
            if (firstActionDynamicFormFieldValueValue != null)
            {
                // Uses the form's display value to look up the matching option; the result can be
                // null when nothing matches, and then there is no fallback to the asset.
                option = this.customAssetInfoOptionsRepository.GetByDisplayValue(typeId, firstActionDynamicFormFieldValueValue.Value);
            }
            else
            {
                //get the specified dynamically enabled field selection, based on display value from the action dynamic form fields.
                CustomAssetInfo assetCustomInfo = assetEntry?.GetCustomAssetInfo(typeId);

                // Null when the asset is null or has no info of this type.
                option = assetCustomInfo?.GetOption();
            }

            return option;
        }

        /// <summary>
        /// Returns a <see cref="Measurement"/> value based on the value of a CustomAssetInfo.Value that matches the specified typeId.
        /// Can optionally utilize an action and first first checking DynamicFormFieldValues for the typeId.
        /// </summary>
        /// <param name="action">Specify an action to first look for a matching DynamicFormField value with the specified typeId.</param>
        /// <param name="assetEntry">The asset to retrieve the CustomAssetInfo.Value from, based on specified typeId.</param>
        /// <param name="typeId">The TypeId of the CustomAssetInfo and DynamicFormField that contain the value that needs to be resolved.</param>
        /// <param name="ignoreDynamicFormValues">True will ignore the action and the possibility of searching for a DynamicFormFieldValue with the specified typeId. False is default.</param>
        /// <returns>A <see cref="Measurement"/> value that corresponds to the value that matches the typeId.</returns>
        public Measurement GetMeasurement(IAction action, AssetEntry assetEntry, int typeId, bool ignoreDynamicFormValues = false)
        {
            // Uses the has-been-set lookup, so only a field of this type that has been set wins
            // over the asset.
            if (ignoreDynamicFormValues == false)
            {
                //get the first dynamic form field value that has value text and is of the specified type
                DynamicFormFieldValue firstActionDynamicFormFieldValueValue = action?.GetFirstDynamicFormFieldThatHasBeenSetFor(typeId);

                //if we got a value from the above dynamic form field value lookup, return it. Otherwise fall back to the asset's set value (if any) below.
                if (firstActionDynamicFormFieldValueValue != null)
                {
                    // Conversion is left to the form field value, so an empty field still stops
                    // the fallback to the asset.
                    return firstActionDynamicFormFieldValueValue.ToMeasurement();
                }
            }

            // Used when the action is null, the form has no field of this type, or form values are
            // ignored.
            CustomAssetInfo assetCustomInfo = assetEntry?.GetCustomAssetInfo(typeId);

            // Null when the asset is null or has no info of this type.
            return assetCustomInfo?.ValueAsMeasurement();
        }
    }
}
