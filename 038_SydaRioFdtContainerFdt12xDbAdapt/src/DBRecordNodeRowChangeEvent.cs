/*
 * Event arguments carrying a DBRecordNode and the DataRowAction applied to it; both are fixed at
 * construction and exposed read-only.
 */
using System;
using System.Data;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{

  [System.Runtime.InteropServices.ComVisible(false)]
	public class DBRecordNodeRowChangeEvent : EventArgs {
        private DBRecordNode eventRow;      
        private DataRowAction eventAction;     

        public DBRecordNodeRowChangeEvent(DBRecordNode row, DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}

		public DBRecordNode Row {
			get {
				return this.eventRow;
			}
		}
		
		public DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
}
