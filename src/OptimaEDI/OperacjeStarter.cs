/*
 * Entry points that turn operations into SQL on the shared Erp.ERP connection, reading paths and
 * the SMS address through Program.Ustawienie. Imports read semicolon-separated files into
 * dokumenty and pozycje, or bulk-load CSV through Erp.Kopiuj. Exports write one query column per
 * line through Zapisz. Kopia derives a document from an existing one for service orders and
 * corrections, and summary tables are rebuilt by delete and insert.
 */
namespace optimaEdi
{
    using System.Collections.Specialized;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Windows.Forms;
    using DokumentLibrary;
    using DokumentLibraryCore;

    public static class OperacjeStarter
    {
        static Erp E => Erp.ERP;

        static string U(string klucz) => Program.Ustawienie(klucz);

        static void Pozycje(object dokument, System.Collections.Generic.IEnumerable<string> linie)
        {
            foreach (string linia in linie)
            {
                // The appended ';' turns a missing price into an empty third field: "A1;5" gives
                // A1, 5 and "", and nullif stores a null price. A line still needs towar;ilosc.
                string[] p = (linia + ";").Split(';');
                E.Wykonaj("insert into pozycje(dokument,towar,ilosc,cena) values(@p0,towar(@p1),@p2::numeric,nullif(@p3,'')::numeric)", dokument, p[0], p[1], p[2]);
            }
        }

        /// <summary>
        /// Writes the first column of each result row as one line, replacing the file.
        /// </summary>
        static void Zapisz(string plik, string sql, params object[] parametry) => File.WriteAllLines(plik, E.Pobierz(sql, parametry).Rows.Cast<DataRow>().Select(r => r[0].ToString()));

        static void Kopia(int zrodlo, string typ, string numer, bool bufor, int znak, string zaznaczenia)
        {
            // One statement: the CTE inserts the new document with the source's kontrahent, zrodlo
            // set to the source id and numer spliced in as SQL text. It then copies positions with
            // quantity times znak. An empty zaznaczenia copies every position, "3,7" only those
            // ids.
            E.Wykonaj("with d as (insert into dokumenty(typ,kontrahent,numer,zrodlo,bufor) select @p0,kontrahent," + numer + ",id,@p1 from dokumenty where id=@p2 returning id) "
                + "insert into pozycje(dokument,towar,ilosc,cena) select d.id,towar,@p3*ilosc,cena from d,pozycje where dokument=@p2 and (@p4='' or pozycje.id=any(string_to_array(@p4,',')::int[]))",
                typ, bufor, zrodlo, znak, zaznaczenia);
        }

        static void ImportEdi(string katalog, bool korekta)
        {
            foreach (string plik in Directory.GetFiles(katalog, "*.edi"))
            {
                string[] linie = File.ReadAllLines(plik);
                // The header splits into contractor code @p0 and number @p1; Rows[0] throws when
                // no contractor has that code.
                object id = E.Pobierz("insert into dokumenty(typ,kontrahent,numer) select 'ZK',id,@p1 from kontrahenci where kod=@p0 returning id", linie[0].Split(';')).Rows[0][0];
                Pozycje(id, linie.Skip(1));
                // Renaming to .ok keeps the *.edi search from picking the file up again.
                File.Move(plik, plik + ".ok");
                if (korekta)
                    realizujZamowienieNaKorekte((int)id, true);
            }
        }

        public static void ImportEdi() => ImportEdi(U("KatalogEdi"), false);

        public static void DokumentZKolektoraKnt(int kntId) => Pozycje(E.Pobierz("insert into dokumenty(typ,kontrahent) values('WZ',@p0) returning id", kntId).Rows[0][0], File.ReadLines(U("PlikKolektora")));

        public static void DokumentZKolektoraObjekt(CDNBase.AdoSession sesja, CDNHlmn.DokumentHaMag dokument)
        {
            foreach (string linia in File.ReadLines(U("PlikKolektora")))
            {
                // Each "towar;ilosc" line becomes an int id and a numeric quantity; positions go
                // only to the passed document object, not to pozycje.
                DataRow element = E.Pobierz("select towar(@p0),@p1::numeric", linia.Split(';')).Rows[0];
                dokument.Elementy.Add(new CDNHlmn.ElementHaMag { TowarID = (int)element[0], Ilosc = (decimal)element[1] });
            }
        }

        public static void EksportTowarow(int magId, int cenaId, int grupaId, int opakowanie, bool obrot)
        {
            // Lines are ean;kod;nazwa;price;stock in packages. greatest treats opakowanie below 1
            // as 1 and trim_scale drops trailing zeros, so stock 24 with opakowanie 6 gives 4.
            // grupaId 0 takes every group; obrot skips zero stock.
            Zapisz(U("PlikTowarow"), "select concat(ean,';',kod,';',nazwa,';',c.cena,';',trim_scale(coalesce(s.ilosc,0)/greatest(@p3,1))) from towary t left join ceny c on c.towar=id and numer=@p1 "
                + "left join stany s on s.towar=id and magazyn=@p0 where @p2 in (0,grupa) and not (@p4 and coalesce(s.ilosc,0)=0) order by id", magId, cenaId, grupaId, opakowanie, obrot);
        }

        public static void EksportDokPCM(int trnId, int cenaId, bool pokaz, string katalog, string zaznaczenia, bool nadpisz)
        {
            // A comma list in zaznaczenia replaces trnId, and each id gets its own id.txt in
            // katalog.
            string[] dokumenty = (zaznaczenia == "" ? trnId.ToString() : zaznaczenia).Split(',');
            foreach (string id in dokumenty)
                Zapisz(Path.Combine(katalog, id + ".txt"), "select concat(ean,';',nazwa,';',ilosc,';',c.cena) from pozycje p join towary t on t.id=p.towar "
                    + "left join ceny c on c.towar=t.id and numer=@p1 where dokument=@p0 order by p.id", int.Parse(id), cenaId);
            if (pokaz)
                MessageBox.Show("Zapisano dokumentów: " + dokumenty.Length, "");
        }

