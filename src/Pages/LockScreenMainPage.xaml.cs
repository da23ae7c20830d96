/*
 * A six-digit PIN page that sets up a password on first launch and checks the stored one on later
 * launches. The constructor reads IsolatedStorageSettings to choose the mode. The on-screen keypad
 * appends digits to passBox, and passCount caps the input at passLimit. Every change to passBox
 * runs passBox_PasswordChanged, which moves setup from entry to confirmation, saves a matching
 * pair under the "password" key, or compares the entry with the stored value, then leaves by going
 * back or to the album list. A reset path deletes the isolated store and the password and returns
 * the page to setup mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Private_Video.Resources;
using System.Windows.Resources;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Tasks;
using System.ComponentModel;

namespace Private_Video
{
    public partial class LockScreenMain : PhoneApplicationPage
    {
        private const string successfullSavePasswrodWarning = "Password saved successfully! \nIf you forget your password it can not be recovered " +
                "and you need to reinstall this application in order to access it again. Your all data will be erased for your safety concerns";

        private const string restWarning = "This will reseting your app and that will result in loss of all application data stored. " +
                        "Data can not be restored. \nDo you want to continue?";
        /// <summary>
        /// The number of digits entered so far, kept separately from passBox.Password. The keypad,
        /// Back and Clear handlers keep it in step with the password length, and the
        /// PasswordChanged checks test it rather than the text.
        /// </summary>
        private uint passCount = 0;
        private readonly uint passLimit = 6;

        /// <summary>
        /// _password holds the first entry during setup and the typed attempt during login.
        /// _confirmPassword holds the second setup entry.
        /// </summary>
        private string _password = "";
        private string _confirmPassword = "";
        /// <summary>
        /// Loaded by CheckSettings from the "password" key; the login branch compares the typed
        /// digits with it.
        /// </summary>
        private string passwordFromSetttins = "";
        /// <summary>
        /// True while setup is waiting for the confirmation entry.
        /// </summary>
        private bool IsConfirmPassword = false;
        private readonly string _passHeading = "enter password (six digits)";
        private readonly string _passConfirmHeading = "confirm passowrd";
        /// <summary>
        /// Set by CheckSettings: true when no password is stored, which selects setup mode in the
        /// PasswordChanged handler.
        /// </summary>
        private bool IsFirstLaunch = true;
        /// <summary>
        /// Flipped at the end of every PasswordChanged call. The login branch shows the "can't go
        /// back" message and navigates only when this is false at that moment.
        /// </summary>
        private bool IsTextChangedTriggerTwice = false;

        public LockScreenMain()
        {
            InitializeComponent();
            passBox.PasswordChanged += passBox_PasswordChanged;
            // Runs before the page is shown so the title, the mode and the forgot-password button
            // match whether a password already exists.
            CheckSettings();
            Loaded += LockScreenMain_Loaded;
        }

        #region events
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // The whole back stack is cleared and the press is not cancelled, so the default Back
            // action has no earlier page behind the lock to return to.
            while (NavigationService.CanGoBack)
            {
                NavigationService.RemoveBackEntry();
            }
        }

        
        #endregion

        void LockScreenMain_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler before adding it keeps it attached only once, even though
            // Loaded can fire on each visit.
            NavigationService.Navigating -= NavigationService_Navigating;
            NavigationService.Navigating +=NavigationService_Navigating;
        }

        void NavigationService_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Hides the keypad while leaving; OnNavigatedTo sets the opacity back to 1 on return.
            grdDialer.Opacity = 0;
        }
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            grdDialer.Opacity = 1;
        }
        #region virtual key pad

        private void btnDialer_1_Click(object sender, RoutedEventArgs e)
        {
            // Digits are appended by joining the string with an int, so "12" plus 3 gives "123".
            // Once passCount reaches six, further presses are ignored.
            if (passCount<passLimit)
            {
                passBox.Password += 1;
                passCount++;
            }
        }

        private void btnDialer_2_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 2;
                passCount++;
            }
        }

        private void btnDialer_3_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 3;
                passCount++;
            }
        }

        private void btnDialer_4_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 4;
                passCount++;
            }
        }

        private void btnDialer_5_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 5;
                passCount++;
            }
        }

        private void btnDialer_6_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 6;
                passCount++;
            }
        }

        private void btnDialer_7_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 7;
                passCount++;
            }
        }

        private void btnDialer_8_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 8;
                passCount++;
            }
        }

        private void btnDialer_9_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 9;
                passCount++;
            }
        }

        private void btnDialer_ClearAll_Click(object sender, RoutedEventArgs e)
        {
            passBox.Password = "";
            passCount = 0;
        }

        private void btnDialer_0_Click(object sender, RoutedEventArgs e)
        {
            if (passCount < passLimit)
            {
                passBox.Password += 0;
                passCount++;
            }
        }

        private void btnDialer_Back_Click(object sender, RoutedEventArgs e)
        {
            // Removes the last digit, so "1234" becomes "123" and passCount goes from 4 to 3. An
            // empty box returns early so the unsigned count is never decremented below zero.
            int passLength = passBox.Password.Length;
            if (passLength == 0)
                return;
            passBox.Password = passBox.Password.Substring(0, passLength - 1);
            passCount--;
        }        


        #endregion

        private void SaveSettings()
        {
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            // Written under the same key that CheckSettings and RemovePassword read.
            appSettings["password"] = _password;
            appSettings.Save();
        }
        private void CheckSettings()
        {
            string password;
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            if (appSettings.TryGetValue<string>("password", out password))
            {
                IsFirstLaunch = false;
                passwordFromSetttins = password;
                PageTitle.Text = "Enter Password";
            }
            else
            {
                IsFirstLaunch = true;
                // There is nothing to recover before a password exists, so the forgot button is
                // disabled.
                btnForgetPasswrod.IsEnabled = false;
            }
        }
        private void ResetPassword()
        {
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            appSettings["password"] = _password;
            appSettings.Remove("password");
        }
        void passBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Setup, first entry: after six digits the value is kept in _password and the box and
            // count are cleared for the confirmation entry.
            if (passCount == passLimit && !IsConfirmPassword &&IsFirstLaunch)
            {
                MessageBox.Show("Now confirm Password");
                txtBlkPassBoxHeading.Text = _passConfirmHeading;
                _password = passBox.Password;
                passBox.Password = "";
                passCount = 0;
                IsConfirmPassword = true;
            }
            // Setup, confirmation: the second six-digit entry is compared with the first. A match
            // saves it and leaves the page; a mismatch returns to the first-entry heading, and the
            // next six digits overwrite _password.
            if (passCount >= passLimit && IsConfirmPassword)
            {
                _confirmPassword = passBox.Password;
                passBox.Password = "";
                passCount = 0;

                if (VerifyPasswords())
                {
                    SaveSettings();
                    
                    MessageBox.Show(successfullSavePasswrodWarning,"Warning",MessageBoxButton.OK);
                    if (NavigationService.CanGoBack)
                    {
                        NavigationService.GoBack();
                    }
                    else
                    {
                Navigation.GoToPage(this, ApplicationPages.PrivateVideoAlbumsLists);
                    }
                }
                else
                {
                    MessageBox.Show("Password do not match");
                    IsConfirmPassword = false;
                    txtBlkPassBoxHeading.Text = _passHeading;
                }
            }
            // Login: six digits are compared with the stored password. A wrong entry clears the
            // box and the count for another attempt.
            if (passCount == passLimit && !IsConfirmPassword && !IsFirstLaunch)
            {
                _password = passBox.Password;
                if (_password == passwordFromSetttins)
                {
                    
                    if (NavigationService.CanGoBack)
                    {
                        NavigationService.GoBack();
                    }
                    
                    else
                    {
                        // Reached only when there is no back entry, meaning this page opened
                        // directly, so the album list is opened instead.
                        if (!this.IsTextChangedTriggerTwice)
                        {
                            MessageBox.Show("can't go back");
                            Navigation.GoToPage(this, ApplicationPages.PrivateVideoAlbumsLists);
                        
                        }
                        
                    }
                    
                }
                else
                {
                    MessageBox.Show("incorrect password");
                    passCount = 0;
                    passBox.Password = "";
                    IsConfirmPassword = false;

                    txtBlkPassBoxHeading.Text = _passHeading;
                }
            }

            IsTextChangedTriggerTwice = !IsTextChangedTriggerTwice;

        }
        private bool VerifyPasswords()
        {
            if (_password != _confirmPassword)
            {
                return false;
            }
            return true;
        }

        private void txtPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            // The keypad is visible only while the password field has focus.
            grdDialer.Visibility = System.Windows.Visibility.Visible;
        }
        private void txtPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            grdDialer.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void txtBox_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void ForgetButton_Click(object sender, RoutedEventArgs e)
        {
            ComposeEmail();
        }
        private void ResetApplicationSettings()
        {
            // Removing the user store deletes every isolated file of the app. Any exception in the
            // later steps is also caught and dropped without a message.
            using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    isoFile.Remove();
                    RemovePassword();
                    MessageBox.Show("Your application has been reset. Enter a new password to continue");
                    // ResetThisPage forces setup mode, and CheckSettings then confirms it because
                    // the password key is gone.
                    ResetThisPage();
                    CheckSettings();
                }
                catch (Exception)
                {
                    ;
                }
            }
        }
        private void RemovePassword()
        {
            string password;
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            try
            {
                // The key is checked first so Remove runs only when it exists; any error is
                // ignored.
                if (appSettings.TryGetValue<string>("password", out password))
                {
                    appSettings.Remove("password");
                }
            }
            catch (Exception) { }

        }
        private void ResetThisPage()
        {
            // Returns every field to its first-launch value so the next entry starts setup.
            passCount = 0;
            _password = "";
            _confirmPassword = "";
            passwordFromSetttins = "";

            IsConfirmPassword = false;
            IsFirstLaunch = true;
            IsTextChangedTriggerTwice = false;
            PageTitle.Text = "login setup";
        }
        private void ComposeEmail()
        {
            // Shows the phone's email compose screen with the recipient, subject and body already
            // filled in.
            EmailComposeTask task = new EmailComposeTask()
            {
                To = "SupportPrivateVideo<support@privatevideo.example>",
                Subject = "Forget Password-",
                Body = "Hi I've lost my password kindly provide me with help"
            };
            task.Show();
        }

    }
}
