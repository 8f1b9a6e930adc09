using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DorveTo;
using MelreRen;
using Xunit;

namespace Security.Tests
{
    // The viewer turns the library's log off for the whole process: it runs after the other tests.
    [CollectionDefinition(nameof(LicenseViewerTests), DisableParallelization = true)]
    public class LicenseViewerCollection
    {
    }

    // The licence viewer's screen on an XML seat file made by the library's manager (under Xvfb).
    [Collection(nameof(LicenseViewerTests))]
    public class LicenseViewerTests
    {
        static Button FindButton(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                Button button = control as Button ?? FindButton(control, text);
                if (button != null && button.Text == text)
                    return button;
            }
            return null;
        }

        // The manager looks for activated seats under a hidden name (a token that can only name the
        // root element, while the store opens only with its own root): the grid stays empty, and a
        // node activated meanwhile ends at the licence check.
        [Fact]
        public void TheViewerOpensTheSeatFileGivenOnItsCommandLineAndListsTheSeatsTheManagerFinds()
        {
            string dir = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));
            string db = Path.Combine(dir, "seats.xml");
            Directory.CreateDirectory(dir);
            var license = new QlmLicense(false);
            new QlmFloatingLicenseMgr("node1", license).CreateFloatingLicenseFile(db);
            foreach (string node in new[] { "node1", "node2" })
                Assert.True(new QlmFloatingLicenseMgr(node, license).InitializeDb(db, string.Empty, true, out _, out _));

            int[] rows = { -1, -1 };
            SummaryItemType summary = SummaryItemType.None;
            QlmActivationStatus status = QlmActivationStatus.Undefined;
            // A store that does not open shows a message box, which is closed when the screen does
            // not return.
            var thread = new Thread(() =>
            {
                using (var viewer = new LicenseViewer(new[] { "/s28521", db }))
                {
                    viewer.Show();
                    var view = (GridView)viewer.Controls.OfType<GridControl>().Single().MainView;
                    rows[0] = view.RowCount;
                    summary = view.Columns[0].SummaryItem.SummaryType;

                    var node3 = new QlmFloatingLicenseMgr("node3", license);
                    node3.InitializeDb(db, string.Empty, false, out _, out _);
                    status = node3.ActivateFloatingLicense("node3", out _);
                    FindButton(viewer, "s64241").PerformClick();
                    rows[1] = view.RowCount;
                }
            }) { IsBackground = true };
            thread.Start();
            bool returned = thread.Join(30000);
            foreach (Form form in returned ? new Form[0] : Application.OpenForms.Cast<Form>().ToArray())
                form.BeginInvoke((Action)form.Close);
            Assert.True(returned);
            Directory.Delete(dir, true);

            // The footer's row count is set once the store is open.
            Assert.Equal(SummaryItemType.Count, summary);
            Assert.Equal(QlmActivationStatus.InvalidLicense, status);
            Assert.Equal(new[] { 0, 0 }, rows);
        }
    }
}
