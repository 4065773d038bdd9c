/*
 * Wraps System.Data.DataViewSetting and DataViewSettingCollection so per-table view settings can
 * be read and changed through this namespace's types. The setting forwards row filter, row state
 * filter and sort to the inner setting. It wraps the inner manager and table, returning null where
 * the inner one is null. The collection forwards count and sync members and indexes by table,
 * position or table name. On set it unwraps settings by casting their InnerObject.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using SharpCT.IO;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronDataStoreV2;
using System.Data.Common;

namespace Crestron.SimplSharp.CrestronData
{
    public class DataViewSetting
    {
		internal System.Data.DataViewSetting _dataviewsetting;

		internal object InnerObject {
			get { return _dataviewsetting; }
			set { _dataviewsetting = (System.Data.DataViewSetting)value; }
		}

		internal DataViewSetting(System.Data.DataViewSetting dvs) { _dataviewsetting = dvs; }

		public Boolean ApplyDefaultSort { get; set; }
		public DataViewManager DataViewManager {
			get {
				System.Data.DataViewManager manager = _dataviewsetting.DataViewManager;
				
				return manager == null ? null : new DataViewManager(manager);
			}
		}

		public System.String RowFilter {
			get { return _dataviewsetting.RowFilter; }
			set { _dataviewsetting.RowFilter = value; }
		}

		public DataViewRowState RowStateFilter {
			// The enum is converted by underlying numeric value in both directions.
			get { return (DataViewRowState)_dataviewsetting.RowStateFilter; }
			set { _dataviewsetting.RowStateFilter = (System.Data.DataViewRowState)value; }
		}

		public System.String Sort {
			get { return _dataviewsetting.Sort; }
			set { _dataviewsetting.Sort = value; }
		}

		public DataTable Table {
			get {
				System.Data.DataTable table = _dataviewsetting.Table;
				
				if (table == null)
					return null;
					
				return new DataTable(table);
			}
		}


    }

    public class DataViewSettingCollection : System.Collections.ICollection, System.Collections.IEnumerable
    {
		internal System.Data.DataViewSettingCollection _dataviewsettingcollection;


		internal object InnerObject {
			get { return _dataviewsettingcollection; }
			set { _dataviewsettingcollection = (System.Data.DataViewSettingCollection)value; }
		}

		internal DataViewSettingCollection(System.Data.DataViewSettingCollection dvsc) { _dataviewsettingcollection = dvsc; }

		public virtual System.Int32 Count {
			get { return _dataviewsettingcollection.Count; }
		}

		public Boolean IsReadOnly {
			get { return _dataviewsettingcollection.IsReadOnly; }
		}

		public Boolean IsSynchronized {
			get { return _dataviewsettingcollection.IsSynchronized; }
		}

		public System.Object SyncRoot {
			get { return _dataviewsettingcollection.SyncRoot; }
		}

		public virtual DataViewSetting this[DataTable table] {
			// table must not be null. Its InnerObject is cast to the inner DataTable for the
			// lookup, and on set value's InnerObject is cast the same way.
			get { return new DataViewSetting(_dataviewsettingcollection[(System.Data.DataTable)table.InnerObject]); }
			set { _dataviewsettingcollection[(System.Data.DataTable)table.InnerObject] = (System.Data.DataViewSetting)value.InnerObject; }
		}

		public virtual DataViewSetting this[System.Int32 index] {
			get {
				System.Data.DataViewSetting setting = _dataviewsettingcollection[index];
				
				// A null inner setting yields null rather than a wrapper around null.
				return setting == null ? null : new DataViewSetting(setting);
			}
			set { _dataviewsettingcollection[index] = (System.Data.DataViewSetting)value.InnerObject; }
		}

		public virtual DataViewSetting this[System.String tableName] {
			get {
				// A name that matches no table yields null rather than an empty wrapper.
				System.Data.DataViewSetting setting = _dataviewsettingcollection[tableName];
				
				return setting == null ? null : new DataViewSetting(setting);
			}
		}

		/// <summary>
		/// This untyped overload copies the inner settings unwrapped.
		/// </summary>
		public void CopyTo(System.Array ar, System.Int32 index) { _dataviewsettingcollection.CopyTo(ar, index); }
		/// <summary>
		/// Copies into a temporary array of the collection's length, then wraps every setting and
		/// copies the result into the target from index on.
		/// </summary>
		public void CopyTo(DataViewSetting[] ar, System.Int32 index) {
			System.Data.DataViewSetting[] settings = new System.Data.DataViewSetting[_dataviewsettingcollection.Count];
			
    		_dataviewsettingcollection.CopyTo(settings, 0);
			// With 3 settings and index 2, wrappers land at positions 2, 3 and 4, so the target
			// needs at least 5 slots.
			settings.Select(x => new DataViewSetting(x)).ToArray().CopyTo(ar, index);
		}
		/// <summary>
		/// The inner enumerator is handed to DataViewSettingEnumerator rather than returned
		/// directly.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator() { return new DataViewSettingEnumerator(_dataviewsettingcollection.GetEnumerator()); }

    }
}
