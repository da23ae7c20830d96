using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;

namespace Private_Video
{
    public partial class App : Application
    {
        public static PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Set at Launching; the album list runs its review prompt check once and clears it.
        /// </summary>
        public bool IsAppLaunched { get; set; }
        /// <summary>
        /// Set at Activated; the page the user comes back to sends the user to the lock screen and
        /// clears it.
        /// </summary>
        public bool IsAppReActivated { get; set; }
        public bool IsTrial { get; private set; }

        public int TrialAlbumLimitCount { get { return 2; } }
        public int TrialPhotoLimitCount { get { return 10; } }
        public int ReviewCounterResetValue { get { return 3; } }

        /// <summary>
        /// The isolated-storage folder that holds one folder per album.
        /// </summary>
        public string PrivateVideoAlbumRoot { get { return "PrivateVideo"; } }
        /// <summary>
        /// The path of the album that the album list opened last, ending with a slash.
        /// </summary>
        public string CurrSelectedVideoAlbum { get; set; }

        public App()
        {
            InitializeComponent();

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // The frame is shown only once it has navigated to the first page.
            RootVisual = RootFrame;
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            IsAppLaunched = true;
            IsTrial = new LicenseInformation().IsTrial();
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            IsAppReActivated = true;
            IsTrial = new LicenseInformation().IsTrial();
        }
    }
}
