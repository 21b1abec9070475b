/*
 * Adds only a public parameterless constructor to ScanBase, which supplies all data and database
 * access.
 */
using System;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data {
	
	[Serializable()]
	public class Scan : ScanBase {
        #region Constructors

        public Scan() { }

        #endregion 
	}
}
