/*
 * Wraps the generated SOAP client so callers can set the endpoint address, credentials and call
 * timeout through simple properties. Each setter writes straight into the underlying WCF endpoint,
 * client credentials or inner channel.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
namespace DorveTo.QlmWebService {
    
    
    [System.ComponentModel.ToolboxItem(false)]
    public class QlmService : QlmAspService.QlmServiceSoapClient {

        public QlmService(QlmAspService.QlmServiceSoapClient.EndpointConfiguration endpointConfiguration) : 
                base(endpointConfiguration) {
        }
        
        public QlmService(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Url {
            set {
                // A new EndpointAddress is built from the string, so an ill-formed URI throws as
                // soon as the property is set.
                this.Endpoint.Address = new EndpointAddress(value);
            }
            get {
                return this.Endpoint.Address.ToString();
            }
        }
        
        public System.Net.NetworkCredential Credentials {
            set {
                this.ClientCredentials.UserName.Password = value.Password;
                // The password is copied as is, while the user name combines the domain and user
                // name through a format string looked up from the string table.
                this.ClientCredentials.UserName.UserName = string.Format(StringTable.GetErrorMessage(63887), value.Domain, value.UserName);
            }
        }
        
        public System.Net.IWebProxy Proxy {
            set {
            }
        }
        
        public int Timeout {
            set {
                // The value is read as milliseconds, so 5000 sets a five-second operation timeout
                // on the inner channel.
                this.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(value);
            }
        }
    }
}
