/*
 * Static helpers that read, write and find XML attributes and elements on XmlDocument and XmlNode
 * trees, run XPath queries against files and navigators, and load XML text into a DataSet. Most
 * methods catch every exception and fall back to a default (the caller's value, an empty string,
 * zero, false or null), so a missing node, a missing attribute and an unparsable value usually
 * look the same to the caller, while the DataSet loaders let reader errors propagate. Array
 * properties are stored as numbered attributes such as Args__0, Args__1, which WriteArrayProperty
 * writes and ReadArrayProperty reads back until the first missing index. Element text is read in
 * layers: GetNodeInnerText feeds GetStringNodeValue, which feeds the int and bool readers. The
 * class holds no mutable state and every public method is static.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace DorveTo
{
    /// <summary>
    /// Stateless helper class; callers use its static methods directly and need no instance.
    /// </summary>
    public class QlmXmlUtils
    {
        private const string sClassName = "QlmXmlUtils";

        // Used for property instances and resource instances
        public const string INSTANCE_SEPARATOR = "__";

        /// <summary>
        /// Returns the attribute's raw text, including an empty string if the attribute is present
        /// but empty; the default is returned only when the node or the attribute is missing.
        /// </summary>
        public static string GetStringAttribute(XmlNode xmlNode,string strAttribute,string strDefault)
        {
            string strValue = strDefault;
            try 
            {
                // Checking the attribute for null before reading Value keeps a missing attribute
                // on the default path instead of throwing.
                if(xmlNode != null && xmlNode.Attributes[strAttribute] != null)
                    strValue = xmlNode.Attributes[strAttribute].Value;
            } 
            catch
            {
            }
            return strValue;
        }
        /// <summary>
        /// An empty attribute keeps the default, and text that Convert.ToBoolean rejects, such as
        /// "1" or "yes", throws inside the try and also leaves the default; "True" and "false" are
        /// accepted in any case.
        /// </summary>
        public static bool GetBoolAttribute(XmlNode xmlNode,string strAttribute,bool bDefault)
        {
            bool bValue = bDefault;
            try 
            {
                if(xmlNode != null && xmlNode.Attributes[strAttribute] != null)
                {
                    string str = xmlNode.Attributes[strAttribute].Value;
                    // Convert.ToBoolean throws on an empty string, so empty text is filtered out
                    // here and the default is kept.
                    bool bIsBool = str.Length > 0;
                    if(bIsBool)
                        bValue = Convert.ToBoolean(str);
                }
            }
            catch
            {
            }
            return bValue;
        }
        /// <summary>
        /// Works the same way as GetBoolAttribute: an empty or unparsable value returns bDefault,
        /// and only text that Convert.ToBoolean accepts changes the result.
        /// </summary>
        public static bool GetIsBoolAttribute(XmlNode xmlNode,string strAttribute,bool bDefault)
        {
            bool bValue = bDefault;
            try 
            {
                if(xmlNode != null && xmlNode.Attributes[strAttribute] != null)
                {
                    string str = xmlNode.Attributes[strAttribute].Value;
                    bool bIsBool = str.Length > 0;
                    if(bIsBool)
                        bValue = Convert.ToBoolean(str);
                }
            }
            catch
            {
            }
            return bValue;
        }
        /// <summary>
        /// Negative or too-large text, for example "-1" or "5000000000", makes Convert.ToUInt32
        /// throw an OverflowException, which is swallowed, so nDefault is returned.
        /// </summary>
        public static uint GetUInt32Attribute(XmlNode xmlNode,string strAttribute,uint nDefault)
        {
            uint nValue = nDefault;
            try 
            {
                if(xmlNode != null && xmlNode.Attributes[strAttribute] != null)
                {
                    string str = xmlNode.Attributes[strAttribute].Value;
                    bool bIsInt = str.Length > 0;
                    if(bIsInt)
                        nValue = Convert.ToUInt32(str);
                }
            }
            catch
            {
            }
            return nValue;
        }
        /// <summary>
        /// Empty text keeps nDefault, and text that is not a valid Int32, for example "12a" or
        /// "3000000000", is caught and also returns nDefault.
        /// </summary>
        public static Int32 GetInt32Attribute(XmlNode xmlNode,string strAttribute,Int32 nDefault)
        {
            Int32 nValue = nDefault;
            try 
            {
                if(xmlNode != null && xmlNode.Attributes[strAttribute] != null)
                {
                    string str = xmlNode.Attributes[strAttribute].Value;
                    bool bIsInt = str.Length > 0;
                    if(bIsInt)
                        nValue = Convert.ToInt32(str);
                }
            }
            catch
            {
            }
            return nValue;
        }
        /// <summary>
        /// Only updates an attribute that already exists and never creates one; use
        /// AddBoolAttribute to create it. The value is written as "True" or "False", which
        /// GetBoolAttribute reads back.
        /// </summary>
        public static void SetBoolAttribute(XmlNode xmlNode,string strAttribute,bool bValue)
        {
            XmlAttribute attribute;
            try
            {
                if(xmlNode != null)
                {
                    attribute = xmlNode.Attributes[strAttribute];
                    bool bAttributeExists = attribute != null;
                    if(bAttributeExists)
                        attribute.Value = bValue.ToString();
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Overwrites an existing attribute with the decimal text of nValue; if the node or the
        /// attribute is missing, nothing is written.
        /// </summary>
        public static void SetUInt32Attribute(XmlNode xmlNode,string strAttribute,uint nValue)
        {
            XmlAttribute attribute;
            try
            {
                if(xmlNode != null)
                {
                    attribute = xmlNode.Attributes[strAttribute];
                    bool bAttributeExists = attribute != null;
                    if(bAttributeExists)
                        attribute.Value = nValue.ToString();
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Changes only an attribute that is already present, so a caller that needs the attribute
        /// to exist afterwards should use AddStringAttribute instead.
        /// </summary>
        public static void SetStringAttribute(XmlNode xmlNode,string strAttribute,string strValue)
        {
            XmlAttribute attribute;
            try
            {
                if(xmlNode != null)
                {
                    attribute = xmlNode.Attributes[strAttribute];
                    bool bAttributeExists = attribute != null;
                    if(bAttributeExists)
                        attribute.Value = strValue;
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Upsert: an existing attribute is overwritten, otherwise a new attribute is created from
        /// doc and appended. doc must be the document that owns xmlNode, because an attribute
        /// created by another document cannot be appended to this node.
        /// </summary>
        public static void AddStringAttribute(XmlDocument doc,XmlNode xmlNode,string strAttribute,string strValue)
        {
            XmlAttribute attribute;
            try
            {
                bool bNodeExists = (xmlNode != null);
                if(bNodeExists)
                {
                    attribute = xmlNode.Attributes[strAttribute];
                    bool bAttributeExists = attribute != null;
                    if(bAttributeExists)
                            attribute.Value = strValue;
                    else
                    {
                        attribute = doc.CreateAttribute(strAttribute);
                        attribute.Value = strValue;
                        xmlNode.Attributes.Append(attribute);
                    }
                }
            }
            catch(Exception)
            {
                attribute = doc.CreateAttribute(strAttribute);
                attribute.Value = strValue;
                xmlNode.Attributes.Append(attribute);
            }
        }
        /// <summary>
        /// Same upsert as AddStringAttribute, writing the value as decimal text, for example 42
        /// becomes "42".
        /// </summary>
        public static void AddUInt32Attribute(XmlDocument doc,XmlNode xmlNode,string strAttribute,uint uValue)
        {
            XmlAttribute attribute;
            try
            {
                bool bNodeExists = (xmlNode != null);
                if(bNodeExists)
                {
                    attribute = xmlNode.Attributes[strAttribute];
                    bool bAttributeExists = attribute != null;
                    if(bAttributeExists)
                            attribute.Value = uValue.ToString();
                    else
                    {
                        attribute = doc.CreateAttribute(strAttribute);
                        attribute.Value = uValue.ToString();
                        xmlNode.Attributes.Append(attribute);
                    }
                }
            }
            catch(Exception)
            {
                attribute = doc.CreateAttribute(strAttribute);
                attribute.Value = uValue.ToString();
                xmlNode.Attributes.Append(attribute);
            }
        }
        /// <summary>
        /// Same upsert as AddStringAttribute, writing "True" or "False", which the bool readers in
        /// this class accept.
        /// </summary>
        public static void AddBoolAttribute(XmlDocument doc,XmlNode xmlNode,string strAttribute,bool bValue)
        {
            XmlAttribute attribute;
            try
            {
                bool bNodeExists = (xmlNode != null);
                if(bNodeExists)
                {
                    attribute = xmlNode.Attributes[strAttribute];
                    bool bAttributeExists = attribute != null;
                    if(bAttributeExists)
                            attribute.Value = bValue.ToString();
                    else
                    {
                        attribute = doc.CreateAttribute(strAttribute);
                        attribute.Value = bValue.ToString();
                        xmlNode.Attributes.Append(attribute);
                    }
                }
            }
            catch(Exception)
            {
                attribute = doc.CreateAttribute(strAttribute);
                attribute.Value = bValue.ToString();
                xmlNode.Attributes.Append(attribute);
            }
        }
        /// <summary>
        /// Returns the first node matching xpath and, when bCreate is set and nothing matches,
        /// builds the missing chain of elements one '/' segment at a time. For example
        /// "Settings/Server/Port" under an empty parent creates Settings, then Server inside it,
        /// then Port, and returns Port. Without bCreate a missing node returns null.
        /// </summary>
        public static XmlNode SelectSingleNode(XmlDocument doc,XmlNode nodeParent,string xpath,bool bCreate)
        {
            XmlNode node = null;

            // First, check whether the node already exists
            node = doc.SelectSingleNode(xpath);

            // Second, create the node(s) if it does not exist and creation is requested
            bool bCreationRequired = node == null & bCreate;

            if(bCreationRequired)
            {
                // split the tags in xpath
                char[] sep = {'/'};
                // Each segment is used both as an XPath step and as an element name, so only plain
                // element names give a usable chain; a segment that is not a valid element name
                // makes CreateElement throw, and this method does not catch that.
                string[] path = xpath.Split(sep);

                bool bParentFound = nodeParent != null;
                // With no parent given, the walk starts at the document itself, so the first
                // segment becomes the root element when it does not yet exist.
                if(!bParentFound)
                    nodeParent = doc;

                for(int i=0;i<path.Length;i++)
                {
                    // Segments that already exist are reused, so only the missing tail of the path
                    // is created and repeated calls do not duplicate elements.
                    node = nodeParent.SelectSingleNode(path[i]);
                    bool bIsEmpty = node == null;
                    if(bIsEmpty)
                    {
                        // Missing nodes are created and appended to the tree
                        node = doc.CreateElement(path[i]);
                        nodeParent.AppendChild(node);
                    }
                    // Descending into the found or created node makes the next segment a child of
                    // it, and the last node reached is the one returned.
                    nodeParent = node;
                }
            }

            return node;
        }
        /// <summary>
        /// Creates an element with the given name from doc and appends it under nodeParent. Returns
        /// null if creation or appending fails, for example when nodeParent is null or the name is
        /// not a valid element name.
        /// </summary>
        public static XmlNode AddNode(XmlDocument doc,XmlNode nodeParent,string name)
        {
            XmlNode node = null;
            try
            {
                node = doc.CreateElement(name);
                nodeParent.AppendChild(node);
            }
            catch(Exception)
            {
            }
            return node;
        }
        /// <summary>
        /// Scans only the direct children of startNode, not deeper descendants, and returns the
        /// first child that carries the attribute, whatever its value; returns null if none does or
        /// startNode is null.
        /// </summary>
        public static XmlNode FindAttribute(XmlNode startNode,string strAttribute)
        {
            XmlNode foundNode = null;

            try
            {
                XmlNode node = startNode.FirstChild;
                while(node != null)
                {
                    try
                    {
                        // Text and comment nodes have a null Attributes collection, so this line
                        // throws for them; the inner catch swallows that and the loop moves on to
                        // the next sibling.
                        XmlAttribute attribute = node.Attributes[strAttribute];
                        bool bIsFound = attribute != null;
                        if(bIsFound)
                        {
                            foundNode = node;
                            break;
                        }
                    }
                    catch
                    {
                    }

                    node = node.NextSibling;
                }
            }
            catch
            {
            }

            return foundNode;
        }

        /// <summary>
        /// Like the other overload, but the attribute value must also match strValue ignoring case,
        /// so "Server" matches "server". The first matching child is returned, and null if none
        /// matches.
        /// </summary>
        public static XmlNode FindAttribute(XmlNode startNode,string strAttribute,string strValue)
        {
            XmlNode foundNode;
            try
            {
                XmlNode node = startNode.FirstChild;
                while(node != null)
                {
                    try
                    {
                        XmlAttribute attribute = node.Attributes[strAttribute];
                        bool bIsFound = attribute != null;
                        if(bIsFound)
                        {
                            // case insensitive comparison
                            bool bIsMatch = String.Compare(attribute.Value,strValue,true) == 0;
                            if(bIsMatch)
                                return node;
                        }
                    }
                    catch
                    {
                    }

                    node = node.NextSibling;
                }
            }
            catch(Exception)
            {
            }
            foundNode = null;

            return foundNode;
        }
        /// <summary>
        /// Reads the whole file as text and parses it with LoadXml. Any read or parse error is
        /// swallowed, so a document object is returned in every case and null cannot be used to
        /// detect failure.
        /// </summary>
        public static XmlDocument LoadDocument(string strFileName)
        {
            StreamReader stream = null;
            XmlDocument doc = null;
            try
            {
                doc = new XmlDocument();
                // A null resolver stops the parser from fetching external resources such as DTDs
                // named in the file.
                doc.XmlResolver = null;

                stream = File.OpenText(strFileName);
                string strXml = stream.ReadToEnd();

                doc.LoadXml(strXml);
            }
            catch(XmlException)
            {
            }
            catch(Exception)
            {
            }
            finally
            {
                // Closing in finally releases the file handle whether or not parsing succeeded.
                if (stream != null) stream.Close();
            }
            return doc;
        }
        /// <summary>
        /// Opens and parses the file on every call, takes the first node the XPath selects and
        /// returns the named attribute without a namespace. A missing file, invalid XPath or no
        /// match all give an empty string.
        /// </summary>
        public static string GetAttributeFromXmlFile(string strXmlFile,string xpath,string attribute)
        {
            try
            {
                // Create a new XPathDocument object.
                XPathDocument docXPath = new XPathDocument(strXmlFile);
                bool bNotNull = docXPath != null;
                if(bNotNull)
                {
                    XPathNavigator nav = docXPath.CreateNavigator();

                    XPathNodeIterator it = nav.Select(xpath);
                    bool bNotEmpty = it.MoveNext();
                    if(bNotEmpty)
                    {
                        try
                        {
                            XPathNavigator current = it.Current;
                            // If the attribute is missing, MoveToAttribute returns false and the
                            // navigator stays on the element. An empty string is then returned.
                            bool bFound = current.MoveToAttribute(attribute,string.Empty);
                            string strValue = bFound ? current.Value : string.Empty;
                            return strValue;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns an iterator over the nodes xpath selects in the file, positioned before the
        /// first node, so callers must call MoveNext before reading Current. Returns null if the
        /// file cannot be parsed or the expression does not compile.
        /// </summary>
        public static XPathNodeIterator GetXPathNodeIterator(string strXmlFile,string xpath)
        {
            try
            {
                // Create a new XPathDocument object.
                XPathDocument docXPath = new XPathDocument(strXmlFile);

                bool bNotNull = docXPath != null;
                if(bNotNull)
                {
                    XPathNavigator nav = docXPath.CreateNavigator();
                    XPathExpression expr = XPathExpression.Compile(xpath);

                    XPathNodeIterator it = nav.Select(expr);
                    return it;
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Same lookup as GetAttributeFromXmlFile, but run against a navigator the caller already
        /// holds, so the file is not parsed again for each query.
        /// </summary>
        public static string GetAttributeFromXPath(XPathNavigator nav,string xpath,string attribute)
        {
            string strValue = string.Empty;
            try
            {
                XPathNodeIterator it = nav.Select(xpath);
                bool bNotEmpty = it.MoveNext();
                if(bNotEmpty)
                {
                    XPathNavigator current = it.Current;
                    // The same rule applies here as in GetAttributeFromXmlFile: a missing
                    // attribute yields an empty string. When found, the navigator is left on the
                    // attribute.
                    if(current.MoveToAttribute(attribute,string.Empty))
                        strValue = current.Value;
                }
            }
            catch(Exception)
            {
            }
            return strValue;
        }
        /// <summary>
        /// Returns the parsed value of the named attribute; a missing attribute, a null collection
        /// or text such as "1" that Convert.ToBoolean rejects all give false, so a stored false and
        /// a failure look the same.
        /// </summary>
        public static bool ReadBoolProperty(XmlAttributeCollection dictAttributes,string strObject,string strProperty)
        {
            try
            {
                XmlAttribute attribute = dictAttributes[strProperty];
                if(attribute != null)
                {
                    string strValue = attribute.Value;
                    bool bValue = Convert.ToBoolean(strValue);
                    return bValue;
                }
            }
            catch(Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Returns the attribute's text, or an empty string when the attribute or the collection is
        /// missing.
        /// </summary>
        public static string ReadStringProperty(XmlAttributeCollection dictAttributes,string strObject,string strProperty)
        {
            try
            {
                XmlAttribute attribute = dictAttributes[strProperty];
                if(attribute != null)
                {
                    string strValue = attribute.Value;
                    return strValue;
                }
            }
            catch(Exception)
            {
            }
            return string.Empty;
        }
        /// <summary>
        /// A missing attribute and an unparsable or out-of-range value all return 0, the same as a
        /// stored "0".
        /// </summary>
        public static uint ReadUInt32Property(XmlAttributeCollection dictAttributes,string strObject,string strProperty)
        {
            try
            {
                XmlAttribute attribute = dictAttributes[strProperty];
                if(attribute != null)
                {
                    string strValue = attribute.Value;
                    uint nValue = Convert.ToUInt32(strValue);
                    return nValue;
                }
            }
            catch(Exception)
            {
            }
            return 0;
        }
        /// <summary>
        /// Values outside 0 to 65535, for example "70000", make Convert.ToUInt16 throw, and 0 is
        /// returned.
        /// </summary>
        public static ushort ReadUInt16Property(XmlAttributeCollection dictAttributes,string strObject,string strProperty)
        {
            try
            {
                XmlAttribute attribute = dictAttributes[strProperty];
                if(attribute != null)
                {
                    string strValue = attribute.Value;
                    ushort nValue = Convert.ToUInt16(strValue);
                    return nValue;
                }
            }
            catch(Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Reads an array of string properties from an attribute collection
        /// minItems is used to pad arrays
        /// </summary>
        public static string[] ReadArrayProperty(XmlAttributeCollection dictAttributes,string strObject,string strProperty,int minItems)
        {
            // Reads Prop__0, Prop__1 and so on, stopping at the first index that has no attribute.
            // Empty values are skipped rather than kept, so later items shift down. Example:
            // Prop__0="a", Prop__1="", Prop__2="b", no Prop__3 gives {"a","b"}.
            string strValue = string.Empty;
            ArrayList list = new ArrayList();
            string strAttribute = string.Empty;
            // The loop has no upper bound; it ends only through one of the break statements, when
            // an index is missing or a lookup fails.
            for(int i=0;;i++)
            {
                try
                {
                    strValue = string.Empty;
                    strAttribute = String.Format("{0}__{1}",strProperty,i);
                    if(dictAttributes[strAttribute] == null)
                        break;
                    strValue = dictAttributes[strAttribute].Value;
                    if(strValue == null)
                        break;
                    bool bIsEmpty = strValue.Length == 0;
                    if(!bIsEmpty)
                        list.Add(strValue);
                }
                catch(Exception)
                {
                    break;
                }
            }
            int size = list.Count;
            // A minItems of -1 turns padding off. Example: two items read with minItems 4 give an
            // array of length 4 whose last two slots are null, not empty strings.
            bool bArrayTooShort = minItems > -1 && minItems > size;
            if(bArrayTooShort)
                size = minItems;
            string[] arr = new string[size];
            list.CopyTo(arr,0);
            return arr;
        }
        // Write array of strings into stored XmlDocument
        // Replaces existing strings by reusing/overwriting existing attributes
        public static void WriteArrayProperty(XmlDocument doc,XmlAttributeCollection dictAttributes,string strObject,string strProperty,string[] values)
        {
            // Sets Prop__i to values[i] for each index, creating any attribute that is missing.
            // Attributes past values.Length are left untouched, and because ReadArrayProperty
            // reads until the first gap, those leftover entries are read back after a shorter
            // array is written.
            try
            {
                // Overwrite the original arguments
                for(int i=0;i<values.Length;i++)
                {
                    string strAttribute = String.Format("{0}__{1}",strProperty,i);
                    bool bIsNew = dictAttributes[strAttribute] == null;
                    if(bIsNew)
                    {
                        XmlAttribute attribute = doc.CreateAttribute(strAttribute);
                        // Appending to the collection attaches the new attribute to its owner
                        // element, and the assignment below then sets its value through the same
                        // name.
                        dictAttributes.Append(attribute);
                    }
                    dictAttributes[strAttribute].Value = values[i];
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Replace each element of the array with an empty string
        /// </summary>
        public static void ClearArrayProperty(string[] arr)
        {
            // Keeps the array length and sets every slot, including null ones, to an empty string;
            // a null array is caught and left as is.
            try
            {
                for(int i=0;i<arr.Length;i++)
                {
                    arr.SetValue(string.Empty,i);
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Reads an attribute through the navigator and, on success, moves back to the parent so
        /// the caller's navigator ends up on the element again. When the attribute is missing,
        /// MoveToAttribute leaves the position unchanged. A null navigator throws, because nothing
        /// here catches it.
        /// </summary>
        public static string GetAttribute(XPathNavigator sub,string attribute)
        {
            string strValue = string.Empty;
            bool bSuccess = sub.MoveToAttribute(attribute,string.Empty);
            if(bSuccess)
            {
                strValue = sub.Value;
                sub.MoveToParent();
            }
            return strValue;
        }
        /// <summary>
        /// Returns the combined text of the first node nodeName selects under parentNode, or an
        /// empty string if nothing matches, parentNode is null or the XPath is invalid.
        /// </summary>
        public static string GetNodeInnerText(XmlNode parentNode,string nodeName)
        {
            string strValue = string.Empty;
            try
            {
                XmlNode node = parentNode.SelectSingleNode(nodeName);
                bool bFound = node != null;
                if(bFound)
                {
                    strValue = node.InnerText;
                }
            }
            catch(Exception)
            {
            }
            return strValue;
        }
        /// <summary>
        /// convert xmlNode's contents to int
        /// .Net throws exception in the case of an empty xml string
        /// So wrap in exception handler.
        /// </summary>
        public static int GetIntNodeValue(XmlNode parentNode,string tag,int defaultVal)
        {
            // Whitespace-only text counts as missing. Example: <Count> 12 </Count> gives 12
            // because Convert.ToInt32 allows surrounding whitespace, while <Count>abc</Count>
            // returns defaultVal.
            int retVal = defaultVal;
            string strText = QlmXmlUtils.GetStringNodeValue(parentNode,tag,string.Empty);
            bool bHasValue = !string.IsNullOrWhiteSpace(strText);
            if(bHasValue)
            {
                try
                {
                    retVal = Convert.ToInt32(strText);
                }
                catch
                {
                }
            }
            return retVal;
        }
        /// <summary>
        /// An empty or missing element returns defaultVal, and text that Convert.ToBoolean rejects,
        /// such as "1", is caught and also returns defaultVal.
        /// </summary>
        public static bool GetBoolNodeValue(XmlNode parentNode,string tag,bool defaultVal)
        {
            bool result = defaultVal;
            string strText = QlmXmlUtils.GetStringNodeValue(parentNode,tag,string.Empty);
            bool bHasValue = !string.IsNullOrWhiteSpace(strText);
            if(bHasValue)
            {
                try
                {
                    result = Convert.ToBoolean(strText);
                }
                catch
                {
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the element's text untrimmed when it contains any non-whitespace character;
        /// missing, empty or whitespace-only text returns defaultVal.
        /// </summary>
        public static string GetStringNodeValue(XmlNode parentNode,string tag,string defaultVal)
        {
            string retVal = defaultVal;
            string strText = QlmXmlUtils.GetNodeInnerText(parentNode,tag);
            var hasValue = !string.IsNullOrWhiteSpace(strText);
            if(hasValue)
            {
                retVal = strText;
            }
            return retVal;
        }
        /// <summary>
        /// Instance helper with the same lookup as GetNodeInnerText but without exception handling,
        /// so a null parent or bad XPath throws to the caller.
        /// </summary>
        private string GetNodeValue(XmlNode parentNode,string tag)
        {
            string strText = string.Empty;
            XmlNode node = parentNode.SelectSingleNode(tag);
            bool bFound = node != null;
            if(bFound)
            {
                strText = node.InnerText;
            }
            return strText;
        }
        /// <summary>
        /// Detect a byte order mark at the start of the xml string
        /// </summary>
        public static bool HasBOM(string xml,out Encoding encoding)
        {
            // Looks for a byte-order mark in the UTF-8 encoding of the string, not in the original
            // file bytes. A string that begins with the character U+FEFF encodes to EF BB BF and
            // is reported as UTF-8.
            var bHasBOM = false;

            var bytes = Encoding.UTF8.GetBytes(xml);

            // When no mark matches, the out parameter is still set, to Encoding.Default, and the
            // method returns false.
            encoding = System.Text.Encoding.Default;

            var bUTF7 = bytes[0] == 0x2b && bytes[1] == 0x2f && bytes[2] == 0x76;

            if(bUTF7)
            {
                encoding = System.Text.Encoding.UTF7;
                bHasBOM = true;
            }
            else
            {
                // The checks run in a fixed order and the first match wins, so each later branch
                // is tested only when every earlier signature failed.
                var bUTF8 = bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf;
                if(bUTF8)
                {
                    encoding = System.Text.Encoding.UTF8;
                    bHasBOM = true;
                }
                else
                {
                    var bUnicode = bytes[0] == 0xff && bytes[1] == 0xfe;
                    if(bUnicode)
                    {
                        encoding = System.Text.Encoding.Unicode;
                        bHasBOM = true;
                    }
                    else
                    {
                        var bBigEndianUnicode = bytes[0] == 0xfe && bytes[1] == 0xff;
                        if(bBigEndianUnicode)
                        {
                            encoding = System.Text.Encoding.BigEndianUnicode;
                            bHasBOM = true;
                        }
                        else
                        {
                            var bUTF32 = bytes[0] == 0x00 && bytes[1] == 0x00 && bytes[2] == 0xfe && bytes[3] == 0xff;
                            if(bUTF32)
                            {
                                encoding = System.Text.Encoding.UTF32;
                                bHasBOM = true;
                            }
                        }
                    }
                }
            }
            return bHasBOM;
        }
        /// <summary>
        /// Remove BOM from the xml string
        /// </summary>
        public static string RemoveBOM(string xml)
        {
            string strResult;
            // Null, empty and whitespace-only input all become an empty string, so whitespace-only
            // XML is not kept.
            var bIsNull = String.IsNullOrWhiteSpace(xml);
            if(bIsNull)
            {
                // An empty string has no BOM
                strResult = string.Empty;
            }
            else
            {
                // Zero-width space \u200B
                strResult = xml.TrimStart('\uFEFF','\u200B');
            }
            return strResult;
        }

        /// <summary>
        /// Read schema and data of an xml fragment into a DataSet
        /// </summary>
        public static DataSet LoadDataSetFromXml1(string xmlContent,bool unused)
        {
            // The XmlTextReader overload used here parses xmlContent as an element fragment, so
            // text without an XML declaration or with several top-level elements can be read.
            // Exceptions from the reader or DataSet are not caught.
            DataSet ds = new DataSet("LicenseServer");
            XmlTextReader reader = new XmlTextReader(xmlContent,XmlNodeType.Element,null);
            reader.XmlResolver = null;
            // An empty string skips both reads and returns the empty "LicenseServer" DataSet.
            if(xmlContent.Length > 0)
            {
                ds.ReadXmlSchema(reader); // Load schema first
                ds.ReadXml(reader); // read xml data into Dataset
            }
            return ds;
        }

        /// <summary>
        /// xml may contain only schema
        /// This method requires tables to have the same name as their XmlNode name
        /// </summary>
        public static DataSet LoadDataSetFromXml(string xmlContent)
        {
            // Loads both schema and data, with the same null and empty rules as the two-argument
            // overload.
            DataSet licensedata = QlmXmlUtils.LoadDataSetFromXml(xmlContent,false);
            return licensedata;
        }
        /// <summary>
        /// xml may contain only schema
        /// This method requires tables to have the same name as their XmlNode name
        /// </summary>
        public static DataSet LoadDataSetFromXml(string xmlContent,bool loadSchemaOnly)
        {
            // Returns null for null, empty or whitespace-only content. Errors raised while reading
            // are not caught and reach the caller, after the finally blocks have disposed the
            // reader.
            bool bIsEmpty = string.IsNullOrWhiteSpace(xmlContent);
            if(bIsEmpty)
                return null;

            DataSet dsLicense = new DataSet("LicenseServer");

            XmlReaderSettings settings = new XmlReaderSettings();
            // CloseInput false leaves the StringReader open when the XmlReader is disposed; a new
            // StringReader is created for any second pass.
            settings.CloseInput = false;
            settings.IgnoreWhitespace = false;
            XmlParserContext context = null;
            XmlReader reader = XmlReader.Create(new StringReader(xmlContent),settings,context);
            try
            {
                bool bHasContent = xmlContent.Length > 0;
                if(bHasContent)
                {
                    bool bLoadSchemaOnly = loadSchemaOnly;
                    if(bLoadSchemaOnly)
                        // Load the schema only
                        dsLicense.ReadXmlSchema(reader);
                    else
                    {
                        // MoveToContent skips the XML declaration, comments and whitespace so
                        // ReadXml starts on the first element.
                        reader.MoveToContent();
                        //Load tables with their schemas
                        dsLicense.ReadXml(reader,XmlReadMode.Fragment);
                    }
                }
            }
            finally
            {
                bool bNotNull = reader != null;
                if(bNotNull)
                {
                    ((IDisposable)reader).Dispose();
                }
            }
            // If fragment mode produced no tables, the XML is parsed a second time in Auto mode.
            // The first reader has already been consumed and disposed, so a fresh reader over the
            // same text is required.
            var bHasNoTables = dsLicense.Tables == null || dsLicense.Tables.Count == 0;
            if(bHasNoTables)
            {
                reader = XmlReader.Create(new StringReader(xmlContent),settings,context);
                try
                {
                    bool bIsNotNull = xmlContent.Length > 0;
                    if(bIsNotNull)
                    {
                        bool bLoadSchemaOnly = loadSchemaOnly;
                        if(bLoadSchemaOnly)
                            // Load the schema only
                            dsLicense.ReadXmlSchema(reader);
                        else
                        {
                            reader.MoveToContent();
                            // Auto mode lets the DataSet choose how to read the data, for example
                            // using an inline schema when one is present or inferring tables
                            // otherwise.
                            dsLicense.ReadXml(reader,XmlReadMode.Auto);
                        }
                    }
                }
                finally
                {
                    bool bNotNull = reader != null;
                    if(bNotNull)
                    {
                        ((IDisposable)reader).Dispose();
                    }
                }
            }
            return dsLicense;
        }
    }
}
