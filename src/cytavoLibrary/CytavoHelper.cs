/*
 * Reads and writes two SQLite files through Microsoft.Data.Sqlite. Every public method opens its
 * own connection and disposes it before returning, so nothing is held between calls. Values go in
 * as parameters named @p0, @p1, … in argument order, and rows come back as Hashtables keyed by
 * column name. CreateMyProducts must run first on a new device, since it alone creates the file
 * and the MeineProdukte table. GetMyProducts joins the two files per row to fetch each product's
 * picture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace cytavoLibrary
{
	// The local databases: the master data (Stammdaten.sqlite, from the sync) and the user's
	// registered products (meineprodukte.sqlite, per device).
	public static class CytavoHelper
	{
		/// <summary>
		/// Neither mode creates a missing file. Pooling is off so that disposing the connection
		/// closes the file instead of keeping it in a pool.
		/// </summary>
		static SqliteConnection Open(string path, bool write = false)
		{
			var connection = new SqliteConnection(new SqliteConnectionStringBuilder
			{
				DataSource = path,
				Mode = write ? SqliteOpenMode.ReadWrite : SqliteOpenMode.ReadOnly,
				Pooling = false,
			}.ToString());
			connection.Open();
			return connection;
		}

		static SqliteCommand Command(SqliteConnection connection, string sql, params object[] parameters)
		{
			var command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < parameters.Length; i++)
				command.Parameters.AddWithValue("@p" + i, parameters[i] ?? DBNull.Value);
			return command;
		}

		/// <summary>
		/// All rows are read into memory before the connection closes. A NULL column holds
		/// DBNull.Value, whose ToString gives "".
		/// </summary>
		static List<Hashtable> Rows(string datasource, string sql, params object[] parameters)
		{
			var rows = new List<Hashtable>();
			using (var connection = Open(datasource))
			using (var reader = Command(connection, sql, parameters).ExecuteReader())
			{
				while (reader.Read())
				{
					var row = new Hashtable();
					for (int i = 0; i < reader.FieldCount; i++)
						row[reader.GetName(i)] = reader.GetValue(i);
					rows.Add(row);
				}
			}
			return rows;
		}

		// The article of a QR code ("<article number>?<serial>") or a typed article number: its columns,
		// DBNull where NULL; empty when there is none.
		public static Hashtable FindArticle2014(string datasource, string qr)
		{
			// "4711?SN12" and a typed "4711" both look up "4711", matched against the current or
			// the original article number.
			string nummer = qr.Split('?')[0].Trim();
			var rows = Rows(datasource, "SELECT * FROM Artikel WHERE Artikelnummer = @p0 OR Artikelnummer_original = @p0 LIMIT 1", nummer);
			return rows.Count > 0 ? rows[0] : new Hashtable();
		}

		public static List<Hashtable> GetFriction(string datasource)
		{
			return Rows(datasource, "SELECT Name, Gleitreibbeiwert FROM Reibbeiwerte ORDER BY Gleitreibbeiwert");
		}

		public static List<Question> GetQuestions(string datasource, int pruefprozessId)
		{
			var questions = new List<Question>();
			// Kurztext and Bild read "" when NULL, while Antwort must be non-NULL and numeric for
			// Convert.ToInt32.
			foreach (Hashtable row in Rows(datasource, "SELECT Kurztext, Bild, Antwort FROM Fragen WHERE PrüfprozessID = @p0 ORDER BY Reihenfolge", pruefprozessId))
			{
				questions.Add(new Question
				{
					QuestionTextShort = row["Kurztext"].ToString(),
					QuestionPicture = row["Bild"].ToString(),
					RightAnswer = Convert.ToInt32(row["Antwort"]),
				});
			}
			return questions;
		}

		public static void CreateMyProducts(string meineprodukte)
		{
			using (var connection = new SqliteConnection("Data Source=" + meineprodukte + ";Pooling=False"))
			{
				connection.Open();
				Command(connection, "CREATE TABLE IF NOT EXISTS MeineProdukte (AccountID TEXT NOT NULL, Kurzbezeichnung TEXT, Artikelnummer TEXT NOT NULL, " +
					"Seriennummer TEXT NOT NULL, Pruefdatum TEXT, Freitext TEXT, PRIMARY KEY (AccountID, Artikelnummer, Seriennummer))").ExecuteNonQuery();
			}
		}

		public static void RegisterProductLocal(string meineprodukte, string accountid, string kurzbezeichnung, string artikelnummer, string seriennummer, string pruefdatum, string freitext)
		{
			using (var connection = Open(meineprodukte, true))
				Command(connection, "INSERT OR REPLACE INTO MeineProdukte VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
					accountid, kurzbezeichnung, artikelnummer, seriennummer, pruefdatum, freitext).ExecuteNonQuery();
		}

		public static bool UnregisterProductLocal(string meineprodukte, string accountid, string artikelnummer, string seriennummer)
		{
			using (var connection = Open(meineprodukte, true))
				return Command(connection, "DELETE FROM MeineProdukte WHERE AccountID = @p0 AND Artikelnummer = @p1 AND Seriennummer = @p2",
					accountid, artikelnummer, seriennummer).ExecuteNonQuery() > 0;
		}

		// True when the product is registered on this device; then a non-empty date becomes its inspection date.
		public static bool CheckProductLocal(string meineprodukte, string artikelnummer, string serial, string date)
		{
			using (var connection = Open(meineprodukte, true))
			{
				// The match ignores the account, so a product registered under any account counts,
				// and every matching row gets the date. A null date is not empty and sets
				// Pruefdatum to NULL.
				bool registered = Convert.ToInt32(Command(connection, "SELECT COUNT(*) FROM MeineProdukte WHERE Artikelnummer = @p0 AND Seriennummer = @p1",
					artikelnummer, serial).ExecuteScalar()) > 0;
				if (registered && date != string.Empty)
					Command(connection, "UPDATE MeineProdukte SET Pruefdatum = @p2 WHERE Artikelnummer = @p0 AND Seriennummer = @p1",
						artikelnummer, serial, date).ExecuteNonQuery();
				return registered;
			}
		}

		public static string GetFreitext(string meineprodukte, string accountid, string artikelnummer, string serial)
		{
			var rows = Rows(meineprodukte, "SELECT Freitext FROM MeineProdukte WHERE AccountID = @p0 AND Artikelnummer = @p1 AND Seriennummer = @p2",
				accountid, artikelnummer, serial);
			// No row and a NULL Freitext both give "".
			return rows.Count > 0 ? rows[0]["Freitext"].ToString() : string.Empty;
		}

		// The account's products; all of them when both numbers are empty. The picture comes from the master data.
		public static List<MyProduct> GetMyProducts(string meineprodukte, string datasource, string accountid, string artikelnummer, string seriennummer)
		{
			var products = new List<MyProduct>();
			// An empty or null number matches any: ("", "") lists all of the account's products,
			// and ("4711", "") lists every serial of 4711.
			foreach (Hashtable row in Rows(meineprodukte, "SELECT * FROM MeineProdukte WHERE AccountID = @p0 AND (@p1 = '' OR Artikelnummer = @p1) " +
				"AND (@p2 = '' OR Seriennummer = @p2) ORDER BY Kurzbezeichnung, Seriennummer", accountid, artikelnummer ?? string.Empty, seriennummer ?? string.Empty))
			{
				// Before the master data file exists, Produktbild stays empty. Each row opens its
				// own lookup connection.
				var artikel = File.Exists(datasource) ? FindArticle2014(datasource, row["Artikelnummer"].ToString()) : new Hashtable();
				products.Add(new MyProduct
				{
					Kurzbezeichnung = row["Kurzbezeichnung"].ToString(),
					Artikelnummer = row["Artikelnummer"].ToString(),
					Seriennummer = row["Seriennummer"].ToString(),
					Pruefdatum = row["Pruefdatum"].ToString(),
					Freitext = row["Freitext"].ToString(),
					Produktbild = artikel.Count > 0 ? artikel["Produktbild"].ToString() : string.Empty,
				});
			}
			return products;
		}
	}
}
