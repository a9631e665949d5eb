/*
 * Runs a timed skills test in which the user works in Windows Explorer, Word, Excel, Outlook and a
 * Chrome browser. Meanwhile a background STA thread keeps inspecting desktop files, the clipboard
 * and the running Office applications, and ticks off the requirements of the current entry in
 * Data.sequences. On start, ButtonInteraction resets the desktop folders and counters, copies the
 * test files, and starts both a UI timer that refreshes MainWindow and a worker loop that calls
 * CheckSequence. On finish it writes the CSV report, stops both and clears the run's state.
 * Initialize must run before a start, because it sets the paths every other method builds on.
 */
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Linq;

namespace TKCApp
{
    class AppLogic : Singleton<AppLogic>
    {
        // Stoper - mierzy czas pracy
        private Stopwatch stopWatch = new Stopwatch();
        // Mierzony czas
        public static TimeSpan sequenceTime = new TimeSpan();

        // Watki [do timera i sprawdzania sekwencji]
        private DispatcherTimer threadTimer;

        // Aplikacje [tylko Word, Excel i Outlook posiadają dostęp do ich właściwości]
        private Word.Application word;
        /// <summary>
        /// The three COM references stay cached between passes. GetExternalApps fills each one only
        /// while it is null, and ButtonInteraction clears them when a run ends.
        /// </summary>
        private Excel.Application excel;
        private Outlook.Application outlook;

        // Outlook Events
        private OutlookEvents outlookEvents = new OutlookEvents();

        // Czy startowy mail został wysłany
        private bool initialMailSent    = false;
        // Czy wypełnienie formularza zakończone
        private bool formFinished       = false;
        // Czy sekwencja rozpoczęta
        public static bool sequenceStarted  = false;

        // Wszystkie zaliczone rzeczy
        private ExerciseData exerciseData = new ExerciseData();
        // Lokalne procesy
        private ProcessHolder localProcesses = new ProcessHolder();

        // Foldery/pliki znane z przed zadania
        private int initialFoldersCount;
        /// <summary>
        /// Baselines are first taken right after the test files are copied. They are then replaced
        /// at the end of every CheckSequence pass, so comparisons see only changes since the
        /// previous pass. initialFilesCount counts files plus folders.
        /// </summary>
        private int initialFilesCount;

        // Aktualnie skopiowany tekst
        private string copiedText;

        // Czy niewidomy
        public bool? isBlind = null;

        /// <summary>
        /// Refreshed at the start of every CheckSequence pass from
        /// Data.sequences[currentSequenceIndex].
        /// </summary>
        public Sequence currentSequence;
        /// <summary>
        /// Used as the index into Data.sequences by CheckSequence, ButtonInteraction and
        /// UpdateReport. Data holds a single entry, so only 0 is valid there.
        /// </summary>
        public static int currentSequenceIndex = 0; // 0-szy indeks - nie wykonywalismy jeszcze żadnego zadania
        /// <summary>
        /// Runs the endless CheckSequence loop started in StartThreads; StopThreads ends it with
        /// Abort.
        /// </summary>
        private Thread taskThread;

        // Czy wyłączyć akcje przeglądarki
        public static bool disableBrowserActions = false;

        // Dla wykrywania czasu otworzenia outlook
        private DateTime? outlookOpenTime = null;

        /// <summary>
        /// UpdateReport turns these values into the three user labels of the report's first data
        /// row.
        /// </summary>
        public enum PersonType { 
            Blind = 0,
            HalfBlind,
            Other
        }

        /// <summary>
        /// Read by UpdateReport and not assigned anywhere in this class, so it holds Blind (0)
        /// unless set from outside.
        /// </summary>
        public PersonType personType;

        // Ścieżka aktualna i pulpitu
        public static string currentPath, desktopPath;

