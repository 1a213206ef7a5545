/*
 * Gives callers a SQLite connection without fixing where it comes from.
 */
using SQLite;

namespace TeachersApp
{
	public interface ISQLite
	{
		SQLiteConnection GetConnection();
	}
}
