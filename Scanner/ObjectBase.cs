/*
 * Supplies the connection string and parameter conversion used by the record types deriving from
 * it, which target a Sync.sdf file beside the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
	/// <summary>
	/// Summary description for ObjectBase
	/// </summary>
	public class ObjectBase
	{
		internal static string ConnectionString
		{
			get { return @"DataSource=" + Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + @"\Sync.sdf"; }
		}

		/// <summary>
		/// Turns null, Guid.Empty and DateTime.MinValue into DBNull so they are stored as NULL; any
		/// other value passes through unchanged.
		/// </summary>
		internal static object PrepareForSave(object o)
		{
			// Guid
			if (o is Guid)
			{
				if ((Guid)o == Guid.Empty) { return DBNull.Value; }
			}

			// DateTime
			if (o is DateTime)
			{
				if (((DateTime)o).Equals(DateTime.MinValue)) { return DBNull.Value; }
			}

			// null
			if (o == null)
			{
				return DBNull.Value;
			}

			return o;
		}
	}
}
