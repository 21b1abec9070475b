using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Extended collection of <coderef target="T" /> types.
	/// </summary>
	public class ObjectsBase<T> : List<T>
	{
		/// <value>Returns the connection string for the local database.</value>
		public static string ConnectionString
		{
			get { return @"DataSource=" + Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + @"\Sync.sdf"; }
		}

		internal static object PrepareForSave(object o)
		{
			// An empty Guid and a null both map to DBNull, so a column never receives Guid.Empty.
			if (o is Guid && (Guid)o == Guid.Empty) { return DBNull.Value; }
			if (o == null) { return DBNull.Value; }

			return o;
		}
	}
}
