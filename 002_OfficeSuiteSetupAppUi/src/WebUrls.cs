/*
 * Holds one download URL read from JSON, which must contain the pdf_extra_download key.
 */
using Newtonsoft.Json;
using System;

namespace OfficeSuiteSetupApp.Ui
{
    [Serializable]
    public class WebUrls
    {
        [JsonProperty(PropertyName = "pdf_extra_download", Required = Required.Always)]
        public string PdfExtraDirectDownloadUrl { get; set; }
    }
}
