namespace InstallerCommon.Ui
{
    /// <summary>
    /// Object containing AccountId and token from SingleSignOn (json file path > AppData/Local/Quarefen)
    /// </summary>
    public class SingleSignInfo
    {
        /// <summary>
        /// Token holds whatever the caller passes: still encrypted as read from the file, or
        /// decrypted once the subscription dialog rebuilds it.
        /// </summary>
        public SingleSignInfo(string accountId, string token)
        {
            AccountId = accountId;
            Token = token;
        }

        public string AccountId { get; set; }

        public string Token { get; set; }
    }
}
