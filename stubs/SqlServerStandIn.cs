// Stand-in for SQL Server, for use on machines without one: a connection to a SQLite database file,
// with foreign keys enforced, that rewrites only the T-SQL which SQLite cannot read.
namespace Sparrow.Stubs
{
	using System.Text.RegularExpressions;
	using Microsoft.Data.Sqlite;

	public class SqlServerStandIn : SqliteConnection
	{
		public SqlServerStandIn(string path) : 
				base("Data Source=" + path + ";Foreign Keys=True")
		{
		}

		public override SqliteCommand CreateCommand()
		{
			SqliteCommand command = new StandInCommand();
			command.Connection = this;
			command.CommandTimeout = this.DefaultTimeout;
			command.Transaction = this.Transaction;
			return command;
		}

		private class StandInCommand : SqliteCommand
		{
			public override string CommandText
			{
				get
				{
					return base.CommandText;
				}
				set
				{
					string text = (value ?? string.Empty).Replace("[dbo].", string.Empty);
					base.CommandText = Regex.Replace(text, @"^\s*SELECT\s+TOP\s*\(([^)]+)\)(.*)$", "SELECT$2 LIMIT $1", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				}
			}
		}
	}
}
