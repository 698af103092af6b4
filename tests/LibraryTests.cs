/*
 * Tests the library's database helpers directly on SQLite files, without app or server. xUnit
 * builds a new instance for each test, so every test gets its own temporary folder. The folder
 * holds a Stammdaten database filled from the stub server's seed script and an empty meineprodukte
 * database, and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using cytavoLibrary;
using Microsoft.Data.Sqlite;
using Xunit;

public class LibraryTests : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory("cytavo-lib-").FullName;
	readonly string stammdaten, meineprodukte;

	public LibraryTests()
	{
		stammdaten = Path.Combine(folder, "Stammdaten.sqlite");
		// Pooling is off so that closing the connection releases the file and Dispose can delete
		// the folder.
		using (var db = new SqliteConnection("Data Source=" + stammdaten + ";Pooling=False"))
		{
			db.Open();
			var seed = db.CreateCommand();
			// The path climbs four folders from the build output to reach the stub server's seed
			// script.
			seed.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/CytavoServer/seed.sql"));
			seed.ExecuteNonQuery();
		}
		meineprodukte = Path.Combine(folder, "meineprodukte.sqlite");
		CytavoHelper.CreateMyProducts(meineprodukte);
	}

	public void Dispose() => Directory.Delete(folder, true);

	/// <summary>
	/// The part before '?' is trimmed and its hyphens are dropped, so ZG-5035 matches ZG5035. A
	/// number that is not found, such as ZG5035A or an empty one, gives an empty result, which is
	/// mapped to null below.
	/// </summary>
	[Theory]
	[InlineData("ZG5035?A-1", "ZG5035")]
	[InlineData("ZG-5035?A-1", "ZG5035")]
	[InlineData("SB-2000", "SB2000")]
	[InlineData(" KS100 ", "KS100")]
	[InlineData("ZG5035A?1", null)]
	[InlineData("?ZG5035", null)]
	public void FindArticleMatchesEitherNumberBeforeTheSerial(string qr, string artikelnummer)
	{
		var artikel = CytavoHelper.FindArticle2014(stammdaten, qr);
		Assert.Equal(artikelnummer, artikel.Count == 0 ? null : artikel["Artikelnummer"]);
	}

	[Fact]
	public void FindArticleGivesDBNullForMissingValues()
	{
		// A column with no value comes back as DBNull, not null.
		Assert.Equal(DBNull.Value, CytavoHelper.FindArticle2014(stammdaten, "SB2000")["PrüfprozessID"]);
	}

	[Fact]
	public void QuestionsComeInTheirOrder()
	{
		var questions = CytavoHelper.GetQuestions(stammdaten, 1);
		// The third question has no picture and expects answer 0, and process 2 has no questions.
		Assert.Equal(new[] { "frage_etikett.jpg", "frage_gurtband.jpg", "" }, questions.Select(q => q.QuestionPicture));
		Assert.Equal(new[] { 1, 1, 0 }, questions.Select(q => q.RightAnswer));
		Assert.Empty(CytavoHelper.GetQuestions(stammdaten, 2));
	}

	/// <summary>
	/// An empty or unreadable date gives 0, and a long past one gives 1.
	/// </summary>
	[Theory]
	[InlineData("", 0)]
	[InlineData("invalid", 0)]
	[InlineData("2001-01-01", 1)]
	public void GueltigOfAFixedDate(string pruefdatum, int gueltig)
	{
		Assert.Equal(gueltig, MyProduct.Gueltig(pruefdatum));
	}

	[Fact]
	public void GueltigIsValidForAYear()
	{
		// Exactly one year ago still gives 2, and one day earlier drops to 1.
		Assert.Equal(2, MyProduct.Gueltig(DateTime.Today.AddYears(-1).ToString("yyyy-MM-dd")));
		Assert.Equal(1, MyProduct.Gueltig(DateTime.Today.AddYears(-1).AddDays(-1).ToString("yyyy-MM-dd")));
	}

	[Fact]
	public void MyProductsAreTheAccountsOwn()
	{
		// Account 1 registers A1 twice, the second time with a later date and other text, while
		// account 2 has its own serial C3.
		CytavoHelper.RegisterProductLocal(meineprodukte, "1", "Zurrgurt 50 mm", "ZG-5035", "A1", "2026-01-01", "Lager");
		CytavoHelper.RegisterProductLocal(meineprodukte, "1", "Kantenschutzwinkel", "KS-100", "B2", "invalid", "");
		CytavoHelper.RegisterProductLocal(meineprodukte, "2", "Zurrgurt 50 mm", "ZG-5035", "C3", "2026-01-01", "");
		CytavoHelper.RegisterProductLocal(meineprodukte, "1", "Zurrgurt 50 mm", "ZG-5035", "A1", "2026-02-01", "Halle");

		var all = CytavoHelper.GetMyProducts(meineprodukte, stammdaten, "1", "", "");
		// Only account 1's products come back, with A1 listed once and carrying the values of its
		// second registration, as shown below.
		Assert.Equal(new[] { "B2", "A1" }, all.Select(p => p.Seriennummer));
		Assert.Equal(new[] { "", "zg5035" }, all.Select(p => p.Produktbild));
		var one = Assert.Single(CytavoHelper.GetMyProducts(meineprodukte, stammdaten, "1", "ZG-5035", "A1"));
		Assert.Equal("2026-02-01 Halle", one.Pruefdatum + " " + one.Freitext);
		Assert.Empty(CytavoHelper.GetMyProducts(meineprodukte, stammdaten, "2", "ZG-5035", "A1"));

		// Removing fails for an account that does not own the product.
		Assert.False(CytavoHelper.UnregisterProductLocal(meineprodukte, "2", "ZG-5035", "A1"));
		Assert.True(CytavoHelper.UnregisterProductLocal(meineprodukte, "1", "ZG-5035", "A1"));
		Assert.Equal("B2", Assert.Single(CytavoHelper.GetMyProducts(meineprodukte, stammdaten, "1", "", "")).Seriennummer);
	}

	[Fact]
	public void CheckProductLocalStoresTheDateOfARegisteredProduct()
	{
		CytavoHelper.RegisterProductLocal(meineprodukte, "1", "Zurrgurt 50 mm", "ZG-5035", "A1", "2020-01-01", "Lager");
		Assert.False(CytavoHelper.CheckProductLocal(meineprodukte, "ZG-5035", "A2", "2026-05-05"));
		// An unregistered serial gives false. An empty date confirms the product but keeps the
		// stored date, and a non-empty one replaces it.
		Assert.True(CytavoHelper.CheckProductLocal(meineprodukte, "ZG-5035", "A1", ""));
		Assert.Equal("2020-01-01", CytavoHelper.GetMyProducts(meineprodukte, stammdaten, "1", "ZG-5035", "A1")[0].Pruefdatum);
		Assert.True(CytavoHelper.CheckProductLocal(meineprodukte, "ZG-5035", "A1", "2026-05-05"));
		Assert.Equal("2026-05-05", CytavoHelper.GetMyProducts(meineprodukte, stammdaten, "1", "ZG-5035", "A1")[0].Pruefdatum);
		Assert.Equal("Lager", CytavoHelper.GetFreitext(meineprodukte, "1", "ZG-5035", "A1"));
		// Free text is kept per account, so another account gets an empty string.
		Assert.Equal("", CytavoHelper.GetFreitext(meineprodukte, "2", "ZG-5035", "A1"));
	}
}
