/*
 * Adds only a public parameterless constructor to EventBase, which supplies all data and database
 * access.
 */
using System;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data {
	
	[Serializable()]
	public class Event : EventBase {
        #region Constructors

        public Event() { }

        #endregion 
	}
}
