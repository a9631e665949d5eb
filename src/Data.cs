/*
 * Holds the static test content that AppLogic checks against. That content is the lab description
 * searched for in the clipboard and in a Word document, the weekday names for the table check, and
 * the single sequence of requirements. Everything here is static and shared. AppLogic.Initialize
 * may replace the requirement array of sequences[0], and CheckSequence reads the requirements by
 * fixed position.
 */
namespace TKCApp
{
    /// <summary>
    /// labDesc must appear as an exact, case-sensitive substring: AppLogic tests both the clipboard
    /// text and the Word document text with Contains(labDesc).
    /// </summary>
    class Data
    {
        // Opis skrócony laboratorium
        public static string labDesc = "fizjologiczne kryteria bezpieczeństwa osób wykonujących pracę o szczególnym charakterze";

        /// <summary>
        /// Ordered Monday to Sunday. AppLogic compares table row r (2 to 8) with week[r − 2],
        /// ignoring case, so index 0 belongs to row 2.
        /// </summary>
        public static string[] week = new string[] {
            "Poniedziałek","Wtorek","Środa", "Czwartek", "Piątek", "Sobota", "Niedziela"
        };

        // Dane sekwencji
        public static Sequence[] sequences = new Sequence[] {

            // 1 - EKSPLORER
            new Sequence() {
                // Each requirement carries its text, an integer weight (0 for the waiting step)
                // and its area, and CheckSequence addresses them by fixed position. The positions
                // are 0–2 folder steps, 3–13 the first document, 14–17 the pasted document and
                // PDF, 18–24 the mail and 25–30 the spreadsheet. They continue with 31–36 browser,
                // 37–45 the next documents, 46–47 cleanup and 48–50 browser, 51 entries in all.
                // Inserting or removing an entry shifts every later position.
                name = "Operacje na folderach",
                appType = AppType.Explorer,
                requirements = new Sequence.Requirement[] {
                    new Sequence.Requirement("Utwórz folder na pulpicie", 1, AppType.Explorer),
                    new Sequence.Requirement("Zmień nazwę utworzonego wcześniej folderu na 'Moje kompetencje'", 2, AppType.Explorer),
                    new Sequence.Requirement("Otwórz z pulpitu folder o nazwie 'Kompetencje cyfrowe'", 1, AppType.Explorer),
                    new Sequence.Requirement("Znajdź i otwórz plik Word 'BELVONO-PIB'", 2, AppType.Explorer),
                 
                    // 1 - Ustawienia z zakresu WORD PAD
                    new Sequence.Requirement("Ustaw czcionkę w całości tekstu na Arial", 1, AppType.Word),
                    new Sequence.Requirement("Ustaw rozmiar czcionki w całości tekstu na 12", 1, AppType.Word),
                    new Sequence.Requirement("Ustaw interlinie na 1,5", 1, AppType.Word),
                    new Sequence.Requirement("Wyrównaj tekst (wyjustuj)", 1, AppType.Word),

                    new Sequence.Requirement("Pogrub tytuł tekstu", 1, AppType.Word),
                    new Sequence.Requirement("Zmień kolor tytułu na czarny", 1, AppType.Word),
                    new Sequence.Requirement("Zmień rozmiar czcionki w tytule na 20", 1, AppType.Word),
                    new Sequence.Requirement("Podkreśl tytuł", 1, AppType.Word),

                    new Sequence.Requirement("Rozpocznij podpunkty z wielkiej litery", 1, AppType.Word),

                    // 2 - Ustawienia z zakresu WORD PAD 2
                    new Sequence.Requirement("Skopiuj pierwsze 2 zdania i zamknij program Word", 1, AppType.Word),
                    new Sequence.Requirement("Wklej skopiowane zdania do nowego dokumentu Word ", 1, AppType.Word),
                    new Sequence.Requirement("Zapisz plik w folderze 'Moje kompetencje' pod nazwą 'CIOPPIB1'", 1, AppType.Word),
                    new Sequence.Requirement("Zapisz ponownie plik w formacie PDF i zamknij program Word", 2, AppType.Word),


                    // 3 - EKSPLORER  2
                    new Sequence.Requirement("Zmień nazwę pliku PDF z CIOPPIB1 na CIOPPIB2", 1, AppType.Explorer),

                    // 4 - OUTLOOK,
                    new Sequence.Requirement("Otwórz pocztę Outlook ", 1, AppType.Outlook),
                    new Sequence.Requirement("Stwórz nową wiadomość mailową ", 1, AppType.Outlook),
                    new Sequence.Requirement("Załącz plik o nazwie 'CIOPPIB1' ", 1, AppType.Outlook),
                    new Sequence.Requirement("Wpisz adres tester@mail.example ", 1, AppType.Outlook),
                    new Sequence.Requirement("Nadaj tytuł 'Informacje' ", 1, AppType.Outlook),
                    new Sequence.Requirement("Wpisz w treści maila: Witam, przesyłam informacje, o które Pani prosiła. Pozdrawiam ", 1, AppType.Outlook),
                    new Sequence.Requirement("Wyślij przygotowany mail ", 1, AppType.Outlook),

                    // 5 - EXCEL
                    new Sequence.Requirement("Odszukaj w folderze 'Kompetencje cyfrowe' plik Excel o nazwie: 'Kosztorys' ", 1, AppType.Explorer),
                    new Sequence.Requirement("Otwórz plik 'Kosztorys'", 1, AppType.Explorer),

                    new Sequence.Requirement("Zsumuj kwoty znajdujące się na liście zakupów w pliku ", 2, AppType.Excel),
                    new Sequence.Requirement("Zmień kolor komórki z sumą na czerwony ", 2, AppType.Excel),
                    new Sequence.Requirement("Utwórz dowolny wykres na podstawie podanych cen ", 2, AppType.Excel),
                    new Sequence.Requirement("Zapisz uzupełniony plik pod nazwą 'Kosztorys' w  folderze 'Moje kompetencje' i zamknij program Excel", 2, AppType.Excel),

                    // 6 - CHROME
                    new Sequence.Requirement("Otwórz przeglądarkę Chrome ", 1, AppType.Browser),
                    new Sequence.Requirement("Przejdź na adres 'www.institute.example' ", 1, AppType.Browser),
                    new Sequence.Requirement("Zaczekaj aż przeglądarka załaduje stronę", 0, AppType.Browser),
                    new Sequence.Requirement("Znajdź i przejdź do hiperłącza 'zakład Ergonomii' ", 1, AppType.Browser),
                    new Sequence.Requirement("Znajdź i przejdź do hiperłącza 'pracownia fizjologii i higieny pracy' ", 1, AppType.Browser),
                    new Sequence.Requirement("Skopiuj profil działalności pracowni Fizjologii i Higieny Pracy i zamknij przeglądarkę", 1, AppType.Browser),

                    // 7 - WORD
                    new Sequence.Requirement("Wklej skopiowany profil do nowego pliku Word ", 1, AppType.Word),
                    new Sequence.Requirement("Pod opisem zamieść logo BELVONO-PIB znajdujące się w folderze 'Kompetencje cyfrowe' ", 1, AppType.Word),
                    new Sequence.Requirement("Zapisz plik pod nazwą 'logo belvono' w folderze 'Moje kompetencje' ", 1, AppType.Word),

                    new Sequence.Requirement("Otwórz nowy plik Word i zmień orientację strony na poziomą ", 1, AppType.Word),
                    new Sequence.Requirement("Wstaw tabelę 2 kolumny x 8 wierszy ", 1, AppType.Word),
                    new Sequence.Requirement("Wpisz w pierwszy wiersz pierwszej kolumny 'liczba porządkowa' ", 1, AppType.Word),
                    new Sequence.Requirement("Wpisz w pierwszy wiersz drugiej kolumny 'dni tygodnia' ", 1, AppType.Word),
                    new Sequence.Requirement("Wpisz kolejne liczby porządkowe i dni tygodnia ", 1, AppType.Word),
                    new Sequence.Requirement("Zapisz plik z tabelą pod nazwą 'dni tygodnia' w folderze 'Moje kompetencje' ", 1, AppType.Word),

                    // 8 - EKSPLORER 3
                    new Sequence.Requirement("Usuń plik 'plik_testowy' z folderu 'Kompetencje cyfrowe' ", 1, AppType.Explorer),
                    new Sequence.Requirement("Opróżnij kosz ", 1, AppType.Explorer),

                    // 9 - CHROME 2
                    new Sequence.Requirement("Wyszukaj połączenie PKP z Warszawy do Krakowa poprzez www.intercity.pl w Chrome ", 1, AppType.Browser),
                    new Sequence.Requirement("Zapisz stronę z wyszukanym połączeniem w folderze 'Moje kompetencje' pod nazwą 'Warszawa-Kraków' ", 1, AppType.Browser),
                    new Sequence.Requirement("Wypełnij formularz internetowy wpisując w przeglądarkę 'www.formularz-belvono.pl'", 1, AppType.Browser)
                }
            }
        };
    }
}
