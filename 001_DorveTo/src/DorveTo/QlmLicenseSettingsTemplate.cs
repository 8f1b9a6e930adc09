/*
 * Holds one named set of license settings as an XML string, along with an id, a name and an
 * optional category. An instance can be built empty, from separate values, or by copying another
 * instance through its properties. ToString builds a display key from the category and name, and
 * CompareTo orders objects by comparing those keys. Each property setter stores the new value and
 * then calls a change hook.
 */
using System;

namespace DorveTo
{
    public class QlmLicenseSettingsTemplate
    {
        private int _TemplateID;
        private string _TemplateName;
        private string _TemplateCategory;
        private string _LicenseInfoXml;

        public QlmLicenseSettingsTemplate()
        { 
        }

        public QlmLicenseSettingsTemplate(int id, string name, string category, string licenseInfoXml)
        {
            _TemplateID = id;
            _TemplateName = name;
            _TemplateCategory = category;
            _LicenseInfoXml = licenseInfoXml;
        }


        /// <summary>
        /// Reads through src's properties, so src must not be null.
        /// </summary>
        public QlmLicenseSettingsTemplate(QlmLicenseSettingsTemplate src)
        {
            _TemplateID = src.TemplateID;
            _TemplateName = src.TemplateName;
            _TemplateCategory = src.TemplateCategory;
            _LicenseInfoXml = src.LicenseInfo;
        }

        public override string ToString()
        {
            string sRetVal = "";

            // A whitespace-only category counts as absent: category "Pro" with name "Basic" gives
            // "Pro.Basic", but category " " gives just "Basic".
            if (!String.IsNullOrWhiteSpace(_TemplateCategory))
            {
                sRetVal = _TemplateCategory + "." + _TemplateName;
            }
            else
            {
                sRetVal = _TemplateName;
            }
            return sRetVal;
        }

        public int CompareTo(IQlmProductProperty obj)
        {
            int iRetVal;

            // This is a culture-sensitive comparison of the two display strings; obj must not be
            // null, and its own ToString supplies its key.
            iRetVal = String.Compare(this.ToString(), obj.ToString());

            return iRetVal;
        }

        /// <summary>
        /// Gets/sets template id
        /// </summary>
        public int TemplateID
        {
            get { return _TemplateID; }
            set
            {
                _TemplateID = value;
                NotifyChanged();
            }
        }


        public string TemplateName
        {
            get { return _TemplateName; }
            set
            {
                _TemplateName = value;
                NotifyChanged();
            }
        }

        public string TemplateCategory
        {
            get { return _TemplateCategory; }
            set 
            {
                _TemplateCategory = value;
                NotifyChanged();
            }
        }

        public string LicenseInfo
        {
            get { return _LicenseInfoXml; }
            set
            {
                _LicenseInfoXml = value;
                OnChanged();
            }
        }

        void OnChanged()
        { 
        }

        void NotifyChanged()
        {
        }
    }
}
