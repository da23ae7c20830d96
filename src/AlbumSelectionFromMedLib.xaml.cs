/*
 * Reads the phone's picture albums from the media library into a list that shows each album's name
 * and picture count. Tapping an album passes its name to DisplayMedia_PhoneAlbumPage through the
 * phone's application state. On arrival after reactivation, the page goes to the lock screen,
 * clears the flag and loads nothing. Otherwise it rebuilds the list. The list shows the collection
 * itself, so a selected index finds its album there.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;

namespace Private_Video
{
    /// <summary>
    /// Lists the phone's picture albums; tapping one opens its pictures for import.
    /// </summary>
    public partial class AlbumSelectionFromMedLib : PhoneApplicationPage
    {
        ObservableCollection<VideoAlbum> phoneAlbumCollection = new ObservableCollection<VideoAlbum>();

        public AlbumSelectionFromMedLib()
        {
            InitializeComponent();

            this.lstBoxPhoneAlbums.SelectionChanged += new SelectionChangedEventHandler(this.lstBoxPhoneAlbums_SelectionChanged);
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

            GetPhoneAlbumsInfo();
        }

        private void GetPhoneAlbumsInfo()
        {
            // A fresh collection on each arrival, as the album list builds its own.
            phoneAlbumCollection = new ObservableCollection<VideoAlbum>();
            // The library is disposed once the names and counts are copied into VideoAlbum items,
            // because the list keeps only those copies.
            using (MediaLibrary mediaLibrary = new MediaLibrary())
            {
                foreach (PictureAlbum album in mediaLibrary.RootPictureAlbum.Albums)
                {
                    phoneAlbumCollection.Add(new VideoAlbum()
                    {
                        Name = album.Name,
                        VideoCount = album.Pictures.Count
                    });
                }
            }
            this.lstBoxPhoneAlbums.ItemsSource = phoneAlbumCollection;
        }

        void lstBoxPhoneAlbums_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection also raises this event with SelectedIndex -1, which this
            // check skips.
            if (lstBoxPhoneAlbums.SelectedIndex >= 0)
            {
                // DisplayMedia_PhoneAlbumPage finds the album by this name with FirstOrDefault, so
                // of two albums with the same name, it opens the first one.
                PhoneApplicationService.Current.State["CurrentSelectedPhoneAlbumName"] = phoneAlbumCollection[lstBoxPhoneAlbums.SelectedIndex].Name;
                Navigation.GoToPage(this, ApplicationPages.PhoneAlbumContentDisplay);
            }
        }
    }
}
