#nullable disable
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using QlmIO;
using System.Runtime.InteropServices;

namespace DorveTo
{
    /// <summary>
    /// Represents a product property.
    /// <para />
    /// A product property is a name/value pair that can be associated with a product.
    /// </summary>
    [Guid("3654F0CF-DA1E-43E1-A8DE-079A4A0DED9C")]
    [ComVisible(true), ProgId("Bratelor.QlmProductProperty")]
    public class QlmProductProperty : IQlmProductProperty, IComparable<IQlmProductProperty>
    {
        /// <summary>
        /// Creates an empty <see cref="IQlmProductProperty"/>.
        /// </summary>
        public QlmProductProperty()
        {
        }

        /// <summary>
        /// Creates an <see cref="IQlmProductProperty"/> using parameters.
        /// </summary>
        /// <param name="guid">Specifies the ID of the <see cref="IQlmProductProperty"/>.</param>
        /// <param name="name">Specifies the name of the <see cref="IQlmProductProperty"/>.</param>
        /// <param name="category">Specifies the category of the <see cref="IQlmProductProperty"/> (see <see cref="IQlmProductProperty.Category"/>).</param>
        /// <param name="val">Specifies the value of the <see cref="IQlmProductProperty"/>.</param>
        /// <param name="type">Specifies the type of the <see cref="IQlmProductProperty"/>.</param>
        /// <param name="help">Specifies the help message for the <see cref="IQlmProductProperty"/>.</param>
        /// <param name="enforce">Specifies the enforcement of the <see cref="IQlmProductProperty"/>.</param>
        public QlmProductProperty(string guid, string name, string category, object val, string type, string help, EProductPropertyEnforce enforce)
        {
            // Fields are assigned directly, so a property built this way keeps default (MinValue)
            // timestamps until a setter runs.
            m_sCategory = category;
            m_sGuid = guid;
            m_sName = name;
            m_oValue = val;
            m_sType = type;
            m_sHelp = help;
            m_enforce = enforce;
        }

        /// <summary>
        /// Create a copy from an exisiting source <see cref="IQlmProductProperty"/>.
        /// </summary>
        /// <param name="src">Specifies an existing <see cref="IQlmProductProperty"/> to copy to the new instance.</param>
        public QlmProductProperty(IQlmProductProperty src)
        {
            // The copy also keeps both timestamps and the expiry date; because fields are assigned
            // directly, the copy does not get fresh timestamps from the property setters.
            m_sGuid = src.ID;
            m_oDefaultValue = src.DefaultValue;
            m_sCategory = src.Category;
            m_sName = src.Name;
            m_oValue = src.PropValue;
            m_sType = src.Type;
            m_sHelp = src.Help;
            m_enforce = src.Enforce;
            m_LastDefinitionUpdate = src.LastDefinitionUpdate;
            m_LastValueUpdate = src.LastValueUpdate;
            m_dtExpiryDate = src.ExpiryDate;
        }

        /// <summary>
        /// Returns the category and name of the product property.
        /// </summary>
        /// <returns>The category and name of the product property.</returns>
        public override string ToString()
        {
            // Used as a display key in the form "category.name"; a null part is formatted as empty
            // text, giving for example ".name".
            return string.Format("{0}.{1}", m_sCategory, m_sName);
        }

        /// <summary>
        /// Returns an indication of whether the 'obj' parameter is bigger, smaller or equal to the current class instance, by name.
        /// <para />
        /// IComparable interface function.
        /// </summary>
        /// <param name="obj">Specifies an object that supports the <see cref="IQlmProductProperty"/> interface.</param>
        /// <returns>Less than zero means that the class instance is less than the parameter. Zero means that they are equal. Greater than zero means that the class instance is bigger.</returns>
        public int CompareTo(IQlmProductProperty obj)
        {
            // Orders by Name only, with the culture-sensitive comparison of string.Compare; two
            // properties in different categories but with the same name compare equal. A null obj
            // throws.
            return string.Compare(Name, obj.Name);
        }

