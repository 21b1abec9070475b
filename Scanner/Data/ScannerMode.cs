/*
 * Adds only a public parameterless constructor to ScannerModeBase, which supplies all data and
 * database access.
 */
using System;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data {
	
	[Serializable()]
	public class ScannerMode : ScannerModeBase {
        #region Constructors

        public ScannerMode() { }

        #endregion 
	}
}
