/*
 * Forwards version lookups, license-info queries and proxy settings to the wrapped license object,
 * and returns empty or default values when that object is null. The version queries assign every
 * out parameter an empty string first, so callers get non-null outputs even without a license.
 * ProxyData needs the license object to be set before it is assigned.
 */
using System . Collections . Generic ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using DorveTo ;
namespace QLM . Internal {
public partial class LicenseCheck {
public DorveTo . ELicenseStatus LicenseStatus {
get {
DorveTo . ELicenseStatus result ;
// With no license object the status reads as EKeyNotSet rather than throwing.
bool flag = license != null ;
if ( flag )
{
result = license . LicenseStatus ;
}
else
{
result = DorveTo . ELicenseStatus . EKeyNotSet ;
}
return result ;
}
}
public string GetLatestVersion ( string webServiceUrl , int productID , int majorVersion , int minorVersion , out string downloadUrl , out string notes , out string response ) {
// The out parameters start empty so the null-license path still returns empty strings; when a
// license exists, the forwarded call overwrites them.
downloadUrl = string . Empty ;
notes = string . Empty ;
response = string . Empty ;
bool flag = license != null ;
string result ;
if ( flag )
{
result = license . GetLatestVersion ( webServiceUrl , productID , majorVersion , minorVersion , out downloadUrl , out notes , out response ) ;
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
result = license . GetLatestEligibleVersion ( webServiceUrl , activationKey , computerKey , productID , majorVersion , minorVersion , out downloadUrl , out notes , out response ) ;
}
else
{
result = string . Empty ;
}
return result ;
}
public string GetEligibleVersion ( string webServiceUrl , string activationKey , string computerKey , int productID , int majorVersion , int minorVersion , out string latestVersion , out string downloadUrl , out string notes , out string response ) {
latestVersion = string . Empty ;
downloadUrl = string . Empty ;
notes = string . Empty ;
response = string . Empty ;
bool flag = license != null ;
string result ;
if ( flag )
{
// The forwarded call's own return value is ignored, and the result is the latestVersion out value.
license . GetEligibleVersion ( webServiceUrl , activationKey , computerKey , productID , majorVersion , minorVersion , out latestVersion , out downloadUrl , out notes , out response ) ;
result = latestVersion ;
}
else
{
result = string . Empty ;
}
return result ;
}
public DorveTo . ILicenseInfo GetLicenseInfo ( string webServiceUrl , string activationKey , out string response ) {
// Stays default, which is null for this interface type, when no license object exists.
DorveTo . ILicenseInfo result = default( DorveTo . ILicenseInfo ) ;
response = string . Empty ;
bool flag = license != null ;
if ( flag )
{
string _;
// Passes false as the third argument and discards the first out value.
result = license . GetLicenseInfo ( webServiceUrl , activationKey , false , out _ , out response ) ;
}
return result ;
}
public DorveTo . QlmProxyData ProxyData {
set {
license . UseProxyServer = value . UseProxy ;
// Credentials are copied only when the proxy is on and a user name is given; otherwise all three
// are cleared, so UseProxy true with ProxyUser "  " clears user, password and domain.
bool flag = value . UseProxy && ! string . IsNullOrWhiteSpace ( value . ProxyUser ) ;
if ( flag )
{
license . ProxyUser = value . ProxyUser ;
license . ProxyPassword = value . ProxyPwd ;
license . ProxyDomain = value . ProxyDomain ;
}
else
{
license . ProxyUser = string . Empty ;
license . ProxyPassword = string . Empty ;
license . ProxyDomain = string . Empty ;
}
license . UseProxyHost = value . UseProxyHost ;
// The host is copied only when host use is on and the host is not blank; otherwise it is cleared.
bool flag2 = value . UseProxyHost && ! string . IsNullOrWhiteSpace ( value . ProxyHost ) ;
if ( flag2 )
{
license . ProxyHost = value . ProxyHost ;
int iD = - 1 ;
// The port arrives as text: "8080" sets 8080, but "abc" fails TryParse and leaves the port
// unchanged.
bool flag3 = int . TryParse ( value . ProxyPort , out iD ) ;
if ( flag3 )
{
license . ProxyPort = iD ;
}
}
else
{
license . ProxyHost = string . Empty ;
}
}
}
/// <summary>
/// This setter and most of those after it do nothing while the license object is null, so a value
/// assigned then is dropped.
/// </summary>
public string ProxyUser {
set {
bool flag = license != null ;
if ( flag )
{
license . ProxyUser = value ;
}
}
}
public string ProxyPassword {
set {
bool flag = license != null ;
if ( flag )
{
license . ProxyPassword = value ;
}
}
}
public string ProxyDomain {
set {
license . ProxyDomain = value ;
}
}
public bool UseProxy {
set {
bool flag = license != null ;
if ( flag )
{
license . UseProxyServer = value ;
}
}
}
public bool UseProxyHost {
set {
bool flag = license != null ;
if ( flag )
{
license . UseProxyHost = value ;
}
}
}
public string ProxyHost {
set {
bool flag = license != null ;
if ( flag )
{
license . ProxyHost = value ;
}
}
}
public int ProxyPort {
set {
bool flag = license != null ;
if ( flag )
{
license . ProxyPort = value ;
}
}
}
public string AdminEncryptionKey {
set {
bool flag = license != null ;
if ( flag )
{
license . AdminEncryptionKey = value ;
}
}
}
}
}
