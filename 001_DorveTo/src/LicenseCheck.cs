using System . Collections . Generic ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using DorveTo ;
namespace QLM . Internal {
public partial class LicenseCheck {
/// <summary>
/// Without a license object the status reads as EKeyNotSet rather than querying anything.
/// </summary>
public DorveTo . ELicenseStatus LicenseStatus {
get {
DorveTo . ELicenseStatus result ;
bool flag = license != null ;
if ( flag )
{
result = SelfHolder193 . GetLicenseStatus ( license ) ;
}
else
{
result = DorveTo . ELicenseStatus . EKeyNotSet ;
}
return result ;
}
}
/// <summary>
/// The out strings are set to empty first so callers get empty values, not nulls, when no license
/// exists.
/// </summary>
public string GetLatestVersion ( string webServiceUrl , int productID , int majorVersion , int minorVersion , out string downloadUrl , out string notes , out string response ) {
downloadUrl = string . Empty ;
notes = string . Empty ;
response = string . Empty ;
bool flag = license != null ;
string result ;
if ( flag )
{
result = SingletonHolder041 . GetLatestVersion ( license , webServiceUrl , productID , majorVersion , minorVersion , ref downloadUrl , ref notes , ref response ) ;
}
else
{
result = string . Empty ;
}
return result ;
}
public string GetLatestEligibleVersion ( string webServiceUrl , string activationKey , string computerKey , int productID , int majorVersion , int minorVersion , out string downloadUrl , out string notes , out string response ) {
downloadUrl = string . Empty ;
notes = string . Empty ;
response = string . Empty ;
bool flag = license != null ;
string result ;
if ( flag )
{
result = SingletonHolder042 . GetLatestEligibleVersion ( license , webServiceUrl , activationKey , computerKey , productID , majorVersion , minorVersion , ref downloadUrl , ref notes , ref response ) ;
}
else
{
result = string . Empty ;
}
return result ;
}
/// <summary>
/// Returns the same text placed in latestVersion, or empty when there is no license.
/// </summary>
public string GetEligibleVersion ( string webServiceUrl , string activationKey , string computerKey , int productID , int majorVersion , int minorVersion , out string latestVersion , out string downloadUrl , out string notes , out string response ) {
latestVersion = string . Empty ;
downloadUrl = string . Empty ;
notes = string . Empty ;
response = string . Empty ;
bool flag = license != null ;
string result ;
if ( flag )
{
SingletonHolder043 . GetEligibleVersion ( license , webServiceUrl , activationKey , computerKey , productID , majorVersion , minorVersion , ref latestVersion , ref downloadUrl , ref notes , ref response ) ;
result = latestVersion ;
}
else
{
result = string . Empty ;
}
return result ;
}
/// <summary>
/// Returns the interface default (null) when there is no license; response is then empty.
/// </summary>
public DorveTo . ILicenseInfo GetLicenseInfo ( string webServiceUrl , string activationKey , out string response ) {
DorveTo . ILicenseInfo result = default( DorveTo . ILicenseInfo ) ;
response = string . Empty ;
bool flag = license != null ;
if ( flag )
{
string _;
// The discarded out value is not needed by callers of this wrapper.
result = license . GetLicenseInfo ( webServiceUrl , activationKey , false , out _ , out response ) ;
}
return result ;
}
public DorveTo . QlmProxyData ProxyData {
set {
// The use-proxy flag is always copied from the value, even when user or host are then cleared
// below.
SingletonHolder044 . SetUseProxy ( license , SingletonHolder014 . GetUseProxy ( value ) ) ;
// Credentials are copied only when the proxy is on and the user is not blank; otherwise user,
// password and domain are all reset to empty, so a password is never kept without a user.
bool flag = SingletonHolder014 . GetUseProxy ( value ) && ! StringEmptyChecker . IsNullOrWhiteSpace ( SingletonHolder015 . GetProxyUser ( value ) ) ;
if ( flag )
{
SingletonHolder016 . SetProxyUser ( license , SingletonHolder015 . GetProxyUser ( value ) ) ;
SingletonHolder020 . SetProxyPassword ( license , SingletonHolder019 . GetProxyPassword ( value ) ) ;
SingletonHolder018 . SetProxyDomain ( license , SingletonHolder017 . GetProxyDomain ( value ) ) ;
}
else
{
SingletonHolder016 . SetProxyUser ( license , string . Empty ) ;
SingletonHolder020 . SetProxyPassword ( license , string . Empty ) ;
SingletonHolder018 . SetProxyDomain ( license , string . Empty ) ;
}
SingletonHolder045 . SetUseProxyHost ( license , SingletonHolder021 . GetUseProxyHost ( value ) ) ;
bool flag2 = SingletonHolder021 . GetUseProxyHost ( value ) && ! StringEmptyChecker . IsNullOrWhiteSpace ( SingletonHolder022 . GetProxyHost ( value ) ) ;
if ( flag2 )
{
SingletonHolder023 . SetProxyHost ( license , SingletonHolder022 . GetProxyHost ( value ) ) ;
// Starts at -1 so a failed parse leaves no usable number; the port is only written when the parse
// succeeds.
int iD = - 1 ;
bool flag3 = SingletonHolder025 . TryParseInt ( SingletonHolder024 . GetProxyPort ( value ) , ref iD ) ;
// A port string that does not parse leaves the license's previous port unchanged, while the host
// is still updated.
if ( flag3 )
{
SingletonHolder026 . SetProxyPort ( license , iD ) ;
}
}
else
{
// Only the host is cleared here; the port keeps whatever value it had.
SingletonHolder023 . SetProxyHost ( license , string . Empty ) ;
}
}
}
public string ProxyUser {
set {
bool flag = license != null ;
if ( flag )
{
SingletonHolder016 . SetProxyUser ( license , value ) ;
}
}
}
public string ProxyPassword {
set {
bool flag = license != null ;
if ( flag )
{
SingletonHolder020 . SetProxyPassword ( license , value ) ;
}
}
}
/// <summary>
/// Unlike the other setters here, this one does not check the license for null first.
/// </summary>
public string ProxyDomain {
set {
SingletonHolder018 . SetProxyDomain ( license , value ) ;
}
}
public bool UseProxy {
set {
bool flag = license != null ;
if ( flag )
{
SingletonHolder044 . SetUseProxy ( license , value ) ;
}
}
}
public bool UseProxyHost {
set {
bool flag = license != null ;
if ( flag )
{
SingletonHolder045 . SetUseProxyHost ( license , value ) ;
}
}
}
public string ProxyHost {
set {
bool flag = license != null ;
if ( flag )
{
SingletonHolder023 . SetProxyHost ( license , value ) ;
}
}
}
public int ProxyPort {
set {
bool flag = license != null ;
if ( flag )
{
SingletonHolder026 . SetProxyPort ( license , value ) ;
}
}
}
public string AdminEncryptionKey {
set {
bool flag = license != null ;
if ( flag )
{
SingletonHolder046 . SetAdminEncryptionKey ( license , value ) ;
}
}
}
}
}
