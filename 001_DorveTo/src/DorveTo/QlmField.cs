/*
 * Holds one named field as three strings (a name, a database type and a value), each kept in a
 * private field behind a property. The class is marked COM-visible under its own ProgId and Guid.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;



namespace DorveTo
{
    [ProgId("Bratelor.QlmField")]
    [Guid("F40096B9-4732-40E1-996F-7DA6F89B23B7")]
    [ComVisible(true)]
    [System.ComponentModel.ToolboxItem(false)]
    public class QlmField
    {
        #region Instance fields

        private string gmm;
        private string gmn;
        private string gmo;

        #endregion Instance fields

        #region Constructor

        public string Name
        {
            get { return gmm; }
            set { gmm = value; }
        }

        public string DbType
        {
            get { return gmn; }
            set { gmn = value; }
        }

        public string Value
        {
            get { return gmo; }
            set { gmo = value; }
        }

        public QlmField(string name, string dbtype, string value)
        {
            Value = value;
            Name = name;
            DbType = dbtype;
        }

        /// <summary>
        /// Copies only Name and DbType from fi, so the new field's Value stays null; a null fi
        /// throws NullReferenceException on the first property read.
        /// </summary>
        public QlmField(QlmField fi)
        {
            Name = fi.Name;
            DbType = fi.DbType;
        }

        #endregion Constructor

        #region Overridden Methods

        /// <summary>
        /// Override to make sure this effictively works as a key
        /// </summary>
        public override string ToString()
        {
            // Returns Name alone, so fields that differ only in DbType or Value give the same
            // string, and a null Name gives null.
            return Name;
        }

        #endregion Overridden Methods
    }
}
