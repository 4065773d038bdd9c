/*
 * Wraps a System.Data.DataViewManager, converting between wrapper and System.Data types at each
 * member and forwarding ListChanged events from the inner manager to handlers registered here.
 * Getters for DataSet and DataViewSettings build a new wrapper on every read.
 */
using System.ComponentModel;

namespace Crestron.SimplSharp.CrestronData
{
	public class DataViewManager : System.ComponentModel.MarshalByValueComponent
	{
		internal System.Data.DataViewManager _dataviewmanager = null;

		internal object InnerObject
		{
			get { return _dataviewmanager; }
			set { _dataviewmanager = (System.Data.DataViewManager)value; }
		}

		internal DataViewManager(System.Data.DataViewManager dvm)
		{
			_dataviewmanager = dvm;
		}

		public DataViewManager()
		{
			_dataviewmanager = new System.Data.DataViewManager();
		}

		public DataViewManager(DataSet dataSet)
		{
			// A null dataSet is passed through as null to the inner constructor.
			_dataviewmanager = new System.Data.DataViewManager(dataSet == null ? null : (System.Data.DataSet)dataSet.InnerObject);
		}

		public DataSet DataSet
		{
			get
			{
				var dataSet = _dataviewmanager.DataSet;
				return dataSet != null ? new DataSet(dataSet) : null;
			}
			// The value must not be null, since its InnerObject is read for the cast.
			set { _dataviewmanager.DataSet = (System.Data.DataSet)value.InnerObject; }
		}

		public string DataViewSettingCollectionString
		{
			get { return _dataviewmanager.DataViewSettingCollectionString; }
			set { _dataviewmanager.DataViewSettingCollectionString = value; }
		}

		public DataViewSettingCollection DataViewSettings
		{
			get { return new DataViewSettingCollection(_dataviewmanager.DataViewSettings); }
		}

		private ListChangedEventHandler _listchanged;

		private void Data_ListChanged_EventHandler(object sender, ListChangedEventArgs e)
		{
			var handler = _listchanged;
			// The sender is wrapped in a new DataViewManager for each event, so it is not the
			// instance the handler was added to.
			if (handler != null) handler(
				sender == null ? null : new DataViewManager((System.Data.DataViewManager)sender), e);
		}

		public event ListChangedEventHandler ListChanged
		{
			add
			{
				lock (_dataviewmanager)
				{
					_listchanged += value;
					// Removed then added so the inner event holds the forwarding handler only
					// once.
					_dataviewmanager.ListChanged -= Data_ListChanged_EventHandler;
					_dataviewmanager.ListChanged += Data_ListChanged_EventHandler;
				}
			}
			remove
			{
				lock (_dataviewmanager)
				{
					_listchanged -= value;
					if (_listchanged == null)
						_dataviewmanager.ListChanged -= Data_ListChanged_EventHandler;
				}
			}
		}

		public DataView CreateDataView(DataTable table)
		{
			return new DataView(_dataviewmanager.CreateDataView((System.Data.DataTable)table.InnerObject));
		}
	}
}
