-- Master data of the server stand-in: one article for each branch the jobs take.
CREATE TABLE Artikel (
	Artikelnummer TEXT NOT NULL,
	Artikelnummer_original TEXT NOT NULL,
	"Produktbezeichnung kurz" TEXT,
	Produktbild TEXT,
	"PrüfprozessID" INTEGER,
	ZertifikatPDF TEXT,
	Produktgruppe TEXT,
	"Vorspannkraft STF daN" REAL,
	"Belastbarkeit daN" REAL,
	"Verstellbereich bis" REAL
);
INSERT INTO Artikel VALUES ('ZG5035', 'ZG-5035', 'Zurrgurt 50 mm', 'zg5035', 1, 'zg5035_zertifikat', 'Gurt', 350, NULL, NULL);
INSERT INTO Artikel VALUES ('LN2030', 'LN-2030', 'Ladungssicherungsnetz 2 x 3 m', 'ln2030', 2, 'ln2030_zertifikat', 'Netz', 0, NULL, NULL);
INSERT INTO Artikel VALUES ('SB2000', 'SB-2000', 'Sperrbalken Faktor 4', 'sb2000', NULL, NULL, 'Faktor 4', NULL, 2000, 2500);
INSERT INTO Artikel VALUES ('KS100', 'KS-100', 'Kantenschutzwinkel', NULL, NULL, NULL, 'Kantenschutz', NULL, NULL, NULL);

CREATE TABLE Fragen (
	"PrüfprozessID" INTEGER NOT NULL,
	Reihenfolge INTEGER NOT NULL,
	Kurztext TEXT NOT NULL,
	Bild TEXT,
	Antwort INTEGER NOT NULL
);
INSERT INTO Fragen VALUES (1, 2, 'Ist das Gurtband frei von Einschnitten und Scheuerstellen?', 'frage_gurtband.jpg', 1);
INSERT INTO Fragen VALUES (1, 1, 'Ist das Etikett vorhanden und lesbar?', 'frage_etikett.jpg', 1);
INSERT INTO Fragen VALUES (1, 3, 'Ist die Ratsche verformt oder gerissen?', NULL, 0);

CREATE TABLE Reibbeiwerte (
	Name TEXT NOT NULL,
	Gleitreibbeiwert REAL NOT NULL
);
INSERT INTO Reibbeiwerte VALUES ('Holz auf Holz', 0.35);
INSERT INTO Reibbeiwerte VALUES ('Metall auf Holz', 0.2);
INSERT INTO Reibbeiwerte VALUES ('Metall auf Metall', 0.1);
INSERT INTO Reibbeiwerte VALUES ('Antirutschmatte', 0.6);
