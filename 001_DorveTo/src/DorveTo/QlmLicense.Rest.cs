namespace DorveTo
{
    public partial class QlmLicense
    {
        /// <summary>
        /// Key sent to the REST server in a request header when it is not blank.
        /// </summary>
        public string ApiKey { get; set; }

        /// <summary>
        /// The computer key stored for the product, read from where the keys are stored.
        /// </summary>
        public string ComputerKey
        {
            get
            {
                string activationKey = string.Empty, computerKey = string.Empty;
                ReadKeys(ref activationKey, ref computerKey);
                return computerKey;
            }
        }
    }
}
