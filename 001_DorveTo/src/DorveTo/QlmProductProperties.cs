/*
 * Keeps an editable, bindable list of product properties and moves it to and from XML. Data comes
 * in through the XML constructors, Deserialize or SetValues, which turn attribute strings into
 * typed property objects; the constructor that takes a public key checks the signature first and
 * throws if the check fails. Serialize writes the list back out, gives new identifiers to entries
 * that lack one, and stores the result in XmlValue. MergeProperties and SetValues copy values from
 * another collection into entries found here, and CheckEnforcedProperties compares a second set
 * against this one using rules that depend on the property type. Every lookup is a linear,
 * case-insensitive scan that stops at the first match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;

namespace DorveTo
{
    /// <summary>
    /// Hold Product Property values for sale
    /// </summary>
    [ProgId("Bratelor.QlmProductProperties")]
    [System.Runtime.InteropServices.Guid("5F9C116C-E2B9-4E7E-9CC3-EE21C0E2A085")]
    [ComVisible(true)]
    public class QlmProductProperties : IQlmProductProperties
    {
        /// <summary>
        /// Backing list for Properties. The getter hands out this same instance and the setter
        /// replaces it, so changes made by callers through Properties change this object directly.
        /// A BindingList also raises change events to any bound view when items are added or
        /// removed.
        /// </summary>
        private BindingList<IQlmProductProperty> _properties = new BindingList<IQlmProductProperty>();

        /// <summary>
        /// Last Time the definition of the Product Property was changed by the Publisher or Intermediary.  
        /// </summary>
        public DateTime LastDefinitionUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Last Time the value of the Product Property was changed by the Publisher or Intermediary.  
        /// </summary>
        public DateTime LastValueUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the two string constructors and by Serialize. Deserialize, SetValues and list
        /// edits leave it alone, so it can lag behind the list until Serialize runs again.
        /// </summary>
        public string XmlValue
        {
            get;
            set;
        }

        /// <summary>
        /// Filled only from the value attribute of an ActivationKey child found by Deserialize;
        /// Serialize in this class writes the root element and each property, but no activation
        /// key.
        /// </summary>
        public string ActivationKey
        {
            get;
            set;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="src"></param>
        public QlmProductProperties(QlmProductProperties src)
        {
            // Copies each item through the QlmProductProperty copy constructor, so the new list
            // does not share property objects with src. Because of the cast, every item in src
            // must be a QlmProductProperty or the cast throws.
            foreach (var item in src._properties)
                _properties.Add(new QlmProductProperty((QlmProductProperty)item));
            LastDefinitionUpdate = src.LastDefinitionUpdate;
            LastValueUpdate = src.LastValueUpdate;
            XmlValue = src.XmlValue;
            ActivationKey = src.ActivationKey;
        }

        public QlmProductProperties() { }
        /// <summary>
        /// Deserialize appends to the list and swallows its own errors, so bad XML leaves an empty
        /// or partly filled object. XmlValue still keeps the raw input.
        /// </summary>
        public QlmProductProperties(string xmlValue)
        {
            this.Deserialize(xmlValue);
            XmlValue = xmlValue;
        }

        /// <param name="xmlValue">xml value of the Product Properties</param>
        /// <param name="publicKey">the public key</param>
        public QlmProductProperties(string xmlValue, string publicKey)
        {
            XmlValue = xmlValue;
            string errorMessage;
            // The signature is checked before anything is parsed. On failure the ArgumentException
            // is thrown and the list stays empty; errorMessage is not passed on to the caller.
            var result = ValidateSignature(xmlValue, publicKey, out errorMessage);
            if (!result)
                throw new ArgumentException(StringTable.GetErrorMessage(55525));
            this.Deserialize(xmlValue);
        }

        /// <summary>
        /// Name,Category and Published are sorted in ascending order
        /// </summary> 
        /// <returns></returns>
        public IQlmProductProperty[] GetSortedList()
        {
            // An empty list returns null, not an empty array, unlike GetProperties. Array.Sort
            // orders a copy by the elements' own comparison, so the backing list keeps its order.
            if (_properties.Count > 0)
            {
                var sortedList = new IQlmProductProperty[_properties.Count];
                _properties.CopyTo(sortedList, 0);
                Array.Sort<IQlmProductProperty>(sortedList);
                return sortedList;
            }
            return null;
        }

        #region Public Functionality

        /// <summary>
        /// Validate the signature created using a private key.
        /// </summary>
        /// <param name="publicKey"></param>
        /// <returns></returns>
        public bool ValidateSignature(string xmlValue, string publicKey, out string errorMessage)
        {
            errorMessage = string.Empty;
            // A throwaway QlmLicense built from false and empty arguments exists only to reach its
            // ValidateSignature; its result and message are passed straight back.
            QlmLicense license = new QlmLicense(false, String.Empty, String.Empty, String.Empty, false);
            bool result  =  license.ValidateSignature(xmlValue, publicKey, out errorMessage);
            return result;
        }

        /// <summary>
        /// Deserialize the XML data held in the content parameter.
        /// </summary>   
        public void Deserialize(string xmlContent)
        {
            // Any failure, such as a missing "DorveTo_ProductProperties" node making pNode
            // null, ends in the empty catch below. Properties added before the failure stay in the
            // list and the rest are dropped without notice.
            try
            {
                // Blank input leaves the list untouched. Otherwise parsed properties are added to
                // whatever is already there, because the list is never cleared.
                if (string.IsNullOrWhiteSpace(xmlContent)) return;
                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver stops XmlDocument from fetching external entities or DTDs
                // while the document loads.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlContent);
                // When the root element's name equals this string-table entry, the document is
                // reloaded from its LicensePublished child, so properties can be read either from
                // a bare properties document or from one wrapped in that envelope. If the child is
                // missing, the original document is used.
                if (xmlDoc.DocumentElement.Name == StringTable.GetErrorMessage(55323))
                {
                    XmlNode rootNode = xmlDoc.DocumentElement.SelectSingleNode("LicensePublished");
                    if (rootNode != null)
                    {
                        xmlContent = rootNode.OuterXml;
                        xmlDoc.LoadXml(xmlContent);
                    }
                }
                var pNode = xmlDoc.SelectSingleNode("DorveTo_ProductProperties");
                XmlNode activationKeyNode = pNode.SelectSingleNode("ActivationKey");
                if (activationKeyNode != null)
                    ActivationKey = QlmXmlUtils.GetStringAttribute(activationKeyNode, "value", "");
                var nProps = pNode.SelectNodes("DorveTo_ProductProperty");
                foreach (XmlNode xmlNode in nProps)
                {
                    QlmProductProperty pp = new QlmProductProperty();
                    // IsLoading stays true while the fields are assigned and is cleared only after
                    // the object is added to the list, so setters can tell a load apart from a
                    // user edit.
                    pp.IsLoading = true;
                    pp.GUID = QlmXmlUtils.GetStringAttribute(xmlNode, "guid", string.Empty);
                    pp.Category = QlmXmlUtils.GetStringAttribute(xmlNode, "category", string.Empty);
                    pp.Name = QlmXmlUtils.GetStringAttribute(xmlNode, "name", string.Empty);
                    pp.Type = QlmXmlUtils.GetStringAttribute(xmlNode, "type", string.Empty);
                    string defaultValue = QlmXmlUtils.GetStringAttribute(xmlNode, StringTable.GetErrorMessage(52182), string.Empty);
                    string value = QlmXmlUtils.GetStringAttribute(xmlNode, StringTable.GetErrorMessage(52036), string.Empty);
                    // The type string decides how the default and value attributes are converted.
                    // In this branch both go through Convert.ToInt32; blank strings leave the
                    // property's own defaults, and a bad number is dropped by the empty catch.
                    // Since both conversions share one try, a valid default followed by a bad
                    // value keeps the default and loses the value.
                    if (pp.Type == StringTable.GetErrorMessage(51830))
                    {
                        try
                        {
                            if (!string.IsNullOrWhiteSpace(defaultValue))
                                pp.DefaultValue = Convert.ToInt32(defaultValue);
                            if (!string.IsNullOrWhiteSpace(value))
                                pp.Value = Convert.ToInt32(value);
                        }
                        catch
                        {
                        }
                    }
                    else if (pp.Type == StringTable.GetErrorMessage(51826))
                    {
                        // ParseBooleanValue never throws and turns blank or unreadable text into
                        // false. Every other type keeps the raw strings.
                        pp.DefaultValue = ParseBooleanValue(defaultValue);
                        pp.Value = ParseBooleanValue(value);
                    }
                    else
                    {
                        pp.DefaultValue = defaultValue;
                        pp.Value = value;
                    }
                    pp.Help = QlmXmlUtils.GetStringAttribute(xmlNode, "help", string.Empty);

                    // Each date attribute is parsed with one exact format from the string table
                    // under the invariant culture. A value in any other format is dropped, and the
                    // property keeps its default date.
                    string date = QlmXmlUtils.GetStringAttribute(xmlNode, StringTable.GetErrorMessage(49753), string.Empty);
                    if (!string.IsNullOrWhiteSpace(date))
                    {
                        try
                        {
                            pp.CreatedDate = DateTime.ParseExact(date, StringTable.GetErrorMessage(49730), CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                        }
                    }
                    date = QlmXmlUtils.GetStringAttribute(xmlNode, StringTable.GetErrorMessage(49774), string.Empty);
                    if (!string.IsNullOrWhiteSpace(date))
                    {
                        try
                        {
                            pp.LastDefinitionUpdated = DateTime.ParseExact(date, StringTable.GetErrorMessage(49730), CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                        }
                    }
                    string operation = QlmXmlUtils.GetStringAttribute(xmlNode, StringTable.GetErrorMessage(49765), string.Empty);
                    if (!string.IsNullOrWhiteSpace(operation))
                    {
                        try
                        {
                            // Enum.Parse takes either a member name or a number string. Text that
                            // matches neither is dropped, and the property keeps its default
                            // operation; the enforce attribute below is handled the same way.
                            pp.Operation = (EProductPropertyOperation)Enum.Parse(typeof(EProductPropertyOperation), operation);
                        }
                        catch
                        {
                        }
                    }
                    date = QlmXmlUtils.GetStringAttribute(xmlNode, StringTable.GetErrorMessage(49675), string.Empty);
                    if (!string.IsNullOrWhiteSpace(date))
                    {
                        try
                        {
                            pp.LastValueUpdated = DateTime.ParseExact(date, StringTable.GetErrorMessage(49730), CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                        }
                    }
                    string enforce = QlmXmlUtils.GetStringAttribute(xmlNode, StringTable.GetErrorMessage(49715), string.Empty);
                    if (!string.IsNullOrWhiteSpace(enforce))
                    {
                        try
                        {
                            pp.Enforce = (EProductPropertyEnforce)Enum.Parse(typeof(EProductPropertyEnforce), enforce);
                        }
                        catch
                        {
                        }
                    }
                    _properties.Add(pp);
                    pp.IsLoading = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Check all properties to ensure that they match. Always check value.
        /// </summary>
        /// <param name="enforceProductPropertiesXml"> </param>
        /// <param name="enforce">all/some/none</param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool CheckEnforcedProperties(string enforceProductPropertiesXml, EProductPropertyEnforce enforce,
            out string errorMessage)
        {
            // Returns true unless a mismatch is found. A blank enforced XML therefore passes, and
            // so does any enforced property that has no local match or whose Enforce differs from
            // the requested level.
            errorMessage = string.Empty;
            if (!string.IsNullOrWhiteSpace(enforceProductPropertiesXml))
            {
                var enforcedPPs = new QlmProductProperties(enforceProductPropertiesXml);
                // The enforced XML goes through the one-argument constructor, so its signature is
                // not checked here and a parse failure simply yields no properties to check.
                foreach (var pp in from j in enforcedPPs.Properties select j)
                {
                    var permittedProperty = GetProperty(pp.Category, pp.Name);
                    if (permittedProperty != null && pp.Enforce == enforce)
                    {
                        // The comparison rule follows the local property's type, trimmed, not the
                        // type written in the enforced XML.
                        string type = permittedProperty.Type.Trim();
                        bool matches;
                        // For these three types, object.Equals compares the boxed values. For
                        // example, int 5 equals int 5, but int 5 does not equal the string "5".
                        if (type == StringTable.GetErrorMessage(51069) || type == StringTable.GetErrorMessage(51052) ||
                            type == StringTable.GetErrorMessage(51044))
                        {
                            matches = Equals(permittedProperty.Value, pp.Value);
                        }
                        else if (type == StringTable.GetErrorMessage(51041))
                        {
                            // Computer keys are compared ignoring case, as the licence check compares
                            // them.
                            matches = string.Compare(pp.Value.ToString(), permittedProperty.Value.ToString(), true) == 0;
                        }
                        else if (type == StringTable.GetErrorMessage(50796))
                        {
                            // The enforced value is the pattern and the local value is the list of
                            // candidates. See AnyValueMatches.
                            matches = AnyValueMatches(pp.Value.ToString(), permittedProperty.Value.ToString());
                        }
                        else
                        {
                            // Any other type is compared by its string form, ignoring case.
                            matches = string.Compare(permittedProperty.Value.ToString(), pp.Value.ToString(), true) == 0;
                        }

                        if (!matches)
                        {
                            // Only the first mismatch is reported and checking stops there. The
                            // message gets the local name, the enforced value and the local value,
                            // in that order.
                            errorMessage = string.Format(Resources.ClaimedProductPropertyFailed, permittedProperty.Name, pp.Value,
                                permittedProperty.Value);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private bool AnyValueMatches(string ppsEnforceProperty, string dbMatchedProperty)
        {
            // The local value is split on commas into candidates. The enforced value is split on
            // '&' if it contains one, otherwise on '|'. A matching test is case-sensitive and uses
            // substrings.
            var matches = dbMatchedProperty.Split(',');
            var useAnd = ppsEnforceProperty.Contains("&");
            var values = ppsEnforceProperty.Split(useAnd ? '&' : '|');
            // With '&', every part must be a substring of some candidate; otherwise one part is
            // enough. Example: "a&b" against "xa,yb" splits into parts a and b and candidates xa
            // and yb, so a is in xa, b is in yb, and the result is true. "a&c" gives false. With
            // '&' present, any '|' stays literal text inside a part.
            return useAnd ? values.All(value => matches.Any(match => match.Contains(value))) : values.Any(value => matches.Any(match => match.Contains(value)));
        }

        private bool ParseBooleanValue(string dv)
        {
            var result = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(dv))
                {
                    // Two string-table entries are checked first and mapped to false and true.
                    // Other text goes to Convert.ToBoolean, which accepts "True" or "False" in any
                    // case.
                    if (dv == StringTable.GetErrorMessage(50497))
                        result = false;
                    else if (dv == StringTable.GetErrorMessage(50559))
                        result = true;
                    else
                        result = Convert.ToBoolean(dv);
                }
            }
            catch { }
            // False is returned for blank input and for text Convert.ToBoolean rejects, because
            // the exception is swallowed.
            return result;
        }

        /// <summary>
        /// Serialize the internal representation of the ProductProperties.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            string xmlContent;
            // An empty list serializes to an empty string. SetValues returns at once on a blank
            // argument, so XmlValue keeps its earlier content in this case.
            if (_properties == null || _properties.Count == 0)
            {
                SetValues(string.Empty);
                xmlContent = String.Empty;
                return xmlContent;
            }
            var writer = new IsXmlArgument();
            writer.WriteStartElement(StringTable.GetErrorMessage(50539));
            // The loop casts each item, so every entry must be a QlmProductProperty. Serializing
            // also changes the list: an entry with a blank GUID is given a new one and keeps it
            // afterwards.
            foreach (QlmProductProperty pp in _properties)
            {
                if (string.IsNullOrWhiteSpace(pp.GUID))
                    pp.GUID = GetNewGuid();
                pp.Serialize(writer);
            }
            writer.WriteEndElement();
            // Only this path updates XmlValue from the list; the empty-list path above returns
            // without touching it.
            XmlValue = writer.ToString();
            xmlContent = XmlValue;
            return xmlContent;
        }

        /// <summary>
        /// Add a new Product Property.
        /// </summary>
        public void AddNewProductProperty()
        {
            string defaultName = StringTable.GetErrorMessage(50381);
            string defaultCategory = StringTable.GetErrorMessage(50420);
            // Tries names built from the default name and serial 1 up to 999 inside the default
            // category. For example, if serials 1 and 2 are taken (compared case-insensitively),
            // serial 3 is used. If all 999 are taken, the method returns without adding anything
            // and without any error.
            int serial = 1;
            while (serial < 1000)
            {
                string name = string.Format(StringTable.GetErrorMessage(50286), defaultName, serial);
                if (!FindProperty(defaultCategory, name, null))
                {
                    // The new entry starts with a null value, empty help and no enforcement, and
                    // gets a fresh generated GUID.
                    IQlmProductProperty pp = new QlmProductProperty(GetNewGuid(), name,
                        defaultCategory, null, StringTable.GetErrorMessage(50278),
                        "", EProductPropertyEnforce.None);
                    _properties.Add(pp);
                    return;
                }
                serial++;
            }
        }
        /// <summary>
        /// Add a new Product Property with the specified data.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="category"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="help"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public IQlmProductProperty AddProductProperty(string guid, string category, string name, string type, string help,
            string val)
        {
            return AddProductPropertyEx1(guid, category, name, type, help, val, EProductPropertyEnforce.None);
        }
        /// <summary>
        /// Add a new Product Property with the specified data.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="category"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="help"></param>
        /// <param name="val"></param>
        /// <param name="enforce"></param>
        /// <returns></returns>
        public IQlmProductProperty AddProductPropertyEx1(string guid, string category, string name, string type, string help,
            string val, EProductPropertyEnforce enforce)
        {
            object colval;
            // The type is trimmed before comparison and is stored trimmed. For the first type,
            // Convert.ToInt32 throws FormatException on text that is not a number and returns 0
            // for null. For the second, Convert.ToBoolean accepts only true or false text in any
            // case. A failed conversion throws before anything is added.
            type = type.Trim();
            colval = null;
            if (type == StringTable.GetErrorMessage(50217))
            {
                colval = Convert.ToInt32(val);
            }
            else if (type == StringTable.GetErrorMessage(48082))
            {
                colval = Convert.ToBoolean(val);
            }
            else
            {
                colval = val;
            }
            // No duplicate check is made on category, name or GUID, so repeated calls add repeated
            // entries.
            var pp = new QlmProductProperty(guid, name, category, colval, type, help, enforce);
            _properties.Add(pp);
            return pp;
        }

        /// <summary>
        /// Clear away any "unset" items in messages
        /// usefull fo rbrief/readability sake. e.g. "Support Until [Support-Date ]"
        /// Does not support nesting.
        /// </summary>
        /// <param name="leftSeparator"></param>
        /// <param name="rightSeparator"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static string ClearUnsetProductProperties(char leftSeparator, char rightSeparator, string message)
        {
            // The regex pattern is a string-table template with the two separator characters
            // inserted. Every match is then removed from the message, and a new Regex is built on
            // each call.
            var pattern = string.Format(StringTable.GetErrorMessage(47962), leftSeparator, rightSeparator);
            var myRegex = new Regex(pattern);
            return myRegex.Replace(message, string.Empty);
        }

        public static string GetNewGuid()
        {
            // The result has the form new_ followed by a hyphenated GUID and then _pp. Serialize
            // gives this form to entries that have no GUID.
            return "new_" + Guid.NewGuid() + "_pp";
        }

        public void SetValues(string xmlValues)
        {
            // Values are matched by GUID, ignoring case, through GetPropertyByID. Entries in the
            // input with no local match are ignored, and only Value is copied; the type, dates and
            // operation stay unchanged.
            if (string.IsNullOrWhiteSpace(xmlValues)) return;
            var updates = new QlmProductProperties(xmlValues);

            foreach (QlmProductProperty np in updates.Properties)
            {
                var existingProperty = GetPropertyByID(np.GUID);
                if (existingProperty != null)
                {
                    existingProperty.Value = np.Value;
                }
            }
        }

        /// <summary>
        /// Set all values from the product properties.
        /// </summary>
        public void SetValuesFromDefaultValues()
        {
            // The loop casts each item, so every entry must be a QlmProductProperty. Null entries
            // are skipped.
            foreach (QlmProductProperty cp in Properties)
            {
                if (cp != null)
                    cp.Value = cp.DefaultValue;
            }
        }

        /// <summary>
        /// Returns true if a property with this category and name exists in properties.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="name"></param>
        /// <param name="skipPP"></param>
        /// <returns></returns>
        public bool FindProperty(string category, string name, QlmProductProperty skipPP)
        {
            foreach (QlmProductProperty prop in _properties)
            {
                // skipPP is compared by reference, so one given object can be left out of the
                // check. For example, a property being renamed will not count as a clash with
                // itself.
                if (skipPP != null && skipPP == prop)
                    continue;
                if (string.Compare(prop.Name, name, true) == 0 &&
                    string.Compare(prop.Category, category, true) == 0)
                    return true;
            }
            return false;
        }

        public IQlmProductProperty GetPropertyByID(string id)
        {
            foreach (var pp in _properties)
            {
                // Returns the first entry whose GUID matches, ignoring case, or null when none
                // does.
                if (String.Compare(pp.GUID, id, true) == 0)
                    return pp;
            }
            return null;
        }

        /// <summary>
        /// Returns the product property by name or NULL if not found. Name comparison is case insensitive.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public QlmProductProperty GetProperty(string name)
        {
            // Matches on name alone. If the same name appears in two categories, the entry earlier
            // in the list is returned.
            foreach (QlmProductProperty prop in _properties)
            {
                if (String.Compare(prop.Name, name, true) == 0)
                    return prop;
            }
            return null;
        }

        /// <summary>
        /// Returns the Property with the matching category and name, or null if not found.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public IQlmProductProperty GetProperty(string category, string name)
        {
            foreach (QlmProductProperty prop in _properties)
            {
                if (string.Compare(prop.Name, name, true) == 0 &&
                    string.Compare(prop.Category, category, true) == 0)
                {
                    return prop;
                }
            }
            return null;
        }

        /// <summary>
        /// Merge properties into the current properties.
        /// </summary>
        /// <param name="mergeProperties"></param>
        /// <param name="alwaysMergeValue">if true, then the value is taken regardless of when it was last updated.</param>
        // ReSharper disable once CSharpWarnings::CS3003
        public void MergeProperties(IQlmProductProperties mergeProperties, bool alwaysMergeValue)
        {
            if (mergeProperties == null || mergeProperties.Count == 0)
                return;
            // The cutoff is 1000 days before the current UTC time. Because && binds tighter than
            // ||, an incoming value is taken when alwaysMergeValue is true, or when the value is
            // non-null and its LastValueUpdated is older than that cutoff.
            var longAgo = DateTime.UtcNow;
            longAgo = longAgo.AddDays(-1000);
            foreach (QlmProductProperty property in (mergeProperties.Properties))
            {
                if (alwaysMergeValue || property.Value != null && property.LastValueUpdated < longAgo)
                {
                    // Incoming properties are matched by category and name, ignoring case. One
                    // with no local match is skipped, so a merge never adds new entries.
                    var existing = GetProperty(property.Category, property.Name);
                    if (existing == null)
                        continue;
                    // For this type, with an operation set, both values are cast to int. Increment
                    // adds the incoming value and Decrement subtracts it: existing 5 with incoming
                    // 3 gives 8 or 2. Any other operation leaves the value as it was.
                    if (existing.Type == StringTable.GetErrorMessage(47875) && property.Operation != EProductPropertyOperation.None)
                    {
                        var pis = (int)existing.Value;
                        var pim = (int)property.Value;
                        if (property.Operation == EProductPropertyOperation.Increment)
                        {
                            existing.Value = pis + pim;
                        }
                        else
                        {
                            if (property.Operation == EProductPropertyOperation.Decrement)
                            {
                                existing.Value = pis - pim;
                            }
                        }
                    }
                    else
                    {
                        //update directly.
                        existing.Value = property.Value;
                    }
                    // The incoming timestamp is copied in every merged case, including when an
                    // unrecognised operation left the value unchanged.
                    existing.LastValueUpdated = property.LastValueUpdated;
                }
            }
        }

        public void AddProductProperty(IQlmProductProperty pp)
        {
            _properties.Add(pp);
        }

        public void RemoveProductProperty(IQlmProductProperty pp)
        {
            _properties.Remove(pp);
        }

        public void ClearProductProperties()
        {
            _properties.Clear();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter replaces the backing list wholesale, and the getter exposes it for binding
        /// and direct editing. The casting loops elsewhere expect its items to be
        /// QlmProductProperty instances.
        /// </summary>
        public BindingList<IQlmProductProperty> Properties
        {
            get
            {
                return _properties;
            }
            set
            {
                _properties = value;
            }
        }

        public int Count
        {
            get
            {
                return _properties.Count;
            }
        }

        /// <summary>
        /// Returns a new array in list order. An empty list gives an empty array, whereas
        /// GetSortedList gives null.
        /// </summary>
        public IQlmProductProperty[] GetProperties()
        {
            var myArray = new IQlmProductProperty[_properties.Count];
            int i = 0;
            foreach (var pp in _properties)
            {
                myArray[i] = pp;
                i++;
            }
            return myArray;
        }

        /// <summary>
        /// Builds one string by formatting each property's name and value with a string-table
        /// template and joining them. Null entries and entries with a null name or value are left
        /// out, and an empty list gives an empty string.
        /// </summary>
        public string BuildPropertiesDisplay()
        {
            var result = string.Empty;
            if (_properties != null)
            {
                foreach (var p in _properties)
                {
                    if (p != null)
                    {
                        if (p.Value != null && p.Name != null)
                        {
                            result += String.Format(StringTable.GetErrorMessage(47629), p.Name, p.Value.ToString());
                        }
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
