/*
 * Wraps a System.Data.DataRowView, forwarding edit, delete, indexer and child-view calls to it and
 * wrapping the views and rows it returns. The PropertyChanged event is relayed. The wrapper keeps
 * its own delegate list and subscribes one private handler to the inner view while any subscriber
 * remains. That handler re-wraps the sender before invoking the list.
 */
using System;
using System.Data;
using System.Data.SQLite;

using SharpCT.IO;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronDataStoreV2;
using System.Data.Common;

using System.ComponentModel;

namespace Crestron.SimplSharp.CrestronData
{
    public class DataRowView
    {
		internal System.Data.DataRowView _datarowview;
		/// <summary>
		/// Holds the subscribers of the public PropertyChanged event. The inner view only sees
		/// Data_PropertyChanged_EventHandler.
		/// </summary>
		private PropertyChangedEventHandler _propertychanged;

		internal object InnerObject {
			get { return _datarowview; }
			set { _datarowview = (System.Data.DataRowView)value; }
		}

		internal DataRowView(System.Data.DataRowView drv) { _datarowview = drv; }

		public DataView DataView {
			get { return new DataView(_datarowview.DataView); }
		}

		public Boolean IsEdit {
			get { return _datarowview.IsEdit; }
		}

		public Boolean IsNew {
			get { return _datarowview.IsNew; }
		}

		public DataRow Row {
			get { return new DataRow(_datarowview.Row); }
		}

		public DataRowVersion RowVersion {
			get { return (DataRowVersion)_datarowview.RowVersion; }
		}

		public System.Object this[System.Int32 ndx] {
			get { return _datarowview[ndx]; }
			set { _datarowview[ndx] = value; }
		}

		public System.Object this[System.String property] {
			get { return _datarowview[property]; }
			set { _datarowview[property] = value; }
		}

		private void Data_PropertyChanged_EventHandler (System.Object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			
			// The delegate is copied to a local before the null test, so a concurrent remove
			// cannot null it between the check and the call. The sender is wrapped in a new
			// DataRowView unless it is null, and e passes through unchanged.
			PropertyChangedEventHandler eh = _propertychanged;
			if (eh != null) {
				eh((sender == null ? null : new DataRowView((System.Data.DataRowView)sender)),e);
			}
			

		}

		public event PropertyChangedEventHandler PropertyChanged {
			add {
				// Locking on the inner view serializes add and remove across every wrapper of that
				// view. Removing before adding keeps this wrapper's handler subscribed once, so
				// after two adds the inner view still calls it once per change.
				lock (_datarowview) {
					_propertychanged += value;
					_datarowview.PropertyChanged -= Data_PropertyChanged_EventHandler;
					_datarowview.PropertyChanged += Data_PropertyChanged_EventHandler;
					
				}
			}
			remove {
				lock (_datarowview) {
					_propertychanged -= value;
					// The inner subscription is dropped only when the last subscriber is gone.
					if (_propertychanged == null)
						_datarowview.PropertyChanged -= Data_PropertyChanged_EventHandler;
				}
			}
		}

		public void BeginEdit() { _datarowview.BeginEdit(); }
		public void CancelEdit() { _datarowview.CancelEdit(); }
		public DataView CreateChildView(DataRelation relation) { return new DataView(_datarowview.CreateChildView((System.Data.DataRelation)relation.InnerObject)); }
		public DataView CreateChildView(System.String relationName) { return new DataView(_datarowview.CreateChildView(relationName)); }
		public void Delete() { _datarowview.Delete(); }
		public void EndEdit() { _datarowview.EndEdit(); }
		/// <summary>
		/// Comparison is of the wrapped views, so two wrappers around the same view are equal.
		/// </summary>
		public override Boolean Equals(System.Object other) { return other is DataRowView && _datarowview.Equals(((DataRowView)other)._datarowview); }
		/// <summary>
		/// Hashes the wrapped view so the result agrees with Equals.
		/// </summary>
		public override System.Int32 GetHashCode() { return _datarowview.GetHashCode(); }

	}



}