        // Ustawienie wszystkiego
        public void Initialize()
        {
            // Wyłączamy zadania z przeglądarki
            if (disableBrowserActions)
            {
                // With browser steps disabled, the requirement list is rebuilt once. Nine
                // RemoveAt(31) calls remove original positions 31–39, which are the browser block
                // and the first three steps of the following Word block. Three removals from the
                // end then drop positions 48–50, so 51 entries become 39.
                var list = Data.sequences[0].requirements.ToList();
                int index = 31;
                for (int i = 0; i < 9; i++)
                    list.RemoveAt(index);
                list.RemoveAt(list.Count - 1);
                list.RemoveAt(list.Count - 1);
                list.RemoveAt(list.Count - 1);

                // Writing the array back replaces the shared static sequence, so every later
                // lookup and the -9 offsets in CheckSequence see the shortened list.
                Data.sequences[0].requirements = list.ToArray();
            }

            // Forward slashes keep every path below joined with '/' consistently.
            desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Replace("\\", "/");
            // Dropping \bin\Debug makes tkc_data resolve against the project folder when launched
            // from the debug output. In any other location the working directory is used
            // unchanged.
            currentPath = Directory.GetCurrentDirectory().Replace("\\bin\\Debug", "");
        }

        // Uruchamianie wszystkich wątków
        public void StartThreads()
        {
            // Timer period in seconds. The worker loop sleeps 0.75 of it: 0.25 × 1000 × 0.75 =
            // 187.5, truncated to 187 ms.
            float checkingInterval = 0.25f;

            // Inicjalizacja głównego wątku - sprawdzanie stopera i sekwencji
            threadTimer = new DispatcherTimer();
            threadTimer.Interval = TimeSpan.FromSeconds(checkingInterval);
            // Runs on the UI thread through the dispatcher, so it may touch MainWindow directly.
            // It copies the stopwatch into the static sequenceTime that GetExerciseTime reads.
            threadTimer.Tick += delegate(object sender, EventArgs e)
            {
                // Sprawdzanie stopera na bieżąco
                sequenceTime = stopWatch.Elapsed;
                
                // Zaktualizuj informacje w UI
                MainWindow.instance.UpdateSequenceRequirements();
                MainWindow.instance.UpdateTimer(this, null);
            };
            threadTimer.Start();

            taskThread = new Thread(new ThreadStart(() => { while (true) { Thread.Sleep((int)(checkingInterval * 1000f * 0.75f)); CheckSequence(); } } ) );
            // STA is needed for the WPF Clipboard calls made inside CheckSequence, and it has to
            // be set before Start.
            taskThread.SetApartmentState(ApartmentState.STA);
            taskThread.Start();
        }

        // Zatrzymanie wszystkich wątków
        public void StopThreads()
        {
            // Only valid after StartThreads, because both threadTimer and taskThread are created
            // there.
            threadTimer.Stop();
            taskThread.Abort();
        }

        // Kopiowanie plików
        public void CopyRequiredFiles()
        {
            // Recreates the test folder from scratch so each run starts from known contents, and
            // the four copies overwrite existing files. Any IO error is swallowed, leaving
            // whatever was copied before the failure.
            try
            {
                if (Directory.Exists(desktopPath + "/Kompetencje cyfrowe"))
                    Directory.Delete(desktopPath + "/Kompetencje cyfrowe", true);
                Directory.CreateDirectory(desktopPath + "/Kompetencje cyfrowe");

                File.Copy(currentPath + "/tkc_data/Kompetencje cyfrowe/BELVONO-PIB.docx", desktopPath + "/Kompetencje cyfrowe/BELVONO-PIB.docx", true);
                File.Copy(currentPath + "/tkc_data/Kompetencje cyfrowe/logo BELVONO-PIB.jpg", desktopPath + "/Kompetencje cyfrowe/logo BELVONO-PIB.jpg", true);
                File.Copy(currentPath + "/tkc_data/Kompetencje cyfrowe/plik_testowy.txt", desktopPath + "/Kompetencje cyfrowe/plik_testowy.txt", true);
                File.Copy(currentPath + "/tkc_data/Kompetencje cyfrowe/Kosztorys.xlsx", desktopPath + "/Kompetencje cyfrowe/Kosztorys.xlsx", true);
            }
            catch (Exception ex)
            {

            }
        }

