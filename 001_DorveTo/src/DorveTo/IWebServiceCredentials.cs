namespace DorveTo
{
    /// <summary>Interface of WebServiceCredentials: web-service credentials.</summary>
    public interface IWebServiceCredentials
    {
        string User { get; set; }
        string Password { get; set; }
        string Domain { get; set; }
        /// <summary>
        /// An EWebAuthentication value. User, Password and Domain are set separately from it.
        /// </summary>
        EWebAuthentication Authentication { get; set; }
    }
}