        public static void Planuj()
        {
            // Per buffered ZK product: ordered quantity minus stock in all warehouses, kept only
            // when positive and stamped with today.
            E.Wykonaj("delete from plany; insert into plany select * from (select kod,sum(ilosc)-coalesce((select sum(ilosc) from stany where towar=t.id),0) n,current_date "
                + "from pozycje p join dokumenty d on d.id=dokument join towary t on t.id=towar where typ='ZK' and bufor group by t.id) b where n>0");
        }

        public static void SzybkiImportPlanow() => E.Kopiuj("plany", U("PlikPlanow"), "");

        public static void WyslijSms(int zlecId, bool potwierdzenie)
        {
            DataRow zlecenie = E.Pobierz("select telefon,numer from dokumenty d join kontrahenci k on k.id=kontrahent where d.id=@p0", zlecId).Rows[0];
            // Posts form fields tel and tresc to the SmsUrl setting; potwierdzenie picks the
            // accepted or ready-for-pickup text.
            new WebClient().UploadValues(U("SmsUrl"), new NameValueCollection { { "tel", zlecenie[0].ToString() }, { "tresc", "Zlecenie " + zlecenie[1] + (potwierdzenie ? " przyjęte do realizacji." : " gotowe do odbioru.") } });
        }

        public static void ZlecenieSerwisowe(int zlecId, string zaznaczenia) => Kopia(zlecId, "WZ", "numer", true, 1, zaznaczenia);

        public static void UprawnieniaSerwisowe() => new SymbolMapForm("uprawnienia").ShowDialog();

        public static void UruchomImportZOdleglejBazy(int schematId)
        {
            // Id 0 opens the scheme chooser; otherwise the scheme runs without preview or summary.
            if (schematId == 0)
                UruchomSchemat.UruchomSchematZFormularza();
            else
                UruchomSchemat.FunkcjaUruchomSchemat(schematId, false, false, true, true, new dsDokumentOpt(), "");
        }

        /// <summary>
        /// The enum name is both table and file name: Dekrety loads Dekrety.csv into Dekrety.
        /// </summary>
        public static void ImpotujKsiegowosc(dsKsiegowosc.RodzajImportu rodzaj) => E.Kopiuj(rodzaj.ToString(), Path.Combine(U("KatalogKsiegowosc"), rodzaj + ".csv"), "");

        /// <summary>
        /// Numer becomes 'KOR/' plus the original, quantities are negated, and zatwierdz false
        /// leaves the correction in the buffer.
        /// </summary>
        public static void realizujZamowienieNaKorekte(int zamId, bool zatwierdz) => Kopia(zamId, "KOR", "'KOR/' || numer", !zatwierdz, -1, "");

        public static void pobierzIrealizujZamowienieKorekta() => ImportEdi(U("KatalogKorekt"), true);

        /// <summary>
        /// Rebuilds one year: months whose first day falls after the asset's data get
        /// wartosc*stawka/100/12 rounded, so 12000 at 10% gives 100.00.
        /// </summary>
        public static void WydrukTrwale(int rok) => E.Wykonaj("delete from amortyzacja where rok=@p0; insert into amortyzacja select id,@p0,m,round(wartosc*stawka/100/12,2) from trwale,generate_series(1,12) m where make_date(@p0,m,1)>data", rok);

        public static void UruchomProcedure(string proc, string parms) => E.Wykonaj((string)E.Pobierz("select format('call %s(%s)',@p0::regproc,(select string_agg(quote_literal(x),',') from string_to_table(@p1,',') x))", proc, parms).Rows[0][0]);

        public static void ZestawieniaKsiegowe() => E.Wykonaj("delete from zestawienia; insert into zestawienia select konto,sum(wn),sum(ma) from dekrety group by konto");

        public static void UruchomImportDelegacji(string plik) => E.Kopiuj("delegacje", plik, "");

        public static void UruchomImportUmowyZlecenia(string plik, int miesiac) => E.Kopiuj("umowy", plik, miesiac + ";");

        /// <summary>
        /// The price becomes the recipe cost from price list 1; a product without a recipe gets
        /// null.
        /// </summary>
        public static void UruchomRozliczenieProdukcji(int dokumentId) => E.Wykonaj("update pozycje p set cena=(select sum(r.ilosc*cena) from receptury r join ceny c on towar=skladnik and numer=1 where produkt=p.towar) where dokument=@p0", dokumentId);

        public static void UruchomImportDodatkow(string plik, int lpId, int dodId) => E.Kopiuj("dodatki", plik, lpId + ";" + dodId + ";");

        public static void UruchomOperacjeKompletacja()
        {
            // Each buffered PW gets an RW of components scaled by produced quantity; all parts
            // share one snapshot, so the update closes the same PW the insert read.
            E.Wykonaj("with d as (insert into dokumenty(typ,kontrahent,zrodlo,bufor) select 'RW',kontrahent,id,false from dokumenty where typ='PW' and bufor returning id,zrodlo), "
                + "p as (insert into pozycje(dokument,towar,ilosc) select d.id,skladnik,sum(p.ilosc*r.ilosc) from d join pozycje p on dokument=zrodlo join receptury r on produkt=towar group by 1,2) "
                + "update dokumenty set bufor=false where typ='PW' and bufor");
        }
    }
}
