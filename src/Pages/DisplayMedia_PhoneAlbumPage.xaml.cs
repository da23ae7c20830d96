using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;
using Private_Video.Resources;

namespace Private_Video
{
    /// <summary>
    /// Lists the pictures of the phone album that AlbumSelectionFromMedLib opened; save copies the
    /// selected ones, each with its thumbnail, into the open private album.
    /// </summary>
    public partial class DisplayMedia_PhoneAlbumPage : PhoneApplicationPage
    {
        // The pictures read their streams through the library, so it lives as long as the page.
        private MediaLibrary mediaLibrary = new MediaLibrary();

        public DisplayMedia_PhoneAlbumPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if ((Application.Current as App).IsAppReActivated)
            {
                Navigation.GoToPage(this, ApplicationPages.LockScreen);
                (Application.Current as App).IsAppReActivated = false;
                return;
            }

            if (PhoneApplicationService.Current.State.ContainsKey("CurrentSelectedPhoneAlbumName"))
            {
                string sAlbumName = (string)PhoneApplicationService.Current.State["CurrentSelectedPhoneAlbumName"];
                PageTitle.Text = sAlbumName;
                PictureAlbum album = mediaLibrary.RootPictureAlbum.Albums.FirstOrDefault(a => a.Name == sAlbumName);
                if (album != null)
                {
                    lstBoxPictures.ItemsSource = album.Pictures.ToList();
                }
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (lstBoxPictures.SelectedItems.Count == 0)
            {
                return;
            }

            App app = Application.Current as App;
            string sAlbumPath = app.CurrSelectedVideoAlbum;
            int nFileCount = IsolatedStorageHelper.GetFileNames(sAlbumPath + "*.*").Length;
            foreach (Picture picture in lstBoxPictures.SelectedItems)
            {
                // In trial, an album holds at most TrialPhotoLimitCount files, as the add button allows.
                if (app.IsTrial && nFileCount >= app.TrialPhotoLimitCount)
                {
                    break;
                }
                using (Stream imageStream = picture.GetImage())
                {
                    IsolatedStorageHelper.SaveImageStream(imageStream, sAlbumPath + picture.Name, 100);
                }
                // The album content page deletes this thumbnail with its file.
                using (Stream thumbStream = picture.GetThumbnail())
                {
                    IsolatedStorageHelper.SaveImageStream(thumbStream, sAlbumPath + "Thumb/" + picture.Name, 100);
                }
                nFileCount++;
            }

            // The phone album list leaves the back stack, so back goes to the album content page.
            NavigationService.RemoveBackEntry();
            NavigationService.GoBack();
        }
    }
}
