namespace Fenvato.Smartpoint.Enterprise.Context
{
	using System;
	using System.Data.Entity.Migrations;
	using System.IO;
	using System.Linq;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Extended class of <see cref="DbMigration"/> with a set of SQL Server related <see cref="DbMigration"/> extensions to handle schema changes of database programmatically.
	/// </summary>
	public abstract class DbMigrationExtended : DbMigration
	{
		/// <summary>
		/// Executes SQL from a file.
		/// </summary>
		/// <param name="fileName">The SQL script file name.</param>
		/// <param name="suppressTransaction">if set to <c>true</c> [suppress transaction].</param>
		public void SqlFile(string fileName, bool suppressTransaction = false)
		{
			// The pattern strips everything from the first "\bin" segment onward, so a base
			// directory like "C:\App\bin\Debug\" becomes "C:\App" and scripts resolve from the
			// project folder.
			var regex = new Regex(@"\\bin.+");
			var appDomainPath = AppDomain.CurrentDomain.BaseDirectory;

			appDomainPath = regex.Replace(appDomainPath, string.Empty);

			// Lines are matched by prefix and case-sensitively, so indented or lower-case "go"
			// lines are kept, and a multi-line block comment only loses its first line.
			string[] ignore = new[] { "GO", "/*", "--", "print" };
			string[] lines = File.ReadAllLines(Path.Combine(appDomainPath, $"Scripts/{fileName}.sql"));
			// Kept lines are joined with spaces, so a trailing "--" comment on a kept line
			// swallows all following SQL.
			string sqlString = string.Join(" ", lines.Where(line => !string.IsNullOrEmpty(line) && !ignore.Any(line.StartsWith)));
			Sql(sqlString, suppressTransaction);
		}
	}
}
