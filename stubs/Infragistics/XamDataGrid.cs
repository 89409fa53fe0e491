// Stand-in for Infragistics' XamDataGrid (not served by any package registry): only the members
// that CKRGETYM calls, with the display handed on to WPF's own DataGrid.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Windows.DataPresenter
{
    public class XamDataGrid : DataGrid
    {
        public XamDataGrid()
        {
            IsReadOnly = true;
        }

        /// <summary> One DataRecord per item of the source. </summary>
        public IEnumerable DataSource
        {
            get { return ItemsSource; }
            set
            {
                // A null source throws here, and Records is built only when DataSource is
                // assigned. Infragistics accepts null and follows later changes to the collection.
                Records = value.Cast<object>().Select(item => (Record)new DataRecord(this, item)).ToList();
                ItemsSource = value;
            }
        }

        public List<Record> Records { get; private set; } = new List<Record>();

        /// <summary> The record of the selected row. </summary>
        public Record ActiveRecord
        {
            get { return Records.FirstOrDefault(record => record.DataItem == SelectedItem); }
            set { SelectedItem = value?.DataItem; }
        }

        public void BringRecordIntoView(Record record)
        {
            ScrollIntoView(record.DataItem);
        }

        public void ExecuteCommand(RoutedCommand command)
        {
            // Only RecordFirstDisplayed does anything in this stub, and it selects the first
            // record.
            if (command == DataPresenterCommands.RecordFirstDisplayed && Records.Count > 0)
            {
                ActiveRecord = Records[0];
            }
        }
    }

    public static class DataPresenterCommands
    {
        public static readonly RoutedCommand RecordFirstDisplayed = new RoutedCommand("RecordFirstDisplayed", typeof(DataPresenterCommands));
    }

    public class Record
    {
        private readonly XamDataGrid _Grid;
        internal readonly object DataItem;

        internal Record(XamDataGrid grid, object dataItem)
        {
            _Grid = grid;
            DataItem = dataItem;
        }

        public bool IsActive
        {
            get { return _Grid.ActiveRecord == this; }
            set
            {
                if (value)
                {
                    _Grid.ActiveRecord = this;
                }
                else if (IsActive)
                {
                    _Grid.ActiveRecord = null;
                }
            }
        }
    }

    public class DataRecord : Record
    {
        internal DataRecord(XamDataGrid grid, object dataItem) : base(grid, dataItem)
        {
            Cells = new CellCollection(dataItem);
        }

        public CellCollection Cells { get; }
    }

    public class CellCollection
    {
        private readonly object _DataItem;

        internal CellCollection(object dataItem)
        {
            _DataItem = dataItem;
        }

        /// <summary> The cell of the item's property of that name. </summary>
        public Cell this[string name]
        {
            get { return new Cell(_DataItem.GetType().GetProperty(name).GetValue(_DataItem, null)); }
        }
    }

    public class Cell
    {
        internal Cell(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
