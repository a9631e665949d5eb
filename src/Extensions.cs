using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using System.Windows.Automation;
using Shell32;
using System.Diagnostics;

namespace TKCApp
{
	/// <summary>
	/// Helpers that drive the Windows shell, Word and Chrome through COM and UI Automation. They
	/// act on whatever windows and processes are open when called.
	/// </summary>
	internal static class Extensions
	{
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(
            IntPtr hWnd,                // handle to destination window 
            UInt32 Msg,                 // message 
            IntPtr wParam,              // first message parameter 
            IntPtr lParam               // second message parameter
        );

        public static bool IsExplorerOpenAtPath(string path)
        {
            var shell = (SHDocVw.ShellWindows)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("9BA05972-F6A8-11CF-A442-00A0C90A8F39")));
            string filename;
            foreach (SHDocVw.InternetExplorer window in shell)
            {
                filename = System.IO.Path.GetFileNameWithoutExtension(window.FullName).ToLower();
                // ShellWindows can also list other shell-hosted windows; only those run by
                // explorer.exe are compared.
                if (filename.Equals("explorer"))
                {
                    path = path.Replace("/", "").Replace(" ", "");
                    var folderPath = window.LocationURL.Replace("file:///", "").Replace("%20", "").Replace(" ", "").Replace("/", "");
                    if (path == folderPath) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the first occurrence of each word in the document text. For example, "Ala ma kota"
        /// with "ma" and "kota" gives Range(4, 11). A missing startWord gives a start of -1.
        /// </summary>
        public static Range SelectWordRange(this Document wd, string startWord, string endWord)
		{
			int start = wd.Content.Text.IndexOf(startWord);
			int end = wd.Content.Text.IndexOf(endWord) + endWord.Length;
			return wd.Range(start, end);
		}

        /// <summary>
        /// Sentences end at '.' and are counted from 0. The next sentence is taken to start two
        /// characters after the period, after one space, so "Ab. Cd." with index 1 gives Range(4,
        /// 7). Returns null when there are fewer sentences.
        /// </summary>
        public static Range SelectSentence(this Document wd, int index)
        {
            string text = wd.Content.Text;
            int count = 0;
            int start = 0;
            for (int i = 0; i < text.Length; ++i)
            {
                if (text[i] == '.')
                {
                    ++count;
                    if(count-1 == index)
                    {
                        return wd.Range(start, i + 1);
                    }
                    start = i+2;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the number of items in the Recycle Bin, not their size in bytes.
        /// </summary>
        public static int GetRecycleBinSize()
        {
            var shell = (Shell32.Shell)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("13709620-C279-11CE-A49E-444553540000")));
            Shell32.Folder recycleBin = shell.NameSpace((int)Shell32.ShellSpecialFolderConstants.ssfBITBUCKET);
            Marshal.FinalReleaseComObject(shell);
            return recycleBin.Items().Count;
        }

        /// <summary>
        /// Chrome processes without a main window are skipped. The first one that has a main window
        /// supplies the value of its first Edit control.
        /// </summary>
        public static string GetChromeURL(Process[] chromes = null)
        {
            Process[] procsChrome = chromes ?? Process.GetProcessesByName("chrome");
            foreach (Process chrome in procsChrome)
            {
                if (chrome.MainWindowHandle == IntPtr.Zero) continue;
                AutomationElement element = AutomationElement.FromHandle(chrome.MainWindowHandle);
                AutomationElementCollection edits = element.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Edit));
                AutomationElement addressBar = edits[0];
                if (addressBar != null)
                {
                    AutomationPattern[] patterns = addressBar.GetSupportedPatterns();
                    if (patterns.Length > 0)
                    {
                        ValuePattern val = (ValuePattern)addressBar.GetCurrentPattern(patterns[0]);
                        return val.Current.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first Chrome process with a main window is examined, and its result is returned
        /// without trying later windows. An empty requirement matches any address.
        /// </summary>
        public static bool ChangeChromeURL(string targetURL, string requirement, Process[] chromes = null)
        {
            Process[] procsChrome = chromes ?? Process.GetProcessesByName("chrome");
            foreach (Process chrome in procsChrome)
            {
                if (chrome.MainWindowHandle == IntPtr.Zero) continue;
                AutomationElement element = AutomationElement.FromHandle(chrome.MainWindowHandle);
                AutomationElementCollection edits = element.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Edit));
                AutomationElement addressBar = edits[0];
                if (addressBar != null)
                {
                    AutomationPattern[] patterns = addressBar.GetSupportedPatterns();
                    if (patterns.Length > 0)
                    {
                        ValuePattern val = (ValuePattern)addressBar.GetCurrentPattern(patterns[0]);
                        if (val.Current.Value.Contains(requirement) || String.IsNullOrEmpty(requirement))
                        {
                            val.SetValue(targetURL);
                            // SetValue only replaces the text; the Enter key-down makes Chrome
                            // navigate to it.
                            SendMessage(chrome.MainWindowHandle, 0x100 /* WM_KEYDOWN */, (IntPtr)13 /* Enter */, IntPtr.Zero);
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Kills every Chrome process, including windows this app did not open.
        /// </summary>
        public static void KillChrome()
		{
            Process[] procsChrome = Process.GetProcessesByName("chrome");
            foreach (Process chrome in procsChrome) chrome.Kill();
        }

        /// <summary>
        /// Every slot gets a new T, so reference-type elements are never null. A length of 0 gives
        /// an empty array, and a negative length throws.
        /// </summary>
        public static T[] InitializeArray<T>(int length) where T : new()
        {
            var ret = new T[length];
            for (var i = 0; i < length; i++)
            {
                ret[i] = new T();
            }
            return ret;
        }
    }
}
