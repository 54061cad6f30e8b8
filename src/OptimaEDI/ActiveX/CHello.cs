/*
 * Provides a COM-creatable class that an outside host calls with its login object to start import,
 * export, planning, printing and configuration operations. Each method first passes the login to
 * OptimaErp.initLib, either directly or through UruchomSchematFunkcja, and then hands its
 * arguments to a static operation. Most of these operations are on OperacjeStarter; the others run
 * import schemas through UruchomSchemat or Erp.ERP. Most methods return a fixed completion text
 * whatever the operation did, and exceptions reach the COM caller as a failed call. Because the
 * class interface is ClassInterfaceType.None, COM clients reach the class only through IHello, so
 * a new method is callable only once it is declared there with its own DispId.
 */
namespace csharp.activex.sample
{
    using System;
    using System.Runtime.InteropServices;
    using DokumentLibrary;
    using DokumentLibraryCore;

    using optimaEdi;


	// CLSID_Hello = {873355E1-2D0D-476f-9BEF-C7E645024C32};
	// IID_IHello  = {E86A9038-368D-4e8f-B389-FDEF38935B2F};
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IHello))]
    [ComVisible(true)]
    [Guid("873355E1-2D0D-476f-9BEF-C7E645024C32")]
    [ProgId("csharpAx.CHello")]
    public class CHello : IHello
    {


        /// <summary>
        /// Runs the EDI import for the operator in login. MessageBox.Show is modal, so the method
        /// returns only after the user closes the confirmation box, which shows
        /// login.OperatorParam.Akronim.
        /// </summary>
        public string Hello(CDNBase.ILogin login)
        {

            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.ImportEdi();
            System.Windows.Forms.MessageBox.Show("Operacja Zakończona. Login:  " + login.OperatorParam.Akronim, "");
            return "Operacja Zakończona";
        }

      
        /// <summary>
        /// Shows the caller's message first, then checks the configuration and opens the settings
        /// form modally. The form's result is discarded, so 0 is returned whenever the dialog
        /// closes normally.
        /// </summary>
        public int ShowDialog(string msg, CDNBase.ILogin login)
        {

            optimaEdi.OptimaErp.initLib(login);
            System.Windows.Forms.MessageBox.Show(msg, "");
            optimaEdi.Program.checkConfig();
            optimaEdi.UstawieniaForm u = new optimaEdi.UstawieniaForm();
            u.ShowDialog();

            return 0;
        }

        /// <summary>
        /// Imports collector data for the contractor id KntId, which is passed on as given, and
        /// then shows a modal confirmation.
        /// </summary>
        public string ImportKolektor(CDNBase.ILogin login, int KntId)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.DokumentZKolektoraKnt(KntId);
            System.Windows.Forms.MessageBox.Show("Operacja Importu z kolektora Zakończona. Login:  " + login.OperatorParam.Akronim, "");
            return "Operacja Zakończona";
        }

        /// <summary>
        /// Does the same import as ImportKolektor, but hands the starter the caller's own session
        /// and warehouse document objects instead of a contractor id.
        /// </summary>
        public string ImportKolektorObject(CDNBase.ILogin login, CDNBase.AdoSession Sesja, CDNHlmn.DokumentHaMag dokument)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.DokumentZKolektoraObjekt(Sesja, dokument);
            System.Windows.Forms.MessageBox.Show("Operacja Importu z kolektora Zakończona. Login:  " + login.OperatorParam.Akronim, "");
            return "Operacja Zakończona";
        }
        

        public string EksportKolektor(CDNBase.ILogin login, int MagId, int PriceId,int GroupId,int PackageSize,int rotated)
        {
            optimaEdi.OptimaErp.initLib(login);
            // COM callers pass rotated as an int, and any nonzero value becomes true. For example,
            // 2 or -1 gives true, while 0 gives false.
            optimaEdi.OperacjeStarter.EksportTowarow(MagId,PriceId,GroupId,PackageSize,rotated!=0);
            System.Windows.Forms.MessageBox.Show("Operacja Eksportu na kolektora Zakończona. Login:  " + login.OperatorParam.Akronim, "");
            return "Operacja Zakończona";
        }

        public string EksportDokPCM(CDNBase.ILogin login, int TrnId, int PriceId, int showWind, string katalog, string Zaznaczenia)
        {

            optimaEdi.OptimaErp.initLib(login);
            // Unlike rotated in EksportKolektor, showWind is compared with 1 exactly: 1 gives
            // true, but 2 gives false. The last argument is always true from this entry point.
            optimaEdi.OperacjeStarter.EksportDokPCM(TrnId, PriceId, showWind==1, katalog, Zaznaczenia, true);
            return "Operacja Zakończona";
        }

        public string PlanProdukcji(CDNBase.ILogin login)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.Planuj();
            return "Operacja Zakończona";
        }

        public string SzybkiImportPlanow(CDNBase.ILogin login)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.SzybkiImportPlanow();
            return "Operacja Zakończona";
        }


        public string WyslijSms(CDNBase.ILogin login, int ZlecId, bool potwierdzenie)
        {

            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.WyslijSms(ZlecId, potwierdzenie);
            return "Operacja Zakończona";
        }

        public string ZlecenieSewisowe(CDNBase.ILogin login, int ZlecId, string Zaznaczenia)
        {

            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.ZlecenieSerwisowe(ZlecId, Zaznaczenia);
            return "Operacja Zakończona";
        }

        public string UprawnieniaSewisowe(CDNBase.ILogin login)
        {

            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.UprawnieniaSerwisowe();
            return "Operacja Zakończona";
        }

        public string ImportZodleglejBazy(CDNBase.ILogin login)
        {
            optimaEdi.OptimaErp.initLib(login);
            // Passes 0 where ImportZodleglejBazyId passes the caller's schema id, so both entry
            // points share one starter method.
            optimaEdi.OperacjeStarter.UruchomImportZOdleglejBazy(0);
            return "Operacja Zakończona";

        }

        public string ImportZodleglejBazyId(CDNBase.ILogin login, int schematId)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.UruchomImportZOdleglejBazy(schematId);
            return "Operacja Zakończona";

        }

        public string ImportujDekrety(CDNBase.ILogin login) 
        {
            optimaEdi.OptimaErp.initLib(login);
            // ImportujDekrety and ImportujRejestrVat differ only in the RodzajImportu value given
            // to the shared ImpotujKsiegowosc call.
            optimaEdi.OperacjeStarter.ImpotujKsiegowosc(dsKsiegowosc.RodzajImportu.Dekrety);
            return "Operacja Zakończona";

        }

        public string ImportujRejestrVat(CDNBase.ILogin login) 
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.ImpotujKsiegowosc(dsKsiegowosc.RodzajImportu.RejestrVat);
            return "Operacja Zakończona";

        }


        /// <summary>
        /// Follows the same sequence as ShowDialog but without the opening message: a configuration
        /// check, then the symbol mapping form shown modally, with its result ignored.
        /// </summary>
        public string KonfiguracjaMapowania(CDNBase.ILogin login)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.Program.checkConfig();
            optimaEdi.SymbolMapForm u = new optimaEdi.SymbolMapForm();
            u.ShowDialog();
            return "Operacja Zakończona";

        }

        public string RealizujZamKorekta(CDNBase.ILogin login, int zamId, bool zatwierdz)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.realizujZamowienieNaKorekte(zamId, zatwierdz);
            return "Operacja Zakończona";

        }

        public string PobierzRealizujZamKorekta(CDNBase.ILogin login)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.pobierzIrealizujZamowienieKorekta();
            return "Operacja Zakończona";
        }

        public string UruchomSchematForm(CDNBase.ILogin login)
        {
            // Every flag is passed as true, but a schemaId of 0 sends UruchomSchematFunkcja down
            // the form branch, which uses none of them.
            return UruchomSchematFunkcja(login, 0, true, true, true, true);
        }
        public string UruchomSchematFunkcja(CDNBase.ILogin login, int schematId, bool pokazform, bool pokazEkran, bool import, bool procedura)
        {
            optimaEdi.OptimaErp.initLib(login);
            // PolaczSql is called after initLib here, in the same order as in every other method
            // that runs schemas.
            Program.ERP.PolaczSql();
            // A schemaId of 0 selects the interactive schema choice. Any other value runs that
            // schema directly with the four flags, a new empty dsDokumentOpt and empty parameter
            // text.
            if (schematId == 0)
                UruchomSchemat.UruchomSchematZFormularza();
            else
                UruchomSchemat.FunkcjaUruchomSchemat(schematId, pokazform, pokazEkran, import, procedura, new dsDokumentOpt(), "");
            return "Operacja Zakończona";
        }

        public string UruchomZebraPrint(CDNBase.ILogin login, int schematId, int ileKopii, string parms)
        {
            optimaEdi.OptimaErp.initLib(login);
            Program.ERP.PolaczSql();
            // The copy count and operator acronym are stored in static ZebraProcesor fields before
            // the schema runs. They stay in those fields after this call returns, and later calls
            // overwrite them.
            ZebraProcesor.ileKopi = ileKopii;
            // If reading the operator acronym throws, the exception is swallowed and user keeps
            // whatever value it held before, possibly one set by an earlier call.
            try
            {
                ZebraProcesor.user = login.OperatorParam.Akronim;
            }
            catch { }
            // All four flags are true, and the caller's parms text is passed through, unlike the
            // empty text used by UruchomSchematFunkcja.
            UruchomSchemat.FunkcjaUruchomSchemat(schematId,true,true,true,true,new dsDokumentOpt(), parms);
            // Returns the user field as it stands after the run, not the fixed completion text the
            // other methods return.
            return ZebraProcesor.user ;
        }



        public string UruchomSchematParms(CDNBase.ILogin login, int schematId, string parms)
        {
            optimaEdi.OptimaErp.initLib(login);
            Program.ERP.PolaczSql();
            // Bypasses UruchomSchemat. It loads the schema by id and runs it on Erp.ERP with new
            // dokForm and ImportZdalnyForm instances, all four flags false and the caller's
            // parameter text.
            Erp.ERP.uruchomSchemat(dsSchematyImportu.getSchemat(schematId),
                    new dokForm(),
                   new ImportZdalnyForm(), false, false, false, false, parms);
            return "Operacja Zakończona";
        }


        public string PrzygotujWydrukPA(CDNBase.ILogin login, int rok)
        {
            optimaEdi.OptimaErp.initLib(login);
            // The year is passed to WydrukTrwale as given.
            optimaEdi.OperacjeStarter.WydrukTrwale(rok);
            return "Operacja Zakończona";
        }

        public string UruchomProcedureSQL(CDNBase.ILogin login, string proc,string parms)
        {
            optimaEdi.OptimaErp.initLib(login);
            // The procedure name and its parameter text are passed through as received from the
            // COM caller.
            optimaEdi.OperacjeStarter.UruchomProcedure(proc,parms);
            return "Operacja Zakończona";
        }

        public string UruchomZestawieniaKsi(CDNBase.ILogin login)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.ZestawieniaKsiegowe();
            return "Operacja Zakończona";
        }

        /// <summary>
        /// Of the file-based imports here, only this one shows a completion box, so its return
        /// waits for the user to close it.
        /// </summary>
        public string ImportDelegacji(CDNBase.ILogin login, string plik)
        {
            optimaEdi.OptimaErp.initLib(login);
            optimaEdi.OperacjeStarter.UruchomImportDelegacji(plik);
            System.Windows.Forms.MessageBox.Show("Operacja Zakończona. Login:  " + login.OperatorParam.Akronim, "");
            return "Operacja Zakończona";

        }
        
        public string ImportUmowyZlecenia(CDNBase.ILogin login, string plik,int Miesiac) 
        {
            optimaEdi.OptimaErp.initLib(login);
            // Miesiac goes to the starter unchanged, alongside the file path.
            optimaEdi.OperacjeStarter.UruchomImportUmowyZlecenia(plik,Miesiac);
            return "Operacja Zakończona";

        }

        public string RozliczenieProdukcji(CDNBase.ILogin login, int DokumentId)
        {
            optimaEdi.OptimaErp.initLib(login);
            // DokumentId is passed through to the production settlement as given.
            optimaEdi.OperacjeStarter.UruchomRozliczenieProdukcji(DokumentId);
            return "Operacja Zakończona";
        }
        



        public string ImportDodatkow(CDNBase.ILogin login, string plik, int LpId, int DodId)
        {
            optimaEdi.OptimaErp.initLib(login);
            // The file path and the two ids are passed on in the order received.
            optimaEdi.OperacjeStarter.UruchomImportDodatkow(plik , LpId , DodId);
            return "Operacja Zakończona";

        }

        public string ZmianyKompletacji(CDNBase.ILogin login)
        {

            optimaEdi.OptimaErp.initLib(login);
            // Takes only the login, like the other entry points with no arguments of their own.
            optimaEdi.OperacjeStarter.UruchomOperacjeKompletacja();
            return "Operacja Zakończona";

        
        }
       public string UruchomSchematy(CDNBase.ILogin login, string schematy)
        {
            optimaEdi.OptimaErp.initLib(login);
            Program.ERP.PolaczSql();

            // Trim removes outer spaces only, so "3, 5" splits into "3" and " 5". A null schematy
            // throws here before any schema runs.
            String[] lista = schematy.Trim().Split(new Char[] {','});
            foreach (string sch in lista)
            {
                // Int32.Parse accepts surrounding whitespace, so " 5" parses to 5. An empty entry,
                // for example from "3,,5" or from an empty string, throws FormatException. Schemas
                // earlier in the list have already run by then, and the later ones do not run.
                int schematId = Int32.Parse(sch);
                // Each schema is logged before it runs, along with whether Erp.ERP is null, so the
                // log shows the last id attempted if a run fails.
                Log.LogAdd("Uruchom schmemat :" + schematId, 0, "", 0);
                Log.LogAdd("ERP.ERP ="+(Erp.ERP == null).ToString(), 0, "", 0);
                // Schemas run one after another in list order, and an id that appears twice runs
                // twice. Each run gets new form instances, flags false, false, true, true and
                // empty parameter text.
                Erp.ERP.uruchomSchemat(dsSchematyImportu.getSchemat(schematId),
                        new dokForm(),
                       new ImportZdalnyForm(), false, false, true, true, "");
            }




            return "Operacja Zakończona";
        }


    }

    // IID_IHello = {E86A9038-368D-4E8F-B389-FDEF38935B2F}
    [ComVisible(true)]
    [Guid("E86A9038-368D-4e8f-B389-FDEF38935B2F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHello
    {
        /// <summary>
        /// Late-bound callers invoke members by DispId, while early-bound callers of a dual
        /// interface depend on the declaration order. Renumbering or reordering members therefore
        /// breaks existing hosts.
        /// </summary>
        [DispId(1)]
        string Hello(CDNBase.ILogin login);

        [DispId(2)]
        int ShowDialog(string msg, CDNBase.ILogin login);

        [DispId(3)]
        string ImportKolektor(CDNBase.ILogin login, int KntId);

        /// <summary>
        /// ImportKolektorObject uses id 33, outside the 1 to 30 run. Its place in the vtable
        /// follows its position in the declaration, between ids 3 and 4, not its id.
        /// </summary>
        [DispId(33)]
        string ImportKolektorObject(CDNBase.ILogin login, CDNBase.AdoSession Sesja, CDNHlmn.DokumentHaMag dokument);


        /// <summary>
        /// The int rotated and showWind below keep these members callable from hosts that pass
        /// plain integers; the class turns them into bools.
        /// </summary>
        [DispId(4)]
        string EksportKolektor(CDNBase.ILogin login, int MagId, int PriceId, int GroupId, int PackageSize, int rotated);

        [DispId(5)]
        string EksportDokPCM(CDNBase.ILogin login, int TrnId, int PriceId, int showWind, string katalog, string Zaznaczenia);

        [DispId(6)]
        string PlanProdukcji(CDNBase.ILogin login);

        [DispId(7)]
        string ZlecenieSewisowe(CDNBase.ILogin login, int ZlecId, string Zaznaczenia);

        [DispId(8)]
        string UprawnieniaSewisowe(CDNBase.ILogin login);

        [DispId(9)]
        string ImportZodleglejBazy(CDNBase.ILogin login);

        [DispId(10)]
        string WyslijSms(CDNBase.ILogin login, int ZlecId, bool potwierdzenie);

        [DispId(11)]
        string ImportujDekrety(CDNBase.ILogin login);

        [DispId(12)]
        string ImportujRejestrVat(CDNBase.ILogin login);

        [DispId(13)]
        string KonfiguracjaMapowania(CDNBase.ILogin login);

        [DispId(14)]
        string SzybkiImportPlanow(CDNBase.ILogin login);

        [DispId(15)]
        string ImportZodleglejBazyId(CDNBase.ILogin login, int schematId);

        [DispId(16)]
        string RealizujZamKorekta(CDNBase.ILogin login, int zamId, bool Zatwierdz);

        [DispId(17)]
        string PobierzRealizujZamKorekta(CDNBase.ILogin login);

        [DispId(18)]
        string UruchomSchematForm(CDNBase.ILogin login);

        [DispId(19)]
        string UruchomSchematFunkcja(CDNBase.ILogin login, int schematId, bool pokazform, bool pokazEkran, bool import, bool procedura );

        [DispId(20)]
        string UruchomZebraPrint(CDNBase.ILogin login, int schematId, int ileKopii, string parms);

        [DispId(21)]
        string UruchomSchematParms(CDNBase.ILogin login, int schematId, string parms);

        [DispId(22)]
        string PrzygotujWydrukPA(CDNBase.ILogin login, int rok);
        [DispId(23)]
        string UruchomProcedureSQL(CDNBase.ILogin login,string proc,string parms);
        [DispId(24)]
        string UruchomZestawieniaKsi(CDNBase.ILogin login);
        [DispId(25)]
        string ImportDelegacji(CDNBase.ILogin login, string FileName);

        [DispId(26)]
        string ImportUmowyZlecenia(CDNBase.ILogin login,string plik,int Miesiac);
        
        /// <summary>
        /// The single string holds comma-separated schema ids that the class parses itself.
        /// </summary>
        [DispId(27)]
        string UruchomSchematy(CDNBase.ILogin login, string schematy);
        
        [DispId(28)]
        string ImportDodatkow(CDNBase.ILogin login, string plik, int LpId, int DodId);
        [DispId(29)]
        string RozliczenieProdukcji(CDNBase.ILogin login,int DokumentId);

        [DispId(30)]
        string ZmianyKompletacji(CDNBase.ILogin login);

    }
}