        // Interakcja z przyciskami 'Rozpocznij' i 'Zakończ' z UI
        public void ButtonInteraction(bool start)
        {
            // Start order matters: the files are copied before the baselines are counted.
            // Otherwise the freshly created 'Kompetencje cyfrowe' folder would count as a folder
            // made by the user.
            if (start)
            {
                if (Directory.Exists(desktopPath + "/FolderTestowy"))
                    Directory.Delete(desktopPath + "/FolderTestowy", true);

                sequenceTime = TimeSpan.Zero;

                CopyRequiredFiles();

                // Policz foldery i pliki
                initialFoldersCount = Directory.GetDirectories(desktopPath).Length;
                // Counts entries of both kinds. With 4 files and 3 folders on the desktop,
                // initialFoldersCount is 3 and initialFilesCount is 7.
                initialFilesCount   = Directory.GetFiles(desktopPath).Length + Directory.GetDirectories(desktopPath).Length;

                // Ustaw outlook eventy
                outlookEvents.ClearEvents();

                // Runs before the threads start, so the first CheckSequence pass works on a
                // cleared sequence.
                Data.sequences[currentSequenceIndex].Clear();

                // Dialog wyboru osoby
                new PersonalDialog().Show();


                // Ubij chrome, gdy otwarty
                if (!disableBrowserActions)
                    Extensions.KillChrome();

                // Threads start before the stopwatch. One CheckSequence pass also runs right away
                // on the UI thread instead of waiting for the first worker iteration.
                StartThreads();
                CheckSequence();
                
                // Włącz stoper
                stopWatch.Start();

                // Set last, so static readers see true only once the run is fully set up.
                sequenceStarted = true;
            } else
            {
                // The report is written first, while exerciseData and sequenceTime still hold this
                // run's results; both are reset further down.
                UpdateReport();

                StopThreads();

                // Wyłączamy stoper
                stopWatch.Reset();
                // Reset already stops and zeroes the stopwatch; Stop afterwards leaves it stopped.
                stopWatch.Stop();

                sequenceStarted = false;
                formFinished    = false;
                initialMailSent = false;
                // Dropping the COM references makes GetExternalApps attach again on the next run.
                word    = null;
                excel   = null;
                outlook = null;
                exerciseData = new ExerciseData();
                outlookOpenTime = null;

                MessageBox.Show("Test został ukończony. Gratulacje!", "Test Kompetencji Cyfrowych", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        // Pobieranie aplikacji programu MS Office
        public void GetExternalApps(AppType appType = AppType.All)
        {
            // Debuggowanie
            bool debugMode = false;

            // Update procesów
            localProcesses.Update();

            // localProcesses is refreshed first so that IsRunning sees the current process list.
            // An application is attached only when it was requested, no reference is cached and
            // its exercise area is not completed, and GetActiveObject is tried only while its
            // process runs. GetActiveObject takes the running instance from the COM running object
            // table and throws if none is registered. The catch then leaves the field null, so the
            // next call tries again.
            if ((appType == AppType.All || appType == AppType.Word) && word == null && !exerciseData.Word.Completed())
            {
                // Word
                if (localProcesses.IsRunning("WINWORD"))
                    try
                    {
                        word = (Word.Application)Marshal.GetActiveObject("Word.Application");
                    }
                    catch (Exception ex)
                    {
                        if (debugMode)
                            Debug.WriteLine(ex);
                    }
            }

            if ((appType == AppType.All || appType == AppType.Excel) && excel == null && !exerciseData.Excel.Completed())
            {
                // Excel
                if (localProcesses.IsRunning("EXCEL"))
                    try
                    {
                        excel = (Excel.Application)Marshal.GetActiveObject("Excel.Application");
                    }
                    catch (Exception ex)
                    {
                        if (debugMode)
                            Debug.WriteLine(ex);
                    }
            }

            if ((appType == AppType.All || appType == AppType.Outlook) && outlook == null && !exerciseData.Outlook.Completed())
            {
                // Outlook
                if (localProcesses.IsRunning("OUTLOOK"))
                    try
                    {
                        outlook = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
                    }
                    catch (Exception ex)
                    {
                        if (debugMode)
                            Debug.WriteLine(ex);
                    }
            }
        }

        // Sprawdzanie postępu w sekwencji
        private void CheckSequence()
        {
            // Debuguj
            bool debugMode          = true;
            bool hideMessageBoxes   = true;

            // The sequence is looked up on every pass, so a change of currentSequenceIndex takes
            // effect on the next pass.
            var seq = Data.sequences[currentSequenceIndex];
            currentSequence = seq;

            // Pobierz Word, Excel i Outlook
            GetExternalApps();

            try
            {
                // filesCount counts files plus folders, in the same way as initialFilesCount. Both
                // counts become the new baselines at the end of this pass.
                int filesCount      = Directory.GetFiles(desktopPath).Length + Directory.GetDirectories(desktopPath).Length;
                // foldersCount > initialFoldersCount holds only on the pass where a folder
                // appears. With a baseline of 3, creating one folder gives 4 > 3, and the baseline
                // is then raised to 4.
                int foldersCount    = Directory.GetDirectories(desktopPath).Length;

                // Otwieramy chrome, jeżeli to jeszcze możliwe i jeżeli nie wykonaliśmy jeszcze tego
                Process[] chromes = null;
                // Browser processes are fetched only while the browser area is incomplete and
                // enabled. If the area is already completed, chromes stays null and the later
                // chromes.Length reads throw, so those blocks end in their catch.
                if (!exerciseData.Browser.Completed() && !disableBrowserActions)
                {
                    chromes = Process.GetProcessesByName("chrome");

                    // Zamykamy formularz i index.html
                    if (chromes != null)
                    {
                        Extensions.ChangeChromeURL("file:///" + currentPath + "/tkc_data/web/index.html", "intercity.pl", chromes);
                        Extensions.ChangeChromeURL("file:///" + currentPath + "/tkc_data/web/formularz/form.html", "formularz-belvono", chromes);
                    }
                    else
                        chromes = new Process[] { };
                }

                // Pobieramy czcionki
                Word.Font docFont = null;
                Word.Document doc = null;
                // Word's Documents collection must be non-empty before ActiveDocument is read.
                // Otherwise doc and docFont stay null, and the blocks below test doc before using
                // it.
                if (word != null && word.Documents.Count > 0)
                {
                    doc     = word.ActiveDocument;
                    docFont = doc.Content.Font;
                }

                // Wysuwamy aktywne zadania
                exerciseData.Browser.SetActiveStage(0, false);
                // Stages are marked active on every pass: browser and explorer stages 0 and 1
                // always, and Word stage 0 while the copied test document is active or stage 1 for
                // any other document. Word stage 2 is marked for any open document, and Outlook
                // and Excel once attached. Word stages already finished are not marked again.
                exerciseData.Browser.SetActiveStage(1, false);
                exerciseData.Explorer.SetActiveStage(0, false);
                exerciseData.Explorer.SetActiveStage(1, false);
                ExerciseData.Stage[] stages = exerciseData.Word.GetStages();
                if (!stages[0].finished && doc != null && doc.Name == "BELVONO-PIB.docx")
                    exerciseData.Word.SetActiveStage(0, false);
                else if (!stages[1].finished && doc != null && doc.Name != "BELVONO-PIB.docx")
                    exerciseData.Word.SetActiveStage(1, false);
                if (!stages[2].finished && doc != null)
                    exerciseData.Word.SetActiveStage(2, false);
                if (outlook != null)
                    exerciseData.Outlook.SetActiveStage(0, false);
                if (excel != null)
                    exerciseData.Excel.SetActiveStage(0, false);

                // Wyrzuć "offset" do sekwencji - gdy jakieś zadanie nie wykonane, przywrócić do punktu zerowego
                seq.ResetQueue();


                // Explorer
                try
                {
                    // Tworzenie nowego folderu
                    seq.Check(foldersCount > initialFoldersCount, true, false);

                    // Zmiana nazwy folderu
                    seq.Check(Directory.Exists(desktopPath + "/Moje kompetencje") || Directory.Exists(desktopPath + "/MOJE KOMPETENCJE") || Directory.Exists(desktopPath + "/moje kompetencje"), true, true);

                    // Czy folder uruchomiony?
                    seq.Check(Extensions.IsExplorerOpenAtPath(desktopPath + "/Kompetencje cyfrowe/"), true, false);
                }
                catch (Exception ex) { }

                // Word
                try
                {
                    // Otwarty word z odpowiednim plikiem, etc
                    if (doc != null && doc.Name == "BELVONO-PIB.docx")
                    {
                        // Paragraphs are 1-based: paragraph 1 is the title and 2 is the body
                        // checked for size and spacing. Paragraphs 3 to 5 are the points whose
                        // first character must not be lowercase. A paragraph with empty text
                        // throws on Text[0], which ends this block for the pass.
                        bool firstLetterUpper = true;
                        for (int i = 3; i < 6; i++)
                            if (char.IsLower(doc.Paragraphs[i].Range.Text[0]))
                            {
                                firstLetterUpper = false;
                                break;

                            }

                        // This check sits at position 3, so the ten following checks cover
                        // positions 4 to 13, matching the Current = 14 set after the block. Word
                        // reports line spacing in points, so 1.5 lines at 12 pt is tested as 18.
                        seq.Check(doc.Name == "BELVONO-PIB.docx", true, false);


                        // Czcionka Arial z całego dokumentu
                        seq.Check(docFont.Name == "Arial", true, false);
                        // Rozmiar czcionki
                        seq.Check(doc.Paragraphs[2].Range.Font.Size == 12, true, false);
                        // Interlinia
                        seq.Check(doc.Paragraphs[2].Range.ParagraphFormat.LineSpacing == 1.5f * 12, true, false);
                        // Wyrównanie (wyjustowany)
                        seq.Check(doc.Paragraphs[2].Range.ParagraphFormat.Alignment == Word.WdParagraphAlignment.wdAlignParagraphJustify, true, false);
                        // Tytuł pogrubiony
                        seq.Check(doc.Paragraphs[1].Range.Font.Bold != 0, true, false);
                        // Kolor tytułu na czarny
                        seq.Check(doc.Paragraphs[1].Range.Font.TextColor.RGB == -16777216 || doc.Paragraphs[1].Range.Font.TextColor.RGB == -587137025, true, false);
                        // Rozmiar czcionki dla tytułu - 20
                        seq.Check(doc.Paragraphs[1].Range.Font.Size == 20, true, false);
                        // Tytuł podkreślony
                        seq.Check(Extensions.SelectSentence(doc, 0).Font.Underline != 0, true, false);
                        // Podpunkty zaczynają się wielką literą
                        seq.Check(firstLetterUpper, true, false);

                        // Skopiowanie dwóch pierwszych zdań
                        seq.Check(Clipboard.GetText().Replace(".", "") == Extensions.SelectWordRange(doc, "Przed ganek", "nareszcie").Text.Replace(".", ""), true, false);
                    }
                }
                catch (Exception ex) { }

                // Word 2
                seq.Current = 14;
                // Current is set explicitly before each block. A block that throws partway or is
                // skipped then does not shift the positions used by later blocks. Positions are
                // those of the Data.sequences list; for example, 14 is the paste into a new
                // document.
                try
                {
                    // Without an open document the comparison is skipped and Current is advanced
                    // by hand, so the file checks still land on 15–17. The comparison passes when
                    // the clipboard text, ignoring case, sorts before the document's full text.
                    if (doc != null)
                        seq.Check(string.Compare(Clipboard.GetText(), doc.Content.Text, true) == -1, true, false);
                    else
                        seq.Current++;
                    seq.Check(File.Exists(desktopPath + "/Moje kompetencje/CIOPPIB1.docx"), true, false);
                    seq.Check(File.Exists(desktopPath + "/Moje kompetencje/CIOPPIB1.pdf"), true, false);

                    // Zmiana nazwy
                    seq.Check(File.Exists(desktopPath + "/Moje kompetencje/CIOPPIB2.pdf"), true, false);
                }
                catch (Exception ex) { }

                // Outlook
                seq.Current = 18;
                try
                {
                    // The first pass with Outlook attached records outlookOpenTime. Only a sent
                    // item created after that moment counts as the new message.
                    if (outlook != null)
                    {
                        // Zapamiętanie czasu otworzenia Outlook
                        if (!outlookOpenTime.HasValue)
                            outlookOpenTime = DateTime.Now;

                        // Otwarty outlook
                        seq.Check(outlook.ActiveExplorer().Session != null, true, false);

                        var sentbox = outlook.ActiveExplorer().Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items;
                        var inbox = outlook.ActiveExplorer().Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items;

                        // GetLast returns the last item of Sent Mail. The cast expects a MailItem,
                        // and an empty folder or another item type throws, which ends the block.
                        // Attachments and Recipients are 1-based, hence index 1.
                        Outlook.MailItem mail = (Outlook.MailItem)sentbox.GetLast();
                        // All six mail checks run only when that item is newer than
                        // outlookOpenTime. An older item leaves positions 19–24 unchecked on this
                        // pass.
                        if (mail.CreationTime > outlookOpenTime)
                        {
                            // Nowa wiadomość
                            seq.Check(mail.CreationTime > outlookOpenTime, true, false);

                            // Załączone pliki
                            seq.Check(mail.Attachments.Count > 0 ? mail.Attachments[1].FileName == "BELVONO-PIB_1.pdf" : false, true, false);

                            // Adresat
                            seq.Check(mail.Recipients[1].Address.ToLower() == "tester@mail.example", true, false);

                            // Temat
                            seq.Check(mail.ConversationTopic.ToLower() == "Informacje".ToLower(), true, false);

                            // Wiadomość
                            seq.Check(RemoveExtraChars(mail.Body).Contains("przesyłam"), true, false);

                            // Wysłanie / odebranie
                            seq.Check(mail.CreationTime > outlookOpenTime, true, false);
                        }
                    }
                }
                catch (Exception ex) { }

                // Excel
                seq.Current = 25;
                try
                {
                    // Two spellings of the sum are accepted. The cell's formula is uppercased
                    // first, so '=sum(b3:b5)' matches '=SUM(B3:B5)'.
                    List<string> sumFormulas = new List<string>() { "=SUM(B3:B5)", "=SUM(B3,B4,B5)" };
                    // When Excel is not attached, excel is null and this line throws. The whole
                    // block, including the save check at position 30, is then skipped for the
                    // pass.
                    Excel.Worksheet worksheet = (Excel.Worksheet)excel.ActiveSheet;
                    Excel.Range sumCell = excel.get_Range("B6");

                    // Otwarty plik
                    seq.Check(excel.ActiveWorkbook.Name == "Kosztorys.xlsx", true, false);
                    // Position 26 takes its result from the requirement just before Current, so it
                    // passes once position 25 is completed.
                    seq.Check(seq.requirements[seq.Current - 1].completed, true, false);

                    // The colour test compares the cell interior's palette ColorIndex with 3. The
                    // chart test reads the first chart object's title formula, which must be
                    // exactly 'Cena'.
                    if (worksheet != null && sumCell != null)
                    {
                        // Suma
                        seq.Check(sumFormulas.Contains(sumCell.Formula.ToString().ToUpper()), true, false);
                        // Suma na czerwono
                        seq.Check(sumCell.Interior.ColorIndex == 3, true, false);
                        // Wykres
                        seq.Check(worksheet.ChartObjects().Count > 0 && ((Excel.ChartObject)worksheet.ChartObjects(1)).Chart.ChartTitle.Formula == "Cena", true, false);
                    }

                    // Zapisanie pliku
                    seq.Current = 30;
                    // Current is set back to 30 so the save check keeps its place even when the
                    // checks above were skipped.
                    seq.Check(File.Exists(desktopPath + "/Moje kompetencje/Kosztorys.xlsx"), true, false);
                }
                catch (Exception ex) { }

                // Chrome
                seq.Current = 31;
                try
                {
                    // Runs only with browser actions enabled and at least one chrome process. A
                    // null URL is replaced by the text 'null' so the Contains checks fail instead
                    // of throwing.
                    if (!disableBrowserActions && chromes.Length > 0)
                    {
                        string url = Extensions.GetChromeURL(chromes) ?? "null";

                        // Otwarcie Chromium
                        seq.Check(chromes.Length > 0, true, false);
                        seq.Check(url.Contains("institute.example"), true, false);
                        // Position 33, the waiting step, passes as soon as position 32 is
                        // completed.
                        seq.Check(seq.requirements[seq.Current - 1].completed, true, false);

                        // Positions 34 and 35 each test that the URL contains one of two fixed
                        // identifiers.
                        seq.Check(url.Contains("P35200357861460538195029"), true, false);
                        seq.Check(url.Contains("P35201657861461158778966"), true, false);

                        // Skopiowany adres
                        seq.Check(Clipboard.GetText().Contains(Data.labDesc), true, false);
                    }
                }
                catch (Exception ex) { }

                // Word 3
                seq.Current = 37;
                try
                {
                    // Without a document the whole block is skipped, orientation and table checks
                    // included.
                    if (doc != null)
                    {
                        // Positions 37–39 are checked only with browser actions enabled, because
                        // Initialize removes them otherwise.
                        if (!disableBrowserActions)
                        {
                            // Skopiowany profil
                            seq.Check(doc.Content.Text.Contains(Data.labDesc), true, false);

                            // Wstawiony obraz
                            seq.Check(doc.Content.InlineShapes.Count > 0, true, false);

                            // Zapisanie pliku
                            seq.Check(File.Exists(desktopPath + "/Moje kompetencje/logo belvono.docx"), true, false);
                        }

                        // Orientacja pozioma
                        seq.Current = 40;
                        // With browser steps removed, the later positions move down by nine:
                        // orientation goes from 40 to 31, the save at 45 to 36, and Explorer 2
                        // from 46 to 37.
                        if (disableBrowserActions)
                            seq.Current -= 9;
                        seq.Check(doc.PageSetup.Orientation == Word.WdOrientation.wdOrientLandscape, true, false);

                        // Stworzona tabelka z dniami tygodnia
                        if (seq.Check(doc.Tables.Count > 0, true, false))
                        {
                            // Word tables and cells are 1-based. The header cells only need to
                            // contain the labels, ignoring case.
                            seq.Check(doc.Tables[1].Cell(1, 1).Range.Text.ToLower().Contains("liczba porządkowa"), true, false);
                            seq.Check(doc.Tables[1].Cell(1, 2).Range.Text.ToLower().Contains("dni tygodnia"), true, false);

                            bool correctTable = true;
                            // Rows 2–8 must hold 1–7 in column 1 and the matching Data.week entry
                            // in column 2. Row 2 needs '1' and 'poniedziałek', and row 8 needs '7'
                            // and 'niedziela'. The first mismatch stops the loop.
                            for (int i = 2; i < 9; i++)
                                if (!doc.Tables[1].Cell(i, 1).Range.Text.Contains((i - 1).ToString()) || !doc.Tables[1].Cell(i, 2).Range.Text.ToLower().Contains(Data.week[i - 2].ToLower()))
                                {
                                    correctTable = false;
                                    break;
                                }

                            seq.Check(correctTable, true, false);
                        }

                        // Plik zapisany do foldera [po CIOPPIB]
                        seq.Current = 45;
                        if (disableBrowserActions)
                            seq.Current -= 9;
                        seq.Check(File.Exists(desktopPath + "/Moje kompetencje/dni tygodnia.docx"), true, false);
                    }
                }
                catch (Exception ex) { }

                // Explorer 2
                seq.Current = 46;
                if (disableBrowserActions)
                    seq.Current -= 9;
                // Positions 46 and 47 run whether or not a document is open; an empty recycle bin
                // reads as size 0.
                try
                {
                    // Usunięcie pliku
                    seq.Check(!File.Exists(desktopPath + "/Kompetencje cyfrowe/plik_testowy.txt"), true, false);

                    // Opróżnienie kosza
                    seq.Check(Extensions.GetRecycleBinSize() == 0, true, true);
                }
                catch (Exception ex) { }

                // Chrome 2
                seq.Current = 48;
                try
                {
                    // GetChromeURL is called here with null rather than the chromes array. A null
                    // URL becomes an empty string, so Contains simply fails.
                    if (!disableBrowserActions && chromes.Length > 0)
                    {
                        // Wyszukanie połączenia PKP
                        seq.Check((Extensions.GetChromeURL(null) ?? "").Contains("result-final"), true, false);

                        // Zapisanie połączenia w folderze "Moje kompetencje"
                        seq.Check(File.Exists(desktopPath + "/Moje kompetencje/Warszawa-Kraków.html"), true, false);

                        // Formularz internetowy
                        seq.Check((Extensions.GetChromeURL(null) ?? "").Contains("formPassed=true"), true, false);
                    }

                }
                catch (Exception ex) { }

                // Finalne sprawdzenie zadań
                exerciseData.Browser.FinalCheck();
                // FinalCheck runs on every area after all blocks on each pass, even when some
                // blocks ended in their catch.
                exerciseData.Excel.FinalCheck();
                exerciseData.Explorer.FinalCheck();
                exerciseData.Outlook.FinalCheck();
                exerciseData.Word.FinalCheck();

                // Zaktualizuj

                initialFilesCount = filesCount;
                initialFoldersCount = foldersCount;
            }
            catch (Exception ex)
            {
                // Clearing word makes GetExternalApps attach to Word again on the next pass.
                word = null;

                string message = string.Format("{0}\n{1}", ex.Message, ex.StackTrace);
                // While debugMode is true, errors from a pass only go to the console. With
                // debugMode false a message box is shown, except that 'Call was rejected' errors
                // stay hidden while hideMessageBoxes is true.
                if (debugMode)
                    Console.WriteLine(message);
                else if (!hideMessageBoxes || !ex.Message.Contains("Call was rejected"))
                    MessageBox.Show(message);
            }
        }

        // Gdy pustej linii dojdzie
        private string RemoveExtraChars(string str)
        {
            // Strips CR, LF, spaces, dots and commas, then lowercases. 'Witam,\r\nprzesyłam
            // informacje.' becomes 'witamprzesyłaminformacje', in which the Outlook check looks
            // for 'przesyłam'.
            return str.Replace("\r", "").Replace("\n", "").Replace(" ", "").Replace(".", "").Replace(",", "").Replace("\r\n", "").ToLower();
        }

        // Dodaj do raportu wyniki
        private void UpdateReport()
        {
            // Ścieżka raportu
            string path = currentPath + "/tkc_data/raport.csv";

            // The report is appended to tkc_data/raport.csv as semicolon-separated UTF-8 lines,
            // one block per finished run. The file is created first if it is missing.
            if (!File.Exists(path))
                File.Create(path).Close();

            // Zaktualizuj plik i dodaj linie
            TextWriter textWriter = new StreamWriter(path, true, Encoding.UTF8);

            // Wstaw linię
            string s = "";
            textWriter.WriteLine("Użytkownik:;Czas:;");
            // A personType outside the three cases leaves s empty in the user row.
            switch (Singleton<AppLogic>.Instance.personType)
            {
                case PersonType.Blind:
                    s = "Niewidomy";
                    break;
                case PersonType.HalfBlind:
                    s = "Słabowidzący";
                    break;
                case PersonType.Other:
                    s = "Inne";
                    break;
            }
            // GetExerciseTime formats sequenceTime as the timer last updated it before
            // StopThreads.
            textWriter.WriteLine(s + ";" + GetExerciseTime() + ";");


            textWriter.WriteLine("\nZadanie:;Wynik:;");
            var seq = Data.sequences[currentSequenceIndex];
            ExerciseData.BaseData[] baseData = new ExerciseData.BaseData[] { exerciseData.Word, exerciseData.Excel, exerciseData.Outlook, exerciseData.Browser, exerciseData.Explorer };
            // Writes one row per requirement in list order, with its number, status and finish
            // time. AddUpScore adds each requirement into the five area totals held in baseData.
            for (int i = 0; i < seq.requirements.Length; i++)
            {
                var req = seq.requirements[i];

                // Zaktualizuj informacje o zadaniu
                textWriter.WriteLine("Z " + req.prettyNumber + ";" + (req.completed  ? "Wykonano" : "Nie wykonano") + ";" + req.finishTime + ";");
                exerciseData.AddUpScore(req, baseData);
            }

            // 1 wiersz pusty
            textWriter.WriteLine("\n");

            // "Zestawienie wyników"
            textWriter.WriteLine("Sekcja; Maks. punktów; Punkty; Sukces; Czas;");
            int allMaxScore = 0, allScore = 0;
            foreach (var b in baseData)
            {
                // Success is score divided by maxScore as a float percentage, so 3 of 4 gives
                // '75%'; a maxScore of 0 gives NaN.
                textWriter.WriteLine(string.Format("{0};{1};{2};{3};{4};",
                    ConvertAppTypeToPolish(b.appType.ToString()), b.maxScore, b.score, ((float)b.score / b.maxScore * 100).ToString() + "%", b.finishTime)
                );

                allMaxScore += b.maxScore;
                allScore += b.score;
            }

            // Wiersz "Ogólem"
            textWriter.WriteLine(string.Format("{0};{1};{2};{3};{4};", "Ogółem", allMaxScore, allScore, ((float)allScore / allMaxScore * 100).ToString() + "%", ""));

            // "------------"
            string lastLine = "";
            // Two rows of five dashed cells close the run's block, separating consecutive runs in
            // the file.
            for (int i = 0; i < 5; i++)
                lastLine += "------------;";
            textWriter.WriteLine(lastLine);
            textWriter.WriteLine(lastLine);

            textWriter.WriteLine("\n");
            textWriter.Close();
        }


        // Na lepszy widok w raportach
        private string ConvertAppTypeToPolish(string str)
        {
            // Only Browser and Explorer are renamed; Word, Excel and Outlook keep their enum
            // names.
            return str.Replace("Browser", "Przeglądarka").Replace("Explorer", "System Windows");
        }

        // Ukazanie błędu o treści "message" o tytule "caption"
        private void ShowError(string caption, string message)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        // Pobieranie czasu ukończenia zadania
        public string GetExerciseTime()
        {
            // Only the Minutes and Seconds components are used, so 1 h 15 min 5 s prints as
            // '15:05' and 65 s as '01:05'.
            return sequenceTime.Minutes.ToString("D2") + ":" + sequenceTime.Seconds.ToString("D2");
        }
    }
}
