/*
 * Runs the main test window. It builds the current sequence's requirement list as WPF controls,
 * toggles the test between running and stopped, shows the elapsed time, and plays a per-task audio
 * file. The constructor initializes AppLogic, numbers the sequences, and builds the list once.
 * Later calls to UpdateSequenceRequirements only rewrite the status text of each requirement.
 * UpdateTimer has the EventHandler signature and formats AppLogic.sequenceTime.
 */
using System;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TKCApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the most recently constructed window.
        /// </summary>
        public static MainWindow instance;

        public RoutedEventHandler Click { get; private set; }

        public MainWindow()
        {
            InitializeComponent();
            instance = this;
            // AppLogic is initialized before sequence ids are assigned and before the list is
            // built.
            Singleton<AppLogic>.Instance.Initialize();
            for(int i = 0; i < Data.sequences.Length; ++i)
			{
                // Sequence ids match their array positions.
                Data.sequences[i].id = i;
			}
            UpdateSequenceRequirements();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The same button both starts and finishes the test, switching on
            // AppLogic.sequenceStarted. Its label, color and the status text are swapped to match.
            if (!AppLogic.sequenceStarted)
            {
                Singleton<AppLogic>.Instance.ButtonInteraction(true);
                AppLogic.currentSequenceIndex = 0;
                resultText.Content = "W trakcie...";
                mainButton.Content = "Zakończ test";
                mainButton.Background = Brushes.LightGreen;
                timeText.Content = "00:00";
                UpdateSequenceRequirements();
            }
            else
            {
                Singleton<AppLogic>.Instance.ButtonInteraction(false);
                resultText.Content = "Zakończono";
                mainButton.Content = "Rozpocznij test";
                mainButton.Background = Brushes.White;
                UpdateSequenceRequirements();
            }
        }

        public void UpdateTimer(Object sender, EventArgs e)
        {
            // Uses the TimeSpan Minutes and Seconds components, so 65 s shows as "01:05" and hours
            // are dropped (1 h 2 min shows as "02:00").
            timeText.Content = String.Format("{0:D2}:{1:D2}", AppLogic.sequenceTime.Minutes, AppLogic.sequenceTime.Seconds);
        }

        /// <summary>
        /// False until the first call to UpdateSequenceRequirements has built the controls.
        /// </summary>
        bool initialized = false;

        public void UpdateSequenceRequirements()
        {
            Sequence.Requirement[] requirements = Data.sequences[AppLogic.currentSequenceIndex].requirements;

            if (!initialized)
            {
                // This leading separator is child 0, and the index arithmetic below depends on it.
                stackPanel.Children.Add(new Separator() { Padding = new Thickness(0, 0, 0, 0), Background = Brushes.Black });
            }

            for (int i = 0; i < requirements.Length; ++i)
            {
                Sequence.Requirement req = Data.sequences[AppLogic.currentSequenceIndex].requirements[i];

                if (!initialized)
                {
                    string _name = (i + 1).ToString();
                    // Requirements 0–4 are numbered 1–5, requirements 5–13 become subtasks
                    // 5.1–5.9, and from 14 on the number is i-8 (14 gives "6"). This matches the
                    // "of" count of Length-9, e.g. 20 requirements give "11 z 11" for the last
                    // one.
                    if (i >= 5)
                    {
                        if (i < 14) _name = "5." + (i - 4).ToString();
                        else _name = (i - 8).ToString();
                    }

                    req.prettyNumber = _name;

                    // Tag stores the raw index i, not the displayed number, and AudioButtonAction
                    // uses it to pick the file.
                    Button b = new Button()
                    {
                        Background = Brushes.White,
                        BorderBrush = Brushes.Black,
                        Height = 30,
                        Width = 150,
                        Margin = new Thickness(0, 20, 0, 10),
                        Content = "Zadanie " + _name + " z " + (requirements.Length - 9).ToString(),
                        FontSize = 15,
                        Tag = i
                    };
                    b.Click += AudioButtonAction;
                    stackPanel.Children.Add(b);

                    TextBlock bodyItem = new TextBlock()
                    {
                        Text = req.name,
                        FontSize = 20,
                        Padding = new Thickness(0, 0, 0, 5),
                        TextAlignment = TextAlignment.Center,
                        TextWrapping = TextWrapping.Wrap,
                        Margin = new Thickness(30, 0, 30, 0)
                    };
                    
                    Button b2 = new Button()
                    {
                        BorderThickness = new Thickness(0, 0, 0, 0),
                        Margin = new Thickness(30, 0, 30, 0),
                        Background = Brushes.Transparent
                    };
                    b2.Content = bodyItem;

                    stackPanel.Children.Add(b2);
                    // A completed requirement worth 2 shows "wykonano / 2/2 pkt" in green, and an
                    // open one shows "nie wykonano / 0/2 pkt" in red.
                    stackPanel.Children.Add(new TextBlock()
                    {
                        Text = (req.completed ? "wykonano\n    " + req.score.ToString() : "nie wykonano\n    0")
                        + "/" + req.score.ToString() + " pkt",
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Padding = new Thickness(0, 0, 0, 20),
                        Foreground = req.completed ? Brushes.LightGreen : Brushes.IndianRed,
                        TextAlignment = TextAlignment.Center,
                        FontSize = 14
                    });

                    // Each requirement adds exactly four children: the audio button, the text
                    // button, the status block and a separator.
                    stackPanel.Children.Add(new Separator() { Padding = new Thickness(0, 0, 0, 0), Background = Brushes.Black });
                }
                else
                {
                    // After the leading separator, requirement i occupies children i*4+1 to i*4+4,
                    // so its status block is at i*4+3 (i=0 gives 3, i=2 gives 11). The bounds
                    // check skips requirements that have no built controls.
                    int index = i * 4 + 3;
                    if (index < stackPanel.Children.Count)
                    {
                        TextBlock textBlock = (TextBlock)stackPanel.Children[index];
                        textBlock.Text = (req.completed ? "wykonano\n    " + req.score.ToString() : "nie wykonano\n    0")
                        + "/" + req.score.ToString() + " pkt";
                        textBlock.Foreground = req.completed ? Brushes.LightGreen : Brushes.IndianRed;
                    }
                }
            }

            if (!initialized)
			{
                // The closing instruction is appended after all requirement blocks, so it does not
                // shift their indexes.
                TextBlock bodyItem = new TextBlock()
                {
                    Text = "Jeśli wykonałeś zadania kliknij przycisk Zakończ test",
                    FontSize = 20,
                    Padding = new Thickness(0, 50, 0, 50),
                    TextAlignment = TextAlignment.Center,
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(30, 0, 30, 0)
                };

                Button b2 = new Button()
                {
                    BorderThickness = new Thickness(0, 0, 0, 0),
                    Margin = new Thickness(30, 0, 30, 0),
                    Background = Brushes.Transparent
                };
                b2.Content = bodyItem;

                stackPanel.Children.Add(b2);
            }

            if (!initialized) initialized = true;

            // Height is 198 units per requirement of sequence 0, whatever sequence is current.
            this.stackPanel.Height = 198 * Data.sequences[0].requirements.Length;
        }

        /// <summary>
        /// One player is reused for every audio button; setting a new SoundLocation replaces the
        /// previous sound.
        /// </summary>
        SoundPlayer soundPlayer = new SoundPlayer();
        private void AudioButtonAction(object sender, RoutedEventArgs e)
        {
            try
            {
                int _index = (int)(sender as Button).Tag;
                // Index 0 loads currentPath + "/tkc_data/audio/0.wav".
                soundPlayer.SoundLocation = AppLogic.currentPath + "/tkc_data/audio/" + _index + ".wav";
                soundPlayer.Play();
            }
            catch (Exception)
            {
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        { 
            
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Ask for confirmation before closing
            MessageBoxResult result = MessageBox.Show("Czy na pewno chcesz zamknąć?",
                                                      "Test Kompetencji Cyfrowych",
                                                      MessageBoxButton.YesNo,
                                                      MessageBoxImage.Exclamation);

            // Cancel closing when the user answers no
            e.Cancel = result == MessageBoxResult.No;
        }
    }
}
