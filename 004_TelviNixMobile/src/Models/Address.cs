/*
 * Holds a postal address with optional coordinates and formats it several ways. It builds a
 * city/state/zip line, navigation-app URIs in two layouts chosen by DefaultAddressApp, a
 * variable-length list of proof-of-delivery lines, and a fixed five-line list for receipts. Every
 * formatter reads the current properties on each access, so nothing is cached. No formatter here
 * uses Country, Latitude or Longitude.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class Address
    {
        public int Id { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Footer { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }

        /// <summary>
        /// Trims City and State but not Zip. The comma follows only a non-empty city, and the space
        /// only a non-empty state. For example, City " Austin ", State null and Zip "78701" give
        /// "Austin, 78701", and all three null give "".
        /// </summary>
        public string Address4
        {
            get
            {
                var city = (City ?? string.Empty).Trim();
                var state = (State ?? string.Empty).Trim();

                return city + (city.DoesNotHaveValue() ? string.Empty : ", ") + state
                       + (string.IsNullOrEmpty(state) ? string.Empty : " ") + Zip;
            }
        }

        /// <summary>
        /// Returns an empty string for any DefaultAddressApp value other than the two handled here.
        /// </summary>
        public string GetCopilotGpsAppUri(DefaultAddressApp deviceDefaultAddressApp)
        {
            var appUri = string.Empty;

            switch (deviceDefaultAddressApp)
            {
                case DefaultAddressApp.CoPilotFullAddress:
                    appUri = GetCopilotGpsNewAppUri();
                    break;
                case DefaultAddressApp.CoPilotAddressFields:
                    appUri = GetCopilotGpsLegacyAppUri();
                    break;
            }

            return appUri;
        }

        /// <summary>
        /// Joins eight fields with "|" in this order: Address1, Address2, City, Zip, empty, State,
        /// empty, empty. Unset values become empty fields, so positions never shift. For example,
        /// Address1 "1 Main", City "Austin", Zip "78701" and State "TX" give "1
        /// Main||Austin|78701||TX||".
        /// </summary>
        private string GetCopilotGpsNewAppUri()
        {
            // https://userguide.copilotgps.com/docs/copilot/integration-copilot-with-another-app/integration-with-custom-apps-and-urls
            // full format of copilot 10 uri:
            // "copilot://options?type=STOPS&stop=Name|Address1|Address2|City|Zip|Country|State|Latitude|Longitude"
            var copilotArguments = new List<string>
            {
                Address1.HasValue() ? Address1 : string.Empty,
                Address2.HasValue() ? Address2 : string.Empty,
                City.HasValue() ? City : string.Empty,
                Zip.HasValue() ? Zip : string.Empty,
                string.Empty,
                State.HasValue() ? State : string.Empty,
                string.Empty,
                string.Empty,
            };

            var appUri =
                $"copilot://options?type=STOPS&stop={String.Join("|", copilotArguments)}";

            return appUri;
        }

        // see https://userguide.copilotgps.com/docs/copilot/integration-copilot-with-another-app/custom-command
        private string GetCopilotGpsLegacyAppUri()
        {
            // Adds a key=value pair only for a field with a value, strips all spaces from each
            // value, and joins the pairs with "&". Address1 is sent as name.
            var fieldList = new List<string>();

            if (Address1.HasValue())
            {
                var name = Address1.Replace(" ", "");
                fieldList.Add($"name={name}");
            }

            if (Address2.HasValue())
            {
                var address = Address2.Replace(" ", "");
                fieldList.Add($"address={address}");
            }

            if (Address3.HasValue())
            {
                var address = Address3.Replace(" ", "");
                // Address3 is appended to an existing address= pair with no separator, or becomes
                // its own pair when Address2 had no value. For example, Address2 "12 Main St" and
                // Address3 "Unit 4" give "address=12MainStUnit4".
                var addressIndex = fieldList.FindIndex(x => x.StartsWith("address="));
                if (addressIndex >= 0)
                {
                    fieldList[addressIndex] = fieldList[addressIndex] + address;
                }
                else
                {
                    fieldList.Add($"address={address}");
                }
            }

            if (City.HasValue())
            {
                fieldList.Add($"city={City.Replace(" ", "")}");
            }

            if (State.HasValue())
            {
                fieldList.Add($"state={State.Replace(" ", "")}");
            }

            if (Zip.HasValue())
            {
                fieldList.Add($"zip={Zip.Replace(" ", "")}");
            }

            var appUri =
                $"copilot://mydestination?type=LOCATION&action=VIEW&{String.Join("&", fieldList)}";

            return appUri;
        }

        /// <summary>
        /// Lists only the address lines that have a value, then one city/state/zip line if any of
        /// those three is set. Unlike Address4, nothing is trimmed, Footer is left out, and there
        /// is no trailing comma. For example, City "Austin" and Zip "78701" give "Austin 78701".
        /// </summary>
        public List<string> PodDisplayAddress
        {
            get
            {
                var displayAddress = new List<string>();
                if (Address1.HasValue())
                {
                    displayAddress.Add(Address1);
                }

                if (Address2.HasValue())
                {
                    displayAddress.Add(Address2);
                }

                if (Address3.HasValue())
                {
                    displayAddress.Add(Address3);
                }

                var cityStateZip = "";
                if (City.HasValue())
                {
                    cityStateZip = City;
                }

                if (State.HasValue())
                {
                    if (cityStateZip.HasValue())
                    {
                        cityStateZip += ", ";
                    }

                    cityStateZip += State;
                }

                if (Zip.HasValue())
                {
                    if (cityStateZip.HasValue())
                    {
                        cityStateZip += " ";
                    }

                    cityStateZip += Zip;
                }

                if (cityStateZip.HasValue())
                {
                    displayAddress.Add(cityStateZip);
                }

                return displayAddress;
            }
        }

        /// <summary>
        /// Always returns exactly five lines. Null or empty entries are removed so filled lines
        /// move up, then empty strings pad the end, and whitespace-only values are kept. For
        /// example, with only Address1 "A" and Zip "1" set, the result is ["A", "1", "", "", ""].
        /// </summary>
        public List<string> DisplayAddressForDeliveryReceipts
        {
            get
            {
                var displayAddress = new List<string>
                    { Address1, Address2, Address3, Address4, Footer };

                displayAddress.RemoveAll(x => String.IsNullOrEmpty(x));

                for (int i = displayAddress.Count; i < 5; i++)
                {
                    displayAddress.Add(string.Empty);
                }

                return displayAddress;
            }
        }

        /// <summary>
        /// Same five-line shape as the receipt list. A new list is built on every access.
        /// </summary>
        public static List<string> EmptyDisplayAddress =>
            new List<string> { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    }
}
