/*
 * Tests AppLogic against the real task list in Data.sequences[0]: dropping browser tasks on
 * initialization, copying the task files, timing a finished section and writing the CSV report.
 * The list and AppLogic's settings are static. Each test therefore captures the requirements array
 * when its instance is built, and Dispose restores that array, clears its completion marks, resets
 * the static flags and time, and deletes the temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace TKCApp.Tests
{
    // Data.sequences jest statyczne: każdy test zostawia je takim, jakim je zastał
    public class AppLogicTests : IDisposable
    {
        /// <summary>
        /// Read before any test runs, so Dispose can put back the full array after Initialize
        /// leaves a shorter one in Data.sequences[0].
        /// </summary>
        private readonly Sequence.Requirement[] requirements = Data.sequences[0].requirements;
        /// <summary>
        /// A fresh random name under the temp directory; only some tests create it, hence the
        /// Exists check in Dispose.
        /// </summary>
        private readonly string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            AppLogic.disableBrowserActions = false;
            AppLogic.sequenceTime = TimeSpan.Zero;
            Data.sequences[0].requirements = requirements;
            // The array is restored first so that Clear resets the marks on the full list that
            // later tests read.
            Data.sequences[0].Clear();
            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath, true);
        }

        [Fact]
        public void InitializeWithoutBrowserActionsLeavesTheOtherTasksInOrder()
        {
            // With browser actions disabled, Initialize drops the nine tasks at indexes 31 to 39,
            // from opening Chrome to saving the logo file. The result is tasks 0 to 30 followed by
            // 40 to 47.
            AppLogic.disableBrowserActions = true;

            Singleton<AppLogic>.Instance.Initialize();

            Assert.StartsWith("Otwórz przeglądarkę Chrome", requirements[31].name);
            Assert.StartsWith("Zapisz plik pod nazwą 'logo belvono'", requirements[39].name);
            Assert.Equal(requirements.Take(31).Concat(requirements.Skip(40).Take(8)), Data.sequences[0].requirements);
        }

        [Fact]
        public void CopyRequiredFilesPutsTheTaskFilesOnTheDesktop()
        {
            // Task files are read from the test binary folder and land in a "Kompetencje cyfrowe"
            // subfolder of the temp folder, which stands in for the desktop.
            AppLogic.currentPath = AppDomain.CurrentDomain.BaseDirectory;
            AppLogic.desktopPath = tempPath;

            Singleton<AppLogic>.Instance.CopyRequiredFiles();

            foreach (var name in new[] { "BELVONO-PIB.docx", "logo BELVONO-PIB.jpg", "plik_testowy.txt", "Kosztorys.xlsx" })
                Assert.True(File.Exists(Path.Combine(tempPath, "Kompetencje cyfrowe", name)), name);
        }

        [Fact]
        public void SectionIsCompleteWithTimeOnceAllItsTasksAre()
        {
            var outlook = new ExerciseData().Outlook;
            var tasks = requirements.Where(r => r.appType == AppType.Outlook).ToArray();
            // FinalCheck stamps this time as minutes and seconds: 2 min 5 s gives "02:05".
            AppLogic.sequenceTime = new TimeSpan(0, 2, 5);

            // Every Outlook task except the first is done, so the section stays incomplete with an
            // empty finish time until that one is marked too.
            foreach (var req in tasks.Skip(1))
                req.completed = true;
            outlook.FinalCheck();
            Assert.False(outlook.Completed());
            Assert.Equal("", outlook.finishTime);

            tasks[0].completed = true;
            outlook.FinalCheck();
            Assert.True(outlook.Completed());
            Assert.Equal("02:05", outlook.finishTime);
        }

        [Fact]
        public void UpdateReportWritesPersonTasksSectionsAndTotal()
        {
            var app = Singleton<AppLogic>.Instance;
            var exerciseData = new ExerciseData();
            // The field is private, so reflection installs a fresh ExerciseData whose Outlook
            // section the test finalizes below.
            typeof(AppLogic).GetField("exerciseData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, exerciseData);
            // The report goes to tkc_data/raport.csv under currentPath, so the folder must exist
            // before UpdateReport runs.
            Directory.CreateDirectory(Path.Combine(tempPath, "tkc_data"));
            AppLogic.currentPath = tempPath;
            AppLogic.sequenceTime = new TimeSpan(0, 2, 5);
            app.personType = AppLogic.PersonType.HalfBlind;
            var seq = Data.sequences[0];
            // Completes tasks 18 to 24 by explicit id. The Outlook;7;7 row and the total of 7 show
            // that these seven are exactly the Outlook tasks.
            for (int i = 18; i < 25; i++)
                seq.Check(true, true, false, i);
            exerciseData.Outlook.FinalCheck();

            typeof(AppLogic).GetMethod("UpdateReport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, null);

            var lines = File.ReadAllLines(Path.Combine(tempPath, "tkc_data", "raport.csv"));
            Assert.Contains("Słabowidzący;02:05;", lines);
            Assert.Equal(51, lines.Count(l => l.StartsWith("Z ")));
            Assert.Equal(7, lines.Count(l => l.EndsWith(";Wykonano;02:05;")));
            // Section rows read name;task count;done;percent;finish time. The total row is matched
            // by prefix only, since 7 of 57 is not a round percentage.
            Assert.Contains("Word;23;0;0%;;", lines);
            Assert.Contains("Outlook;7;7;100%;02:05;", lines);
            Assert.Contains("Przeglądarka;8;0;0%;;", lines);
            Assert.Contains("System Windows;11;0;0%;;", lines);
            Assert.Contains(lines, l => l.StartsWith("Ogółem;57;7;"));
        }
    }
}
