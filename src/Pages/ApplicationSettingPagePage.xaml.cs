using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Private_Video.Resources;

namespace Private_Video
{
    public partial class PanoramaPage : PhoneApplicationPage
    {
        private const string restWarning = "Reseting your app will result in removal of all app data stored including password. Data can not be restored. \nDo you want to continue?";
        private const string changePassword = "Change password will remove your previous password you must enter a new password. It could be any combination of 6 digits. \n Do you want to continue?";
        public PanoramaPage()
        {
            InitializeComponent();
        }
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if (App.Current is App && ((App)App.Current).IsAppReActivated)
            {
                Navigation.GoToPage(this, ApplicationPages.LockScreen);
                ((App)App.Current).IsAppReActivated = false;
            }
                
        }

        private void btnReestApp_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult oResult = MessageBox.Show(restWarning, "Warning:", MessageBoxButton.OKCancel);
            if (oResult == MessageBoxResult.OK)
            {
                ResetApplicationSettings();
            }
        }

        private void btnResetPassword_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult oResult = MessageBox.Show(changePassword, "Warning:", MessageBoxButton.OKCancel);
            if (oResult == MessageBoxResult.OK)
            {
                ChangePassword();
            }

        }

        private void ChangePassword()
        {
            string sPass;
            IsolatedStorageSettings oIsolatedSettings = IsolatedStorageSettings.ApplicationSettings;
            if (oIsolatedSettings.TryGetValue("password", out sPass))
            {
                oIsolatedSettings.Remove("password");
                MessageBox.Show("Password successfully removed. Taking you to login page");
                Navigation.GoToPage(this, ApplicationPages.LockScreen);

            }

            else
            {
                MessageBox.Show("You have not set any password yet. Taking you to login page");
                Navigation.GoToPage(this, ApplicationPages.LockScreen);
            }
          
        }

        private void ResetApplicationSettings()
        {
            IsolatedStorageFile oIsolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
            oIsolatedStorage.Remove();
            RemovePassword();

            MessageBox.Show("Your application has reset. Enter a new password to continue");
            Navigation.GoToPage(this, ApplicationPages.LockScreen);
        }

        private void RemovePassword()
        {
            string sPass;
            IsolatedStorageSettings oIsolatedSettings = IsolatedStorageSettings.ApplicationSettings;
            if (oIsolatedSettings.TryGetValue("password", out sPass))
            {
                oIsolatedSettings.Remove("password");
                
            }

            
        }

        private void btnReviewApp_Click(object sender, RoutedEventArgs e)
        {
            launchReview();
        }

        private void launchReview()
        {
            MarketplaceReviewTask review = new MarketplaceReviewTask();
            review.Show();
        }

      

        private void btnBug_Click(object sender, RoutedEventArgs e)
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask();

            emailComposeTask.To = "Support Private Video<contact@mail.example>";
            emailComposeTask.Subject = "Private Video Bug Submission-";
            emailComposeTask.Body = "Please remove this text and do not edit initial text of Subject";

            emailComposeTask.Show();

        }

        private void btnFeature_Click(object sender, RoutedEventArgs e)
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask();

            emailComposeTask.To = "Support Private Video<contact@mail.example>";
            emailComposeTask.Subject = "Private Video Feature Request-";
            emailComposeTask.Body = "Please remove this text and do not edit initial text of Subject";

            emailComposeTask.Show();

        }

        private void btnContactMe_Click(object sender, RoutedEventArgs e)
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask();

            emailComposeTask.To = "Jane Developer<contact@mail.example>";
            emailComposeTask.Subject = "Contact Me:";
            emailComposeTask.Body = "";
            emailComposeTask.Show();
        }





    }
}
