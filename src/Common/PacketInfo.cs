/*
 * Describes the JSON shape of a screen packet: a screen name and a data block. The four amounts
 * are typed as object, so any JSON value type deserializes into them. Properties with no matching
 * member are collected in ExtraData.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DualQrScreen.Common
{
    public class PacketInfo
    {
        [JsonProperty("screen")]
        public string Screen { get; set; }

        [JsonProperty("data")]
        public PacketData Data { get; set; }
    }

    public class PacketData
    {
        [JsonProperty("TotalAmount")]
        public object TotalAmount { get; set; }

        [JsonProperty("DiscountAmount")]
        public object DiscountAmount { get; set; }

        [JsonProperty("TaxAmount")]
        public object TaxAmount { get; set; }

        [JsonProperty("GrandTotal")]
        public object GrandTotal { get; set; }

        [JsonProperty("img")]
        public string Img { get; set; }

        /// <summary>
        /// Newtonsoft fills this with unmatched properties and writes them back out on
        /// serialization, so unknown fields survive a round trip.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> ExtraData { get; set; }

        public string GetTotalAmountString()
        {
            // Only a null amount becomes "$0.00". Any other value passes through ToString
            // unformatted, so the number 12.5 yields "12.5" with no currency symbol.
            return TotalAmount?.ToString() ?? "$0.00";
        }

        public string GetDiscountAmountString()
        {
            return DiscountAmount?.ToString() ?? "$0.00";
        }

        public string GetTaxAmountString()
        {
            return TaxAmount?.ToString() ?? "$0.00";
        }

        public string GetGrandTotalString()
        {
            return GrandTotal?.ToString() ?? "$0.00";
        }
    }
}