        /// <summary>
        /// Appends an XML tag representing the current product property instance to an XML document.
        /// </summary>
        /// <param name="arg">Specifies the <see cref="IsXmlArgument"/> instance to use to construct the XML tag.</param>
        /// <exception cref="ArgumentNullException">The value of 'arg' cannot be null.</exception>
        public void AppendXmlValue(IsXmlArgument arg)
        {
            if (arg == null) throw new ArgumentNullException("arg");

            // Any exception thrown while appending tags is swallowed, so the XML can be left with
            // only the tags written before the failure.
            try
            {
                arg.AppendTag("id", m_sGuid);
                arg.AppendTag("name", m_sName);
                arg.AppendTag("category", m_sCategory);
                arg.AppendTag("defaultvalue", m_oDefaultValue);
                arg.AppendTag("value", m_oValue);
                arg.AppendTag("type", m_sType);
                arg.AppendTag("help", m_sHelp);
                // Timestamps are written in a fixed format under the invariant culture so that the
                // text does not depend on the machine's regional settings.
                arg.AppendTag("ts", m_LastDefinitionUpdate.ToString(QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture));
                arg.AppendTag("valts", m_LastValueUpdate.ToString(QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture));
                arg.AppendTag("exp", m_dtExpiryDate.ToString(QlmLicense.DATE_FORMAT, CultureInfo.InvariantCulture));
                // Operation and Enforce are written by enum name, so renaming an enum member
                // changes the XML produced.
                arg.AppendTag("operation", m_Operation.ToString());
                arg.AppendTag("enforce", m_enforce.ToString());
            }
            catch
            {
            }
            finally
            {
                // The closing tag is always written, even after a swallowed exception, so the tag
                // opened for this property is never left unbalanced.
                arg.EndTag();
            }
        }

