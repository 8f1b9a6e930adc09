// The viewer's options dialog: edits the skin of the look-and-feel it is given and the licence store
// that the screen opens next (database type, connection string, database name, network instance,
// Unicrypt mode). OK saves them to the settings; the screen then reads FloatingDbType and reopens.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DorveTo;
using MelreRen.Properties;

namespace MelreRen
{
    /// <summary>
    /// Options dialog for the viewer. Settings and the skin change only when OK is clicked; Cancel
    /// has no handler and closes the dialog with nothing written.
    /// </summary>
    public class OptionsFrm : Form
    {
        /// <summary>
        /// Two columns hold one label and one editor per row. AddRow must add the label first and
        /// the editor second, or the pairs shift across rows.
        /// </summary>
        readonly TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };

        /// <summary>
        /// Field initialisers run before the constructor body, so each new dialog shows the values
        /// saved at that moment.
        /// </summary>
        readonly TextBox skinName = new TextBox { Text = Settings.Default.SkinName, Width = 300 };

        /// <summary>
        /// DropDownList accepts only listed items, so the selection is always a FloatingDbType
        /// member or nothing.
        /// </summary>
        readonly ComboBox dbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };

        readonly TextBox connectionString = new TextBox { Text = Settings.Default.FloatingDbConnectionString, Width = 300 };

        readonly TextBox dbName = new TextBox { Text = Settings.Default.FloatingDbName, Width = 300 };

        readonly TextBox netInstance = new TextBox { Text = Settings.Default.NetInstance, Width = 300 };

        readonly CheckBox unicryptMode = new CheckBox { Checked = Settings.Default.UnicryptMode };

        public OptionsFrm(DefaultLookAndFeel lookAndFeel)
        {
            // The cast does not check the range. A stored int that names no member passes through
            // unchanged.
            FloatingDbType = (FloatingDbType)Settings.Default.FloatingDbType;
            // The items are boxed enum values. SelectedItem finds its match by Equals, which
            // compares the enum value.
            dbType.Items.AddRange(Enum.GetValues(typeof(FloatingDbType)).Cast<object>().ToArray());
            // If the stored value names no member, no item is selected. In that case OK keeps the
            // stored value.
            dbType.SelectedItem = FloatingDbType;

            // Each label text comes from nameof of the setting, so renaming a setting also renames
            // its label.
            AddRow(nameof(Settings.SkinName), skinName);
            AddRow(nameof(Settings.FloatingDbType), dbType);
            AddRow(nameof(Settings.FloatingDbConnectionString), connectionString);
            AddRow(nameof(Settings.FloatingDbName), dbName);
            AddRow(nameof(Settings.NetInstance), netInstance);
            AddRow(nameof(Settings.UnicryptMode), unicryptMode);

            // The captions are the enum names "OK" and "Cancel". Setting DialogResult closes a
            // modal dialog, and ShowDialog returns OK only after the Click handler below has run.
            Button ok = new Button { Text = DialogResult.OK.ToString(), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = DialogResult.Cancel.ToString(), DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) =>
            {
                // Falls back to the value read at start when nothing is selected. The property is
                // set first so the caller's read after OK matches the value being saved.
                FloatingDbType = (FloatingDbType)(dbType.SelectedItem ?? FloatingDbType);
                // The skin is applied to the live look-and-feel at once, as well as stored. An
                // empty text is applied and saved as it stands.
                lookAndFeel.LookAndFeel.SkinName = skinName.Text;
                Settings.Default.SkinName = skinName.Text;
                // Stored as the underlying int, the same form the constructor casts back from.
                Settings.Default.FloatingDbType = (int)FloatingDbType;
                Settings.Default.FloatingDbConnectionString = connectionString.Text;
                Settings.Default.FloatingDbName = dbName.Text;
                Settings.Default.NetInstance = netInstance.Text;
                Settings.Default.UnicryptMode = unicryptMode.Checked;
                // Without Save the user-scoped values last only for this run of the program.
                Settings.Default.Save();
            };
            // These two are added after the six rows, so they share the last row: OK in the first
            // column, Cancel in the second.
            table.Controls.Add(ok);
            table.Controls.Add(cancel);

            // The window title is the type name itself.
            Text = nameof(OptionsFrm);
            // Enter clicks OK and Escape clicks Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            AutoSize = true;
            // GrowAndShrink together with the AutoSize table makes the form fit its rows.
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // CenterParent takes effect when the dialog is shown with an owner.
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(table);
        }

        /// <summary>The licence store type chosen; set from the settings, then by OK.</summary>
        public FloatingDbType FloatingDbType { get; private set; }

        /// <summary>
        /// Adds one label and its editor as the next row. The order of calls fixes the order of
        /// rows.
        /// </summary>
        void AddRow(string name, Control editor)
        {
            table.Controls.Add(new Label { Text = name, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(editor);
        }
    }
}
