/*
 * Data holders for a registered product and a test question, plus a grading of a product's
 * inspection date against today.
 */
using System;
using System.Globalization;

namespace cytavoLibrary
{
	public class MyProduct
	{
		public string Kurzbezeichnung { get; set; }
		public string Artikelnummer { get; set; }
		public string Seriennummer { get; set; }
		public string Pruefdatum { get; set; }
		public string Freitext { get; set; }
		public string Produktbild { get; set; }

		// 0: no valid inspection date, 1: inspection overdue (over a year ago), 2: valid
		public static int Gueltig(string pruefdatum)
		{
			DateTime datum;
			if (!DateTime.TryParseExact(pruefdatum, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum))
				return 0;
			// A date exactly one year before today still counts as valid (2); a day earlier is
			// overdue (1).
			return datum.AddYears(1) < DateTime.Today ? 1 : 2;
		}
	}

	public class Question
	{
		public string QuestionTextShort { get; set; }
		public string QuestionPicture { get; set; }
		public int RightAnswer { get; set; }
		public int? Answer { get; set; }
	}
}
