/*
 * Collects a name for a new album, removes characters that are not allowed in file paths as the
 * user types, and creates a folder of that name through IsolatedStorageHelper when the user
 * presses Enter or Done. TextChanged keeps the Done button enabled only while the name is
 * non-empty. Finishing and cancelling both return to the previous page, or to the album list when
 * there is no back entry.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Private_Video.Resources;
using System.IO;

namespace Private_Video
{
    public partial class AddNewAlbumPage : PhoneApplicationPage
    {
        private char[] invalidChars;
        public AddNewAlbumPage()
        {
            InitializeComponent();
            // The platform's invalid path characters plus the separators and wildcards that file
            // names reject, because the typed text becomes a folder name.
            invalidChars = (new string(Path.GetInvalidPathChars()) + "\\/:*?\"<>|").ToCharArray();

            Loaded += AddNewAlbumPage_Loaded;//for setting a focus
            txtBoxAlbName.TextChanged += txtBoxAlbName_TextChanged;
            txtBoxAlbName.AcceptsReturn = false;

            txtBoxAlbName.KeyDown += txtBoxAlbName_KeyDown;
            btnCancel.Click += btnCancel_Click;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // After the app is reactivated, the lock screen is shown first. The flag is then
            // cleared so later visits to this page are not redirected again.
            if ((Application.Current as App).IsAppReActivated == true)
            {
                Navigation.GoToPage(this, ApplicationPages.LockScreen);
                (Application.Current as App).IsAppReActivated = false;//reseting to original value
            }
        }

        #region action
        private void EnterReturn()
        {
            IsolatedStorageHelper.CreatetLocLibFolder(txtBoxAlbName.Text);
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
                return;
            }
            Navigation.GoToPage(this, ApplicationPages.PrivateVideoAlbumsLists);
        }
        private void txtBoxAlbName_KeyDown(object sender, KeyEventArgs e)
        {
            // A non-empty name is required, matching the Done button's enabled state.
            if ((e.Key == Key.Enter) && (txtBoxAlbName.Text.Length > 0))
            {
                EnterReturn();
            }
        }
        private void txtBoxAlbName_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Only the first invalid character is removed per call, so typing "a/" leaves "a". The
            // caret is moved back to the end because replacing Text would otherwise leave it
            // elsewhere.
            int nInvalidCharIdx = txtBoxAlbName.Text.IndexOfAny(invalidChars);
            if (nInvalidCharIdx > -1)
            {
                txtBoxAlbName.Text = txtBoxAlbName.Text.Remove(nInvalidCharIdx, 1);
                txtBoxAlbName.SelectionStart = txtBoxAlbName.Text.Length;
            }
            if (txtBoxAlbName.Text.Length > 0)
            {
                btnDone.IsEnabled = true;
            }
            else
            {
                btnDone.IsEnabled = false;
            }
        }
        private void AddNewAlbumPage_Loaded(object sender, RoutedEventArgs e)
        {
            txtBoxAlbName.Focus();
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
                return;
            }
            Navigation.GoToPage(this, ApplicationPages.PrivateVideoAlbumsLists);
        }
        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            EnterReturn();
        }        
        #endregion
    }
}
