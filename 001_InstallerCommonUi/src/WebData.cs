/*
 * JSON shape of the installer web data. Most fields use Required.DisallowNull, so they may be
 * missing, but an explicit null makes deserialization throw. InstallerWebDataProvider logs that
 * failure and returns null web data. media_source, medium and campaign accept null.
 */
using Newtonsoft.Json;
using System;

namespace InstallerCommon.Ui
{
    [Serializable]
    public class WebData
    {
        [JsonProperty(Required = Required.DisallowNull, PropertyName = "referrer")]
        public string Referrer { get; set; }

        [JsonProperty(Required = Required.DisallowNull, PropertyName = "xchange")]
        public string ExchangeCode { get; set; }

        [JsonProperty(Required = Required.DisallowNull, PropertyName = "aid")]
        public string AccountId { get; set; }

        [JsonProperty(Required = Required.DisallowNull, PropertyName = "activationKey")]
        public string ActivationKey { get; set; }

        [JsonProperty(Required = Required.DisallowNull, PropertyName = "_ga")]
        public string AnalyticsId { get; set; }

        /// <summary>
        /// Kept as a string and passed on unparsed to the PERMILE bundle variable.
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull, PropertyName = "permile")]
        public string Permile { get; set; }

        [JsonProperty(Required = Required.DisallowNull, PropertyName = "countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty(PropertyName = "media_source", Required = Required.Default)]
        public string MediaSource { get; set; }

        [JsonProperty(PropertyName = "medium", Required = Required.Default)]
        public string Medium { get; set; }

        [JsonProperty(PropertyName = "campaign", Required = Required.Default)]
        public string Campaign { get; set; }
    }
}
