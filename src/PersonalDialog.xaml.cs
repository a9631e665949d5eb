/*
 * Asks the user to pick a person type. Each of the three buttons stores its PersonType on the
 * AppLogic singleton and closes the dialog. A Win32 message hook, added once the window handle
 * exists, greys out Close in the system menu whenever the window is shown. This disables the
 * title-bar close button, so the dialog is meant to be left through the buttons.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace TKCApp
{
    /// <summary>
    /// Interaction logic for PersonalDialog.xaml
    /// </summary>
    public partial class PersonalDialog : Window
    {
        /// <summary>
        /// Win32 menu flags. MF_BYCOMMAND and MF_ENABLED are both zero, so an item is identified by
        /// its command id unless another flag says otherwise.
        /// </summary>
        private const UInt32 MF_BYCOMMAND = 0x00000000;
        private const UInt32 MF_GRAYED = 0x00000001;
        private const UInt32 MF_ENABLED = 0x00000000;

        /// <summary>
        /// System-menu command id of Close.
        /// </summary>
        private const UInt32 SC_CLOSE = 0xF060;

        private const int WM_SHOWWINDOW = 0x00000018;
        private const int WM_CLOSE = 0x00000010;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        public PersonalDialog()
        {
            InitializeComponent();
        }

        private void Button_VisuallyImpaired(object sender, RoutedEventArgs e)
        {
            Singleton<AppLogic>.Instance.personType = AppLogic.PersonType.HalfBlind;
            Close();
        }
        private void Button_Blind(object sender, RoutedEventArgs e)
        {
            Singleton<AppLogic>.Instance.personType = AppLogic.PersonType.Blind;
            Close();
        }
        private void Button_Other(object sender, RoutedEventArgs e)
        {
            Singleton<AppLogic>.Instance.personType = AppLogic.PersonType.Other;
            Close();
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The HwndSource exists only after this point, so the hook cannot be added earlier.
            base.OnSourceInitialized(e);
            var source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(new HwndSourceHook(hwndSourceHook));
            }
        }

        private IntPtr hwndSourceHook(
              IntPtr hwnd,
              int msg,
              IntPtr wParam,
              IntPtr lParam,
              ref bool handled)
        {
            if (msg == WM_SHOWWINDOW)
            {
                // Passing false returns the window's current system menu rather than resetting it.
                IntPtr systemMenu = GetSystemMenu(hwnd, false);
                if (systemMenu != IntPtr.Zero)
                {
                    // MF_GRAYED combined with the zero MF_BYCOMMAND flag disables the item found
                    // by its SC_CLOSE command id.
                    EnableMenuItem(systemMenu, SC_CLOSE, MF_GRAYED);
                }
            }
            // handled is left false and zero is returned, so WPF still processes every message
            // normally.
            return IntPtr.Zero;
        }
    }
}
