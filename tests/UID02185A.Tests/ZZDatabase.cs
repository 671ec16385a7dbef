/*
 * Builds a throwaway SQLite database from IXLELIN.sql next to the test binaries, plus any extra
 * statements. It also returns UID02185AM logic bound to that database. CreateAt deletes the file
 * first, so each call resets all data; Create does the same at a unique temp path.
 */
using System;
using System.IO;
using Dot.StreamObject;
using Mono.Data.Sqlite;

namespace Ixlelin.UserPanel.Tests
{
	// A fresh database made from the shipped SQL, and UID02185AM set up on it as UID02185AUI sets it up.
	public static class ZZDatabase
	{
		public static string CreateAt(string cPath, params string[] cStatements)
		{
			// Leftover WAL and shared-memory files from an earlier database would otherwise be
			// applied to the new file.
			foreach(string cFile in new string[] { cPath, cPath + "-wal", cPath + "-shm" }) { File.Delete(cFile); }
			using(SqliteConnection objConnection = new SqliteConnection("Data Source=" + cPath))
			{
				objConnection.Open();
				string cSql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IXLELIN.sql")) + string.Join(";\n", cStatements) + ";";
				using(SqliteCommand objCommand = new SqliteCommand(cSql, objConnection)) { objCommand.ExecuteNonQuery(); }
			}
			return cPath;
		}

		public static string Create(params string[] cStatements)
		{
			return CreateAt(Path.Combine(Path.GetTempPath(), "UID02185A-" + Guid.NewGuid().ToString("N") + ".db"), cStatements);
		}

		public static UID02185AM Logic(string cDbName, string cLOGON_ID)
		{
			UID02185AM objLogic = new UID02185AM();
			objLogic.Trans = new StreamContext(cDbName);
			objLogic.Trans.Writeable = true;
			objLogic.ZZLOGON_ID = cLOGON_ID;
			// ADMIN gives LIVE-ADMIN, the same block name the screen tests send.
			objLogic.ZZLiveBlock = "LIVE-" + cLOGON_ID;
			objLogic.Initialize();
			return objLogic;
		}
	}
}
