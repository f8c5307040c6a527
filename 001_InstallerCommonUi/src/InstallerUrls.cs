/*
 * JSON shape of the link service response; if account_dashboard is absent, deserialization throws.
 */
using Newtonsoft.Json;
using System;

namespace InstallerCommon.Ui
{
    [Serializable]
    public class InstallerUrls
    {
        [JsonProperty(Required = Required.Always, PropertyName = "account_dashboard")]
        public string AccountDashboard { get; set; }
    }
}
