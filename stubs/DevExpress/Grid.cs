// Stand-in for the DevExpress WinForms grid (GridControl, GridView, GridColumn and their options),
// which is not served. Only the members that LicenseViewer calls, built on WinForms: the grid is a
// DataGridView that shows its data source's rows, the view's columns and then every other field of
// the source; cells go through CustomDrawCell before they are shown, rows are selected as in the
// view, and a footer under the rows shows the columns' summaries. Rows take the view's even/odd
// colours; the second colour of a gradient is kept but not drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

namespace DevExpress.Data
{
    public enum SummaryItemType { None, Count, Custom }
}

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top }
}

namespace DevExpress.Utils
{
    public enum FormatType { None, DateTime }

    public class CellFormat
    {
        public string FormatString { get; set; }

        public FormatType FormatType { get; set; }

        internal string Format(object value) => FormatType != FormatType.None && value is IFormattable formattable ? formattable.ToString(FormatString, null) : Convert.ToString(value);
    }

    public class AppearanceUse
    {
        public bool UseBackColor { get; set; }
    }

    public class RowAppearance
    {
        public Color BackColor { get; set; }

        public Color BackColor2 { get; set; }

        public AppearanceUse Options { get; } = new AppearanceUse();
    }
}

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        internal readonly Control Footer = new Control { Dock = DockStyle.Bottom };

        object dataSource;

        BaseView mainView;

        public GridControl()
        {
            Footer.Height = Footer.Font.Height + 6;
            Footer.Paint += (sender, e) => (mainView as GridView)?.PaintFooter(e.Graphics, Footer.Font, Footer.ForeColor);
            Grid.Scroll += (sender, e) => Footer.Invalidate();
            Grid.CellFormatting += (sender, e) => (mainView as GridView)?.FormatCell(e);
            Controls.Add(Grid);
            Controls.Add(Footer);
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        public object MenuManager { get; set; }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                RefreshDataSource();
            }
        }

        public void RefreshDataSource() => (mainView as GridView)?.Bind(dataSource);

        public void BeginInit()
        {
        }

        public void EndInit() => RefreshDataSource();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class ColumnSummary
    {
        public SummaryItemType SummaryType { get; set; }

        public string DisplayFormat { get; set; }
    }

    public class GridColumn
    {
        public string Caption { get; set; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; } = -1;

        public CellFormat DisplayFormat { get; } = new CellFormat();

        public ColumnSummary SummaryItem { get; } = new ColumnSummary();
    }

    public class ColumnList : List<GridColumn>
    {
        /// <summary>The column bound to the field, or null.</summary>
        public GridColumn this[string fieldName] => Find(column => column.FieldName == fieldName);
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GridColumn column, object cellValue, string displayText)
        {
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }

        public object CellValue { get; }

        public string DisplayText { get; set; }
    }

    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect }

    public class ViewAppearance
    {
        public RowAppearance EvenRow { get; } = new RowAppearance();

        public RowAppearance OddRow { get; } = new RowAppearance();
    }

    /// <summary>Options whose change is shown at once.</summary>
    public abstract class ViewOptions
    {
        internal Action Changed;

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            Changed?.Invoke();
        }
    }

    public class BehaviorOptions : ViewOptions
    {
        bool editable = true;

        public bool Editable { get => editable; set => Set(ref editable, value); }
    }

    public class DisplayOptions : ViewOptions
    {
        bool evenRow, oddRow, showFooter;

        public bool EnableAppearanceEvenRow { get => evenRow; set => Set(ref evenRow, value); }

        public bool EnableAppearanceOddRow { get => oddRow; set => Set(ref oddRow, value); }

        public bool ShowFooter { get => showFooter; set => Set(ref showFooter, value); }
    }

    public class SelectionOptions : ViewOptions
    {
        bool multiSelect;

        GridMultiSelectMode multiSelectMode;

        public bool MultiSelect { get => multiSelect; set => Set(ref multiSelect, value); }

        public GridMultiSelectMode MultiSelectMode { get => multiSelectMode; set => Set(ref multiSelectMode, value); }
    }

    /// <summary>
    /// Rows are addressed by their index on screen. The stand-in shows no detail views, so no
    /// master row is ever expanded.
    /// </summary>
    public class GridView : BaseView
    {
        public GridView()
        {
            OptionsBehavior.Changed = OptionsView.Changed = OptionsSelection.Changed = ApplyOptions;
        }

        public ViewAppearance Appearance { get; } = new ViewAppearance();

        public ColumnList Columns { get; } = new ColumnList();

        public TabHeaderLocation DetailTabHeaderLocation { get; set; }

        public BehaviorOptions OptionsBehavior { get; } = new BehaviorOptions();

        public DisplayOptions OptionsView { get; } = new DisplayOptions();

        public SelectionOptions OptionsSelection { get; } = new SelectionOptions();

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        DataGridView Grid => GridControl?.Grid;

        public int RowCount => Grid?.RowCount ?? 0;

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount ? Grid.Rows[rowHandle].DataBoundItem : null;

        /// <summary>The value of the column's field in the row, or null where the row has no such field.</summary>
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            object row = GetRow(rowHandle);
            return row == null ? null : TypeDescriptor.GetProperties(row)[column.FieldName]?.GetValue(row);
        }

        public bool GetMasterRowExpanded(int rowHandle) => false;

        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;

        public int[] GetSelectedRows() => Grid == null ? new int[0] : Grid.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).OrderBy(index => index).ToArray();

        public void SelectRow(int rowHandle) => Grid.Rows[rowHandle].Selected = true;

        public void UnselectRow(int rowHandle) => Grid.Rows[rowHandle].Selected = false;

        public bool IsRowSelected(int rowHandle) => Grid.Rows[rowHandle].Selected;

        public override void EndInit() => ApplyOptions();

        /// <summary>Shows the view's visible columns in their order, then a column for each other field of the source.</summary>
        internal void Bind(object dataSource)
        {
            Grid.DataSource = null;
            Grid.Columns.Clear();
            if (dataSource != null)
            {
                foreach (PropertyDescriptor field in ListBindingHelper.GetListItemProperties(dataSource))
                {
                    // Every field without a column gets one, even when the view already has
                    // columns. The library's view creates columns automatically only when it has
                    // none.
                    if (Columns[field.Name] == null)
                        Columns.Add(new GridColumn { Caption = field.Name, FieldName = field.Name, Name = field.Name, Visible = true, VisibleIndex = Columns.Count });
                }
            }
            foreach (GridColumn column in Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex))
                Grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = column.FieldName, HeaderText = column.Caption, Tag = column });
            Grid.DataSource = dataSource;
            ApplyOptions();
        }

        void ApplyOptions()
        {
            if (Grid == null)
                return;
            Grid.ReadOnly = !OptionsBehavior.Editable;
            Grid.MultiSelect = OptionsSelection.MultiSelect;
            Grid.RowsDefaultCellStyle.BackColor = OptionsView.EnableAppearanceEvenRow && Appearance.EvenRow.Options.UseBackColor ? Appearance.EvenRow.BackColor : Color.Empty;
            Grid.AlternatingRowsDefaultCellStyle.BackColor = OptionsView.EnableAppearanceOddRow && Appearance.OddRow.Options.UseBackColor ? Appearance.OddRow.BackColor : Color.Empty;
            GridControl.Footer.Visible = OptionsView.ShowFooter;
            GridControl.Footer.Invalidate();
        }

        internal void FormatCell(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || !(Grid.Columns[e.ColumnIndex].Tag is GridColumn column))
                return;
            RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(column, e.Value, column.DisplayFormat.Format(e.Value));
            // Only the DisplayText set by a handler is used. The library's event also lets a
            // handler paint the cell itself.
            CustomDrawCell?.Invoke(this, args);
            e.Value = args.DisplayText;
            e.FormattingApplied = true;
        }

        /// <summary>Draws each column's summary under the column: the row count, or the format text alone for a custom summary.</summary>
        internal void PaintFooter(Graphics graphics, Font font, Color color)
        {
            foreach (DataGridViewColumn gridColumn in Grid.Columns)
            {
                ColumnSummary summary = ((GridColumn)gridColumn.Tag).SummaryItem;
                Rectangle bounds = Grid.GetColumnDisplayRectangle(gridColumn.Index, false);
                if (summary.SummaryType == SummaryItemType.None || bounds.Width == 0)
                    continue;
                // A custom summary gets no value here, so only its format text shows. The
                // library's view computes such a value through its CustomSummaryCalculate event.
                object value = summary.SummaryType == SummaryItemType.Count ? RowCount : (object)null;
                TextRenderer.DrawText(graphics, string.Format(summary.DisplayFormat ?? "{0}", value), font, new Point(bounds.X, 3), color);
            }
        }
    }
}
