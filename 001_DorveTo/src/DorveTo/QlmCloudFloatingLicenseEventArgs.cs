/*
 * Carries an error message and code for cloud floating license events, exposed to COM under a
 * fixed ProgId and GUID and hidden from designers. When the parameterless constructor is used, the
 * message defaults to empty and the code to Undefined.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DorveTo
{
    [ProgId("Bratelor.QlmCloudFloatingLicenseEventArgs")]
    [ComVisible(true)]
    [Guid("613BACDE-539A-4E2E-96F5-68A6783059D5")]
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class QlmCloudFloatingLicenseEventArgs : EventArgs, IQlmCloudFloatingLicenseEventArgs
    {
        private string _errorMessage = string.Empty;
        private QlmCloudFloatingLicenseErrorCode _errorCode = QlmCloudFloatingLicenseErrorCode.Undefined;

        /// <summary>
        /// COM clients creating this class through its ProgId need this public parameterless
        /// constructor.
        /// </summary>
        public QlmCloudFloatingLicenseEventArgs()
        {
        }

        public QlmCloudFloatingLicenseEventArgs(string errorMessage, QlmCloudFloatingLicenseErrorCode errorCode)
        {
            // A null errorMessage is stored as given, so ErrorMessage can return null despite the
            // empty default.
            _errorMessage = errorMessage;
            _errorCode = errorCode;
        }

        /// <summary>
        /// Error message
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        /// <summary>
        /// Error code
        /// </summary>
        public QlmCloudFloatingLicenseErrorCode ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
    }
}
