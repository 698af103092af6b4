#pragma warning disable 1591

namespace telvaTra {
    
    
    /// <summary>
    ///  Resource Einstellungen
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {
        static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public Resource() {
        }
        
public static void UpdateIdValues() {
		}
        
        public partial class Attribute {
            static Attribute() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int bg = 2130837504;

            // aapt resource value: 0x7f020001
            public const int bgBar = 2130837505;

            // aapt resource value: 0x7f020002
            public const int bgBar2 = 2130837506;

            // aapt resource value: 0x7f020003
            public const int bgBar3 = 2130837507;

            // aapt resource value: 0x7f020004
            public const int bgCell = 2130837508;

            // aapt resource value: 0x7f020005
            public const int bgErgebnis = 2130837509;

            // aapt resource value: 0x7f020006
            public const int bgGelocht = 2130837510;

            // aapt resource value: 0x7f020007
            public const int bgPicture = 2130837511;

            // aapt resource value: 0x7f020008
            public const int bgResult = 2130837512;

            // aapt resource value: 0x7f020009
            public const int button1 = 2130837513;

            // aapt resource value: 0x7f02000a
            public const int button2 = 2130837514;

            // aapt resource value: 0x7f02000b
            public const int button3 = 2130837515;

            // aapt resource value: 0x7f02000c
            public const int button3stripes = 2130837516;

            // aapt resource value: 0x7f02000d
            public const int button4 = 2130837517;

            // aapt resource value: 0x7f02004b
            public const int button_benutzerregistrierung = 2130837579;

            // aapt resource value: 0x7f02004c
            public const int button_produktregistrierung = 2130837580;

            // aapt resource value: 0x7f02000e
            public const int buttonAbbrechen = 2130837518;

            // aapt resource value: 0x7f02000f
            public const int buttonAbmelden = 2130837519;

            // aapt resource value: 0x7f020010
            public const int buttonAdd = 2130837520;

            // aapt resource value: 0x7f020011
            public const int buttonAnmelden = 2130837521;

            // aapt resource value: 0x7f020012
            public const int buttonArtikelnummerEingeben = 2130837522;

            // aapt resource value: 0x7f020013
            public const int buttonBenutzerdatenAendern = 2130837523;

            // aapt resource value: 0x7f020014
            public const int buttonBenutzerdatenAendern2 = 2130837524;

            // aapt resource value: 0x7f020015
            public const int buttonBenutzerregistrierung = 2130837525;

            // aapt resource value: 0x7f020016
            public const int buttonHeute = 2130837526;

            // aapt resource value: 0x7f020017
            public const int buttonInfo = 2130837527;

            // aapt resource value: 0x7f020018
            public const int buttonJa = 2130837528;

            // aapt resource value: 0x7f020019
            public const int buttonLaSi = 2130837529;

            // aapt resource value: 0x7f02001a
            public const int buttonNeigungswinkel = 2130837530;

            // aapt resource value: 0x7f02001b
            public const int buttonNein = 2130837531;

            // aapt resource value: 0x7f02001c
            public const int buttonPasswortVergessen = 2130837532;

            // aapt resource value: 0x7f02001d
            public const int buttonProduktpruefung = 2130837533;

            // aapt resource value: 0x7f02001e
            public const int buttonProduktpruefungStarten = 2130837534;

            // aapt resource value: 0x7f02001f
            public const int buttonProduktRegistrieren = 2130837535;

            // aapt resource value: 0x7f020020
            public const int buttonProduktregistrierung = 2130837536;

            // aapt resource value: 0x7f020021
            public const int buttonPruefbericht = 2130837537;

            // aapt resource value: 0x7f020022
            public const int buttonPruefdatumEingeben = 2130837538;

            // aapt resource value: 0x7f020023
            public const int buttonQRCodeScannen = 2130837539;

            // aapt resource value: 0x7f020024
            public const int buttonRegistrieren = 2130837540;

            // aapt resource value: 0x7f020025
            public const int buttonRegistrieren2 = 2130837541;

            // aapt resource value: 0x7f020026
            public const int buttonRegistrierungAbschliessen = 2130837542;

            // aapt resource value: 0x7f020027
            public const int buttonScan = 2130837543;

            // aapt resource value: 0x7f020028
            public const int buttonSync = 2130837544;

            // aapt resource value: 0x7f020029
            public const int buttonSync2 = 2130837545;

            // aapt resource value: 0x7f02002a
            public const int buttonZertifikate = 2130837546;

            // aapt resource value: 0x7f02002b
            public const int failed = 2130837547;

            // aapt resource value: 0x7f02002c
            public const int failedbig = 2130837548;

            // aapt resource value: 0x7f02004d
            public const int gruen = 2130837581;

            // aapt resource value: 0x7f02002d
            public const int ic_tab_editUser = 2130837549;

            // aapt resource value: 0x7f02002e
            public const int ic_tab_home = 2130837550;

            // aapt resource value: 0x7f02002f
            public const int ic_tab_kontakt = 2130837551;

            // aapt resource value: 0x7f020030
            public const int ic_tab_login = 2130837552;

            // aapt resource value: 0x7f020031
            public const int ic_tab_produkte = 2130837553;

            // aapt resource value: 0x7f020032
            public const int ic_tab_scan = 2130837554;

            // aapt resource value: 0x7f020047
            public const int IconGreen = 2130837575;

            // aapt resource value: 0x7f020048
            public const int IconRed = 2130837576;

            // aapt resource value: 0x7f020049
            public const int IconWhite = 2130837577;

            // aapt resource value: 0x7f02004a
            public const int IconYellow = 2130837578;

            // aapt resource value: 0x7f02004e
            public const int iconGrau = 2130837582;

            // aapt resource value: 0x7f02004f
            public const int iconGruen = 2130837583;

            // aapt resource value: 0x7f020050
            public const int iconRot = 2130837584;

            // aapt resource value: 0x7f020051
            public const int icon_false = 2130837585;

            // aapt resource value: 0x7f020052
            public const int icon_true = 2130837586;

            // aapt resource value: 0x7f020033
            public const int invalid = 2130837555;

            // aapt resource value: 0x7f020034
            public const int logo = 2130837556;

            // aapt resource value: 0x7f020035
            public const int logoBig = 2130837557;

            // aapt resource value: 0x7f020036
            public const int neigungswinkel1 = 2130837558;

            // aapt resource value: 0x7f020037
            public const int neigungswinkel2 = 2130837559;

            // aapt resource value: 0x7f020038
            public const int overlay = 2130837560;

            // aapt resource value: 0x7f020039
            public const int overlay2 = 2130837561;

            // aapt resource value: 0x7f020053
            public const int rot = 2130837587;

            // aapt resource value: 0x7f02003a
            public const int splash = 2130837562;

            // aapt resource value: 0x7f02003b
            public const int success = 2130837563;

            // aapt resource value: 0x7f02003c
            public const int successbig = 2130837564;

            // aapt resource value: 0x7f020054
            public const int tab_icon_bg = 2130837588;

            // aapt resource value: 0x7f02003d
            public const int tabbarCytavo = 2130837565;

            // aapt resource value: 0x7f02003e
            public const int tabbarCytavo2 = 2130837566;

            // aapt resource value: 0x7f02003f
            public const int tabbarKontakt = 2130837567;

            // aapt resource value: 0x7f020040
            public const int tabbarKontakt2 = 2130837568;

            // aapt resource value: 0x7f020041
            public const int tabbarMeineDaten = 2130837569;

            // aapt resource value: 0x7f020042
            public const int tabbarMeineDaten2 = 2130837570;

            // aapt resource value: 0x7f020043
            public const int tabbarMeineProdukte = 2130837571;

            // aapt resource value: 0x7f020044
            public const int tabbarMeineProdukte2 = 2130837572;

            // aapt resource value: 0x7f020045
            public const int valid = 2130837573;

            // aapt resource value: 0x7f020046
            public const int validationRequired = 2130837574;
            
            static Drawable() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Id {
            
            // aapt resource value: 0x7f0600c2
            public const int buttonAbbrHaftungsausschluss = 2131099842;

            // aapt resource value: 0x7f05003f
            public const int buttonAktzeptieren = 2131099711;

            // aapt resource value: 0x7f0500b6
            public const int buttonArtikelnummer = 2131099830;

            // aapt resource value: 0x7f0500b2
            public const int buttonCancelRegister = 2131099826;

            // aapt resource value: 0x7f0600c3
            public const int buttonCertificates = 2131099843;

            // aapt resource value: 0x7f0500bb
            public const int buttonDemo = 2131099835;

            // aapt resource value: 0x7f0500bc
            public const int buttonDemo2 = 2131099836;

            // aapt resource value: 0x7f050014
            public const int buttonEditUser = 2131099668;

            // aapt resource value: 0x7f050041
            public const int buttonLaSi = 2131099713;

            // aapt resource value: 0x7f050058
            public const int buttonLogin = 2131099736;

            // aapt resource value: 0x7f05006f
            public const int buttonMeinProduktAusmustern = 2131099759;

            // aapt resource value: 0x7f05006e
            public const int buttonMeinProduktPruefen = 2131099758;

            // aapt resource value: 0x7f050071
            public const int buttonNeigungswinkel = 2131099761;

            // aapt resource value: 0x7f05003e
            public const int buttonNichtAktzeptieren = 2131099710;

            // aapt resource value: 0x7f0600c4
            public const int buttonOkHaftungsausschluss = 2131099844;

            // aapt resource value: 0x7f0600c5
            public const int buttonProductInspection = 2131099845;

            // aapt resource value: 0x7f0600c6
            public const int buttonProductRegistration = 2131099846;

            // aapt resource value: 0x7f0600c7
            public const int buttonProduktAusmustern = 2131099847;

            // aapt resource value: 0x7f0600c8
            public const int buttonProduktPruefen = 2131099848;

            // aapt resource value: 0x7f050043
            public const int buttonProduktpruefung = 2131099715;

            // aapt resource value: 0x7f050044
            public const int buttonProduktregistrierung = 2131099716;

            // aapt resource value: 0x7f050001
            public const int buttonQR = 2131099649;

            // aapt resource value: 0x7f0500b1
            public const int buttonRegister = 2131099825;

            // aapt resource value: 0x7f050057
            public const int buttonRegistration = 2131099735;

            // aapt resource value: 0x7f050045
            public const int buttonSync = 2131099717;

            // aapt resource value: 0x7f050042
            public const int buttonZertifikate = 2131099714;

            // aapt resource value: 0x7f050013
            public const int checkNotification = 2131099667;

            // aapt resource value: 0x7f050005
            public const int datePruefdatum = 2131099653;

            // aapt resource value: 0x7f0600bf
            public const int DatumAuswaehlenDatePicker = 2131099839;

            // aapt resource value: 0x7f0600c0
            public const int DatumAuswaehlenIbHeute = 2131099840;

            // aapt resource value: 0x7f0600c1
            public const int DatumAuswaehlenIbOk = 2131099841;

            // aapt resource value: 0x7f050002
            public const int editTextArtikel = 2131099650;

            // aapt resource value: 0x7f05000f
            public const int editTextCompany = 2131099663;

            // aapt resource value: 0x7f0500ad
            public const int editTextEmail = 2131099821;

            // aapt resource value: 0x7f05000d
            public const int editTextFirstname = 2131099661;

            // aapt resource value: 0x7f0500a9
            public const int editTextFreitext = 2131099817;

            // aapt resource value: 0x7f0600c9
            public const int editTextLadeeinheit = 2131099849;

            // aapt resource value: 0x7f0600ca
            public const int editTextLaengeSperrelement = 2131099850;

            // aapt resource value: 0x7f05000e
            public const int editTextLastname = 2131099662;

            // aapt resource value: 0x7f0600cb
            public const int editTextMassePackstueck = 2131099851;

            // aapt resource value: 0x7f0600cc
            public const int editTextMaxBelastung = 2131099852;

            // aapt resource value: 0x7f050011
            public const int editTextNewPassword = 2131099665;

            // aapt resource value: 0x7f050012
            public const int editTextNewPassword2 = 2131099666;

            // aapt resource value: 0x7f050010
            public const int editTextNotification = 2131099664;

            // aapt resource value: 0x7f0500ae
            public const int editTextPass = 2131099822;

            // aapt resource value: 0x7f0500af
            public const int editTextPass2 = 2131099823;

            // aapt resource value: 0x7f050056
            public const int editTextPassLogin = 2131099734;

            // aapt resource value: 0x7f0500b0
            public const int editTextReminder = 2131099824;

            // aapt resource value: 0x7f05000c
            public const int editTextUser = 2131099660;

            // aapt resource value: 0x7f05002e
            public const int edittextBelastbarkeit = 2131099694;

            // aapt resource value: 0x7f050025
            public const int edittextLadeeinheit = 2131099685;

            // aapt resource value: 0x7f050021
            public const int edittextLaengeSperrelement = 2131099681;

            // aapt resource value: 0x7f05007c
            public const int edittextVorspannkraft = 2131099772;

            // aapt resource value: 0x7f0600cd
            public const int editTextVorspannkraft = 2131099853;

            // aapt resource value: 0x7f050080
            public const int imageArtkelBG = 2131099776;

            // aapt resource value: 0x7f05002d
            public const int imageBelastbarkeit = 2131099693;

            // aapt resource value: 0x7f0600ce
            public const int imageButton4 = 2131099854;

            // aapt resource value: 0x7f05005b
            public const int imageButtonAddProduct = 2131099739;

            // aapt resource value: 0x7f050008
            public const int imageButtonDatum = 2131099656;

            // aapt resource value: 0x7f05002b
            public const int imageButtonGleitreibbeiwert = 2131099691;

            // aapt resource value: 0x7f0600cf
            public const int imageButtonGleitReibbeiwert = 2131099855;

            // aapt resource value: 0x7f050006
            public const int imageButtonHeute = 2131099654;

            // aapt resource value: 0x7f050016
            public const int imageButtonInfo = 2131099670;

            // aapt resource value: 0x7f0600d0
            public const int imageButtonMailReport = 2131099856;

            // aapt resource value: 0x7f050079
            public const int imageButtonNeigungswinkel = 2131099769;

            // aapt resource value: 0x7f0600d1
            public const int imageButtonNo = 2131099857;

            // aapt resource value: 0x7f0600d2
            public const int imageButtonProductInspection = 2131099858;

            // aapt resource value: 0x7f050087
            public const int imageButtonProduktPruefen = 2131099783;

            // aapt resource value: 0x7f0500a4
            public const int imageButtonProduktRegistrieren = 2131099812;

            // aapt resource value: 0x7f05009d
            public const int imageButtonPruefbericht = 2131099805;

            // aapt resource value: 0x7f0500a7
            public const int imageButtonPruefdatum = 2131099815;

            // aapt resource value: 0x7f050090
            public const int imageButtonPruefungJa = 2131099792;

            // aapt resource value: 0x7f050091
            public const int imageButtonPruefungNein = 2131099793;

            // aapt resource value: 0x7f0500ab
            public const int imageButtonRegistrierungAbschliessen = 2131099819;

            // aapt resource value: 0x7f050017
            public const int imageButtonScan = 2131099671;

            // aapt resource value: 0x7f0600d3
            public const int imageButtonYes = 2131099859;

            // aapt resource value: 0x7f050049
            public const int imageCell = 2131099721;

            // aapt resource value: 0x7f05004c
            public const int imageCellProduct = 2131099724;

            // aapt resource value: 0x7f05004a
            public const int imageCellResult = 2131099722;

            // aapt resource value: 0x7f0500bd
            public const int imageDemo = 2131099837;

            // aapt resource value: 0x7f050031
            public const int imageErgebnis = 2131099697;

            // aapt resource value: 0x7f050099
            public const int imageErgebnisBG = 2131099801;

            // aapt resource value: 0x7f05001a
            public const int imageGesamtmasse = 2131099674;

            // aapt resource value: 0x7f050028
            public const int imageGleitreibbeiwert = 2131099688;

            // aapt resource value: 0x7f0600d4
            public const int imageGueltig = 2131099860;

            // aapt resource value: 0x7f050024
            public const int imageLadeeinheit = 2131099684;

            // aapt resource value: 0x7f050020
            public const int imageLaengeSperrelement = 2131099680;

            // aapt resource value: 0x7f050064
            public const int imageMeinProduktPicture = 2131099748;

            // aapt resource value: 0x7f050063
            public const int imageMeinProduktPictureBG = 2131099747;

            // aapt resource value: 0x7f05006a
            public const int imageMeinProduktZertifikatspruefung = 2131099754;

            // aapt resource value: 0x7f050076
            public const int imageNeigungswinkel = 2131099766;

            // aapt resource value: 0x7f0600d5
            public const int imageNiederzurrenProdukt = 2131099861;

            // aapt resource value: 0x7f0500b5
            public const int imageOverlay = 2131099829;

            // aapt resource value: 0x7f05003a
            public const int imageProdukt = 2131099706;

            // aapt resource value: 0x7f05003b
            public const int imageProdukt2 = 2131099707;

            // aapt resource value: 0x7f050086
            public const int imageProduktpruefung = 2131099782;

            // aapt resource value: 0x7f05008c
            public const int imageProduktpruefung2 = 2131099788;

            // aapt resource value: 0x7f05009a
            public const int imageProduktpruefung3Ergebnis = 2131099802;

            // aapt resource value: 0x7f050085
            public const int imageProduktpruefungPictureBG = 2131099781;

            // aapt resource value: 0x7f0500a3
            public const int imageProduktregistrierungPictureBG = 2131099811;

            // aapt resource value: 0x7f050073
            public const int imageScheibe = 2131099763;

            // aapt resource value: 0x7f050082
            public const int imageStatus = 2131099778;

            // aapt resource value: 0x7f050000
            public const int imageView1 = 2131099648;

            // aapt resource value: 0x7f0600d6
            public const int imageViewProduct = 2131099862;

            // aapt resource value: 0x7f0600d7
            public const int imageViewQQ = 2131099863;

            // aapt resource value: 0x7f0600d8
            public const int imageViewResult = 2131099864;

            // aapt resource value: 0x7f0600d9
            public const int imageViewResultItem = 2131099865;

            // aapt resource value: 0x7f0600da
            public const int imageViewScheibe = 2131099866;

            // aapt resource value: 0x7f05007b
            public const int imageVorspannkraft = 2131099771;

            // aapt resource value: 0x7f050074
            public const int imageZeiger = 2131099764;

            // aapt resource value: 0x7f050051
            public const int imageZertifikatspruefung = 2131099729;

            // aapt resource value: 0x7f05000a
            public const int labelEditUser = 2131099658;

            // aapt resource value: 0x7f050055
            public const int labelStatus = 2131099733;

            // aapt resource value: 0x7f0500b9
            public const int labelSync = 2131099833;

            // aapt resource value: 0x7f050098
            public const int layoutErgebnis = 2131099800;

            // aapt resource value: 0x7f05003d
            public const int layoutHAButtons = 2131099709;

            // aapt resource value: 0x7f050047
            public const int layoutLaSi = 2131099719;

            // aapt resource value: 0x7f050054
            public const int layoutLogin = 2131099732;

            // aapt resource value: 0x7f050059
            public const int layoutMain = 2131099737;

            // aapt resource value: 0x7f050070
            public const int layoutNeigungswinkel = 2131099760;

            // aapt resource value: 0x7f0500b3
            public const int layoutScan = 2131099827;

            // aapt resource value: 0x7f050040
            public const int layoutStart = 2131099712;

            // aapt resource value: 0x7f0500b8
            public const int layoutSync = 2131099832;

            // aapt resource value: 0x7f0500be
            public const int layoutTest = 2131099838;

            // aapt resource value: 0x7f0500b7
            public const int listAuswahl = 2131099831;

            // aapt resource value: 0x7f050097
            public const int listFragen = 2131099799;

            // aapt resource value: 0x7f05005e
            public const int listMeineProdukte = 2131099742;

            // aapt resource value: 0x7f0600db
            public const int listViewResults = 2131099867;

            // aapt resource value: 0x7f0600dc
            public const int listViewVariants = 2131099868;

            // aapt resource value: 0x7f0600dd
            public const int meineprdoukteArtikelnummerItem = 2131099869;

            // aapt resource value: 0x7f0600de
            public const int meineprdoukteTvFreitextItem = 2131099870;

            // aapt resource value: 0x7f0600df
            public const int meineprdoukteTvPruefDatum = 2131099871;

            // aapt resource value: 0x7f0600e0
            public const int meineprodukteBtnQR = 2131099872;

            // aapt resource value: 0x7f0600e1
            public const int meineprodukteIvItem = 2131099873;

            // aapt resource value: 0x7f0600e2
            public const int meineprodukteIvKalender = 2131099874;

            // aapt resource value: 0x7f0600e3
            public const int meineprodukteKategorieItem = 2131099875;

            // aapt resource value: 0x7f0600e4
            public const int meineprodukteLv = 2131099876;

            // aapt resource value: 0x7f0600e5
            public const int produktregArtikelnummer = 2131099877;

            // aapt resource value: 0x7f0600e6
            public const int produktregBtnKalender = 2131099878;

            // aapt resource value: 0x7f0600e7
            public const int produktregBtnNext = 2131099879;

            // aapt resource value: 0x7f0600e8
            public const int produktregBtnRegistrieren = 2131099880;

            // aapt resource value: 0x7f0600e9
            public const int produktregEditTextFeitext = 2131099881;

            // aapt resource value: 0x7f0600ea
            public const int produktregIvKategorie = 2131099882;

            // aapt resource value: 0x7f0600eb
            public const int produktregIvProdukt = 2131099883;

            // aapt resource value: 0x7f0600ec
            public const int produktregKategorie = 2131099884;

            // aapt resource value: 0x7f0600ed
            public const int produktregTextPruedatum = 2131099885;

            // aapt resource value: 0x7f0500ba
            public const int progressSync = 2131099834;

            // aapt resource value: 0x7f050003
            public const int scrollEditUser = 2131099651;

            // aapt resource value: 0x7f05005f
            public const int scrollMeinProdukt = 2131099743;

            // aapt resource value: 0x7f0500ac
            public const int scrollRegistration = 2131099820;

            // aapt resource value: 0x7f050018
            public const int scrollView1 = 2131099672;

            // aapt resource value: 0x7f05001e
            public const int seekBarFahrzeuggesamtmasse = 2131099678;

            // aapt resource value: 0x7f0600ee
            public const int seekBarGesamtmasse = 2131099886;

            // aapt resource value: 0x7f050029
            public const int seekBarGleitreibbeiwert = 2131099689;

            // aapt resource value: 0x7f050077
            public const int seekBarNeigungswinkel = 2131099767;

            // aapt resource value: 0x7f0600ef
            public const int seekGesamtmasse = 2131099887;

            // aapt resource value: 0x7f0600f0
            public const int seekGleitreibbeiwert = 2131099888;

            // aapt resource value: 0x7f0600f1
            public const int seekNeigungswinkel = 2131099889;

            // aapt resource value: 0x7f0500b4
            public const int surfaceViewScan = 2131099828;

            // aapt resource value: 0x7f05008e
            public const int tableLayout1 = 2131099790;

            // aapt resource value: 0x7f05008f
            public const int tableRow1 = 2131099791;

            // aapt resource value: 0x7f0600f2
            public const int textArtikel = 2131099890;

            // aapt resource value: 0x7f0500a0
            public const int textArtikelname = 2131099808;

            // aapt resource value: 0x7f0500a1
            public const int textArtikelnummer = 2131099809;

            // aapt resource value: 0x7f05004e
            public const int textArtikelnummer1 = 2131099726;

            // aapt resource value: 0x7f050050
            public const int textArtikelnummer2 = 2131099728;

            // aapt resource value: 0x7f050048
            public const int textAuswahl = 2131099720;

            // aapt resource value: 0x7f05002c
            public const int textBelastbarkeit = 2131099692;

            // aapt resource value: 0x7f05002f
            public const int textBelastbarkeitSperrelementRange = 2131099695;

            // aapt resource value: 0x7f050033
            public const int textBenoetigt = 2131099699;

            // aapt resource value: 0x7f050009
            public const int textDatum = 2131099657;

            // aapt resource value: 0x7f050004
            public const int textDatumTitel = 2131099652;

            // aapt resource value: 0x7f0600f3
            public const int textDgl1 = 2131099891;

            // aapt resource value: 0x7f0600f4
            public const int textDgl2 = 2131099892;

            // aapt resource value: 0x7f0600f5
            public const int textDgl3 = 2131099893;

            // aapt resource value: 0x7f050030
            public const int textErgebnis = 2131099696;

            // aapt resource value: 0x7f050034
            public const int textFahrtrichtung = 2131099700;

            // aapt resource value: 0x7f050035
            public const int textFahrtrichtung2 = 2131099701;

            // aapt resource value: 0x7f05009f
            public const int textFolgendesProdukt = 2131099807;

            // aapt resource value: 0x7f050053
            public const int textFreitext = 2131099731;

            // aapt resource value: 0x7f0500aa
            public const int textFreitextHinweis = 2131099818;

            // aapt resource value: 0x7f050019
            public const int textGesamtmasse = 2131099673;

            // aapt resource value: 0x7f05001b
            public const int textGesamtmasse1 = 2131099675;

            // aapt resource value: 0x7f05001c
            public const int textGesamtmasse2 = 2131099676;

            // aapt resource value: 0x7f05001d
            public const int textGesamtmasse3 = 2131099677;

            // aapt resource value: 0x7f050027
            public const int textGleitreibbeiwert = 2131099687;

            // aapt resource value: 0x7f05002a
            public const int textGleitreibbeiwertValue = 2131099690;

            // aapt resource value: 0x7f050075
            public const int textGrad = 2131099765;

            // aapt resource value: 0x7f050007
            public const int textHeute = 2131099655;

            // aapt resource value: 0x7f0600f6
            public const int textKurzbezeichnung = 2131099894;

            // aapt resource value: 0x7f050023
            public const int textLadeeinheit = 2131099683;

            // aapt resource value: 0x7f050026
            public const int textLadeeinheitRange = 2131099686;

            // aapt resource value: 0x7f05001f
            public const int textLaengeSperrelement = 2131099679;

            // aapt resource value: 0x7f050022
            public const int textLaengeSperrelementRange = 2131099682;

            // aapt resource value: 0x7f0500a6
            public const int textLetztesPruefdatumBekannt = 2131099814;

            // aapt resource value: 0x7f050061
            public const int textMeinProdukt = 2131099745;

            // aapt resource value: 0x7f050065
            public const int textMeinProduktArtikelnummer1 = 2131099749;

            // aapt resource value: 0x7f050066
            public const int textMeinProduktArtikelnummer2 = 2131099750;

            // aapt resource value: 0x7f05006c
            public const int textMeinProduktFreitext1 = 2131099756;

            // aapt resource value: 0x7f05006d
            public const int textMeinProduktFreitext2 = 2131099757;

            // aapt resource value: 0x7f050069
            public const int textMeinProduktPruefdatum1 = 2131099753;

            // aapt resource value: 0x7f05006b
            public const int textMeinProduktPruefdatum2 = 2131099755;

            // aapt resource value: 0x7f050067
            public const int textMeinProduktSeriennummer1 = 2131099751;

            // aapt resource value: 0x7f050068
            public const int textMeinProduktSeriennummer2 = 2131099752;

            // aapt resource value: 0x7f050062
            public const int textMeinProduktTitel = 2131099746;

            // aapt resource value: 0x7f05005a
            public const int textMeineProdukte = 2131099738;

            // aapt resource value: 0x7f05005c
            public const int textMeineRegistriertenProdukte = 2131099740;

            // aapt resource value: 0x7f050072
            public const int textNeigungswinkel = 2131099762;

            // aapt resource value: 0x7f050078
            public const int textNeigungswinkelValue = 2131099768;

            // aapt resource value: 0x7f050015
            public const int textNiederzurren = 2131099669;

            // aapt resource value: 0x7f0600f7
            public const int textNiederzurrenProduktname = 2131099895;

            // aapt resource value: 0x7f050032
            public const int textProdukt = 2131099698;

            // aapt resource value: 0x7f0500a2
            public const int textProduktbild = 2131099810;

            // aapt resource value: 0x7f05008a
            public const int textProduktpruefung2Artikelname = 2131099786;

            // aapt resource value: 0x7f05008b
            public const int textProduktpruefung2Artikelnummer = 2131099787;

            // aapt resource value: 0x7f050089
            public const int textProduktpruefung2FolgendesProdukt = 2131099785;

            // aapt resource value: 0x7f05008d
            public const int textProduktpruefung2Frage = 2131099789;

            // aapt resource value: 0x7f050088
            public const int textProduktpruefung2Titel = 2131099784;

            // aapt resource value: 0x7f050094
            public const int textProduktpruefung3Artikelname = 2131099796;

            // aapt resource value: 0x7f050095
            public const int textProduktpruefung3Artikelnummer = 2131099797;

            // aapt resource value: 0x7f050096
            public const int textProduktpruefung3BeantworteteFragen = 2131099798;

            // aapt resource value: 0x7f050093
            public const int textProduktpruefung3FolgendesProdukt = 2131099795;

            // aapt resource value: 0x7f05009b
            public const int textProduktpruefung3JaehrlichePruefung = 2131099803;

            // aapt resource value: 0x7f05009c
            public const int textProduktpruefung3JaehrlichePruefungText = 2131099804;

            // aapt resource value: 0x7f050092
            public const int textProduktpruefung3Titel = 2131099794;

            // aapt resource value: 0x7f050081
            public const int textProduktpruefungArtikelname = 2131099777;

            // aapt resource value: 0x7f050083
            public const int textProduktpruefungArtikelnummer = 2131099779;

            // aapt resource value: 0x7f05007f
            public const int textProduktpruefungFolgendesProdukt = 2131099775;

            // aapt resource value: 0x7f050084
            public const int textProduktpruefungProduktbild = 2131099780;

            // aapt resource value: 0x7f05007e
            public const int textProduktpruefungTitel = 2131099774;

            // aapt resource value: 0x7f05009e
            public const int textProduktregistrierung = 2131099806;

            // aapt resource value: 0x7f0500a5
            public const int textProduktregistrierung2 = 2131099813;

            // aapt resource value: 0x7f0600f8
            public const int textPruefdatum = 2131099896;

            // aapt resource value: 0x7f0500a8
            public const int textPruefdatumEingeben = 2131099816;

            // aapt resource value: 0x7f05004b
            public const int textQuestion = 2131099723;

            // aapt resource value: 0x7f050038
            public const int textRueckwaertig = 2131099704;

            // aapt resource value: 0x7f050039
            public const int textRueckwaertig2 = 2131099705;

            // aapt resource value: 0x7f050036
            public const int textSeitlich = 2131099702;

            // aapt resource value: 0x7f050037
            public const int textSeitlich2 = 2131099703;

            // aapt resource value: 0x7f0600f9
            public const int textSeriennummer = 2131099897;

            // aapt resource value: 0x7f05004d
            public const int textTitel = 2131099725;

            // aapt resource value: 0x7f05000b
            public const int textView1 = 2131099659;

            // aapt resource value: 0x7f0600fa
            public const int textViewArtikelbezeichnung = 2131099898;

            // aapt resource value: 0x7f0600fb
            public const int textViewProductName = 2131099899;

            // aapt resource value: 0x7f0600fc
            public const int textViewProductNumber = 2131099900;

            // aapt resource value: 0x7f0600fd
            public const int textViewQuestion = 2131099901;

            // aapt resource value: 0x7f0600fe
            public const int textViewQuestionHeader = 2131099902;

            // aapt resource value: 0x7f0600ff
            public const int textViewResult = 2131099903;

            // aapt resource value: 0x7f060100
            public const int textViewResultItem = 2131099904;

            // aapt resource value: 0x7f060101
            public const int textViewResultMessage = 2131099905;

            // aapt resource value: 0x7f060102
            public const int textViewVariantName = 2131099906;

            // aapt resource value: 0x7f05007a
            public const int textVorspannkraft = 2131099770;

            // aapt resource value: 0x7f05007d
            public const int textVorspannkraftRange = 2131099773;

            // aapt resource value: 0x7f05005d
            public const int textWeitereProdukte = 2131099741;

            // aapt resource value: 0x7f05004f
            public const int textZertifikatspruefung1 = 2131099727;

            // aapt resource value: 0x7f050052
            public const int textZertifikatspruefung3 = 2131099730;

            // aapt resource value: 0x7f050060
            public const int viewMeinProduktAktionen = 2131099744;

            // aapt resource value: 0x7f05003c
            public const int webViewHaftungsausschluss = 2131099708;

            // aapt resource value: 0x7f050046
            public const int webViewKontakt = 2131099718;
            
            static Id() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f03001e
            public const int ActivityDatumAuswaehlen = 2130903070;

            // aapt resource value: 0x7f03001f
            public const int ActivityMeineProdukte = 2130903071;

            // aapt resource value: 0x7f030020
            public const int ActivityProduktregistrierung = 2130903072;

            // aapt resource value: 0x7f030021
            public const int ActivityProduktregistrierungStep2 = 2130903073;

            // aapt resource value: 0x7f030022
            public const int Anstellwinkel = 2130903074;

            // aapt resource value: 0x7f030023
            public const int ArrayAdapterVariant = 2130903075;

            // aapt resource value: 0x7f030000
            public const int Artikelnummer = 2130903040;

            // aapt resource value: 0x7f030001
            public const int Datum = 2130903041;

            // aapt resource value: 0x7f030002
            public const int EditUser = 2130903042;

            // aapt resource value: 0x7f030003
            public const int Formschluss = 2130903043;

            // aapt resource value: 0x7f030004
            public const int Haftungsausschluss = 2130903044;

            // aapt resource value: 0x7f030005
            public const int Home = 2130903045;

            // aapt resource value: 0x7f030006
            public const int Kontakt = 2130903046;

            // aapt resource value: 0x7f030007
            public const int LaSi = 2130903047;

            // aapt resource value: 0x7f030008
            public const int ListItemAuswahl = 2130903048;

            // aapt resource value: 0x7f030009
            public const int ListItemErgebnis = 2130903049;

            // aapt resource value: 0x7f03000a
            public const int ListItemMeineProdukte = 2130903050;

            // aapt resource value: 0x7f03000b
            public const int Login = 2130903051;

            // aapt resource value: 0x7f03000c
            public const int Main = 2130903052;

            // aapt resource value: 0x7f030024
            public const int MainFormschluss = 2130903076;

            // aapt resource value: 0x7f03000d
            public const int MeineProdukte = 2130903053;

            // aapt resource value: 0x7f03000e
            public const int MeinProdukt = 2130903054;

            // aapt resource value: 0x7f030025
            public const int MyProduktItem = 2130903077;

            // aapt resource value: 0x7f03000f
            public const int Neigungswinkel = 2130903055;

            // aapt resource value: 0x7f030010
            public const int Niederzurren = 2130903056;

            // aapt resource value: 0x7f030011
            public const int Produktpruefung = 2130903057;

            // aapt resource value: 0x7f030012
            public const int Produktpruefung2 = 2130903058;

            // aapt resource value: 0x7f030013
            public const int Produktpruefung3 = 2130903059;

            // aapt resource value: 0x7f030026
            public const int ProduktpruefungErgebnis = 2130903078;

            // aapt resource value: 0x7f030027
            public const int ProduktpruefungFrage1 = 2130903079;

            // aapt resource value: 0x7f030014
            public const int Produktregistrierung = 2130903060;

            // aapt resource value: 0x7f030015
            public const int Produktregistrierung2 = 2130903061;

            // aapt resource value: 0x7f030028
            public const int QuestionItem = 2130903080;

            // aapt resource value: 0x7f030016
            public const int Registration = 2130903062;

            // aapt resource value: 0x7f030017
            public const int Rotation = 2130903063;

            // aapt resource value: 0x7f030018
            public const int Scan = 2130903064;

            // aapt resource value: 0x7f030019
            public const int Select = 2130903065;

            // aapt resource value: 0x7f030029
            public const int SelectVariant = 2130903081;

            // aapt resource value: 0x7f03001a
            public const int Sync = 2130903066;

            // aapt resource value: 0x7f03001b
            public const int Test = 2130903067;

            // aapt resource value: 0x7f03001c
            public const int Wait = 2130903068;

            // aapt resource value: 0x7f03001d
            public const int Zertifikate = 2130903069;
            
            static Layout() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f040001
            public const int app_name = 2130968577;
            
            // aapt resource value: 0x7f040000
            public const int hello = 2130968576;
            
            static String() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public partial class Style {
            
            // aapt resource value: 0x7f060000
            public const int Theme_Splash = 2131034112;
            
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
    }
}
#pragma warning restore 1591