        /// <summary>
        /// Writes the product property as one element whose attributes are the ones that
        /// <see cref="QlmProductProperties.Deserialize"/> reads.
        /// </summary>
        /// <param name="writer">Specifies the <see cref="IsXmlArgument"/> instance that receives the element.</param>
        public void Serialize(IsXmlArgument writer)
        {
            string dateFormat = StringTable.GetErrorMessage(49730);
            writer.WriteStartElement("DorveTo_ProductProperty");
            writer.AddAttribute("guid", m_sGuid);
            writer.AddAttribute("category", m_sCategory);
            writer.AddAttribute("name", m_sName);
            writer.AddAttribute("type", m_sType);
            writer.AddAttribute(StringTable.GetErrorMessage(52182), m_oDefaultValue);
            writer.AddAttribute(StringTable.GetErrorMessage(52036), m_oValue);
            writer.AddAttribute("help", m_sHelp);
            writer.AddAttribute(StringTable.GetErrorMessage(49753), CreatedDate.ToString(dateFormat, CultureInfo.InvariantCulture));
            writer.AddAttribute(StringTable.GetErrorMessage(49774), m_LastDefinitionUpdate.ToString(dateFormat, CultureInfo.InvariantCulture));
            writer.AddAttribute(StringTable.GetErrorMessage(49765), m_Operation.ToString());
            writer.AddAttribute(StringTable.GetErrorMessage(49675), m_LastValueUpdate.ToString(dateFormat, CultureInfo.InvariantCulture));
            writer.AddAttribute(StringTable.GetErrorMessage(49715), m_enforce.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets/sets the Globally Unique Identifier (GUID) for the product property. The GUID is a string representation of the GUID.
        /// </summary>
        /// <example>"{2FB5D531-B57E-4fac-9FCC-4A26EC79B12D}"</example>
        public string ID
        {
            get { return m_sGuid; }
            set
            {
                m_sGuid = value;
                // Changing any definition field stamps LastDefinitionUpdate, except while
                // SerializingInProgress is set, so loading from storage keeps the stored
                // timestamps.
                onSerializedComplete();
            }
        }

        /// <summary>
        /// Gets/sets the name of the product property.
        /// </summary>
        public string Name
        {
            get { return m_sName; }
            set
            {
                m_sName = value;
                onSerializedComplete();
            }
        }

        /// <summary>
        /// Gets/sets the product property category.
        /// <para />
        /// The Category is used to group multiple related product properties together.
        /// </summary>
        public string Category
        {
            get { return m_sCategory; }
            set
            {
                m_sCategory = value;
                onSerializedComplete();
            }
        }

        /// <summary>
        /// Gets/sets the product property type.
        /// <para />
        /// Some types cause the value passed to <see cref="SetValue"/> to be converted before it is stored.
        /// </summary>
        public string Type
        {
            get { return m_sType; }
            set
            {
                m_sType = value;
                onSerializedComplete();
            }
        }

        /// <summary>
        /// Gets/sets the default value of the product property.
        /// </summary>
        public object DefaultValue
        {
            get { return m_oDefaultValue; }
            set
            {
                m_oDefaultValue = value;
                onSerializedComplete();
            }
        }

        /// <summary>
        /// Gets/sets the help message for the product property.
        /// </summary>
        public string Help
        {
            get { return m_sHelp; }
            set
            {
                m_sHelp = value;
                onSerializedComplete();
            }
        }

        /// <summary>
        /// Gets/sets the instance value of the product property.
        /// </summary>
        public object PropValue
        {
            get { return m_oValue; }
            set
            {
                m_oValue = value;
                // Value changes stamp LastValueUpdate instead of the definition timestamp;
                // ExpiryDate counts as a value change too.
                onSerializedValueComplete();
            }
        }

        /// <summary>
        /// Gets/sets the last time the product property definition was updated.
        /// </summary>
        public DateTime LastDefinitionUpdate
        {
            get { return m_LastDefinitionUpdate; }
            // Plain setter with no stamping, so a deserializer can restore the stored time.
            set { m_LastDefinitionUpdate = value; }
        }

        /// <summary>
        /// Gets/sets the last time the product property value was updated.
        /// </summary>
        public DateTime LastValueUpdate
        {
            get { return m_LastValueUpdate; }
            set { m_LastValueUpdate = value; }
        }

        /// <summary>
        /// The names that <see cref="QlmProductProperties"/> uses for <see cref="ID"/>,
        /// <see cref="PropValue"/>, <see cref="SerializingInProgress"/> and the two timestamps.
        /// </summary>
        public string GUID
        {
            get { return ID; }
            set { ID = value; }
        }

        public object Value
        {
            get { return PropValue; }
            set { PropValue = value; }
        }

        public bool IsLoading
        {
            get { return SerializingInProgress; }
            set { SerializingInProgress = value; }
        }

        public DateTime LastDefinitionUpdated
        {
            get { return m_LastDefinitionUpdate; }
            set { m_LastDefinitionUpdate = value; }
        }

        public DateTime LastValueUpdated
        {
            get { return m_LastValueUpdate; }
            set { m_LastValueUpdate = value; }
        }

        /// <summary>
        /// Gets/sets the date the product property was created.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets/sets the expiry date of the product property.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return m_dtExpiryDate; }
            set
            {
                m_dtExpiryDate = value;
                onSerializedValueComplete();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the product property has expired.
        /// </summary>
        /// <seealso cref="ExpiryDate"/>
        public bool Expired
        {
            get
            {
                bool bRet = false;

                // MinValue means no expiry date, so such a property never expires.
                if (m_dtExpiryDate != DateTime.MinValue)
                {
                    // Compares against UtcNow, so ExpiryDate is expected in UTC; an expiry one
                    // hour in the past gives TotalDays of about -0.04 and already counts as
                    // expired.
                    TimeSpan time = m_dtExpiryDate - DateTime.UtcNow;
                    if (time.TotalDays < 0)
                    {
                        bRet = true;
                    }
                }

                return bRet;
            }
        }


        /// <summary>
        /// Gets/sets the operation performed by the product property.
        /// </summary>
        public EProductPropertyOperation Operation
        {
            get { return m_Operation; }
            // Operation does not stamp either timestamp.
            set { m_Operation = value; }
        }

        /// <summary>
        /// Gets/sets the enforcement of the product property.
        /// </summary>
        public EProductPropertyEnforce Enforce
        {
            get { return m_enforce; }
            set
            {
                m_enforce = value;
                onSerializedComplete();
            }
        }


        /// <summary>
        /// Gets/sets whether the product property is in a "selected" or "deselected" state.
        /// </summary>
        public bool Select
        {
            get { return m_bSelect; }
            set { m_bSelect = value; }
        }

        /// <summary>
        /// Gets/sets whether serialization is in progress. While it is, changes do not update the timestamps.
        /// </summary>
        public bool SerializingInProgress
        {
            get { return m_bSerializationInprogress; }
            set { m_bSerializationInprogress = value; }
        }

        /// <summary>
        /// Records the time of a definition change, unless serialization is in progress.
        /// </summary>
        private void onSerializedComplete()
        {
            if (!m_bSerializationInprogress)
            {
                m_LastDefinitionUpdate = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Records the time of a value change, unless serialization is in progress.
        /// </summary>
        private void onSerializedValueComplete()
        {
            if (!m_bSerializationInprogress)
            {
                m_LastValueUpdate = DateTime.UtcNow;
            }
        }


        /// <summary>
        /// Property value setter
        /// </summary>
        /// <param name="val">Specifies the value to set.</param>
        public void SetValue(string val)
        {
            // Reads through the Type property, so SetValue converts by the stored type name; a
            // null type is treated as empty and falls through to storing the raw string.
            string sType = Type;

            if (sType == null)
            {
                sType = string.Empty;
            }

            // Type names are matched after lower-casing with the invariant culture, so
            // "FILE_BASE_64" and "file_base_64" select the same conversion as long as the case
            // labels are lower-case.
            switch (sType.ToLowerInvariant())
            {
                case QlmProductPropertyTypeExt.File_Utf7:
                    // Unlike the PropValue setter, SetValue writes the field directly, so
                    // LastValueUpdate is not touched here even when serialization is not in
                    // progress.
                    m_oValue = Encoding.ASCII.GetString(Encoding.UTF7.GetBytes(val));
                    break;
                // Both base-64 type names share one conversion; add a label here rather than a new
                // branch when another base-64 type should convert the same way.
                case QlmProductPropertyTypeExt.File_Base_64:
                case QlmProductPropertyTypeExt.Dll_Base_64:
                    m_oValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(val));
                    break;
                default:
                    m_oValue = val;
                    break;
            }
        }

        private string m_sGuid;
        private string m_sName;
        private string m_sCategory;
        private object m_oValue;
        private string m_sType;
        private string m_sHelp;
        private object m_oDefaultValue;
        private EProductPropertyOperation m_Operation = EProductPropertyOperation.None;
        private EProductPropertyEnforce m_enforce = EProductPropertyEnforce.None;
        private DateTime m_LastDefinitionUpdate;
        private DateTime m_LastValueUpdate;
        private DateTime m_dtExpiryDate;
        private bool m_bSelect;
        private bool m_bSerializationInprogress = false;
    }

    /// <summary>
    /// Property type names that <see cref="QlmProductProperty.SetValue"/> converts, in lower case.
    /// </summary>
    internal static class QlmProductPropertyTypeExt
    {
        internal const string File_Utf7 = "file_utf7";
        internal const string File_Base_64 = "file_base_64";
        internal const string Dll_Base_64 = "dll_base_64";
    }
}
