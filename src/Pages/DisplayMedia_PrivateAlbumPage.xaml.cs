/*
 * Shows the videos of one private album kept in isolated storage as a list, plays a tapped video
 * in the system media player, and offers a multi-select edit mode for deleting files. On arrival
 * the page reads the album path from the phone application state, lists the folder's files, and a
 * zero-interval dispatcher timer adds one list entry per tick. Two SelectionChanged handlers are
 * swapped in and out as the page moves between viewing and editing. An export path shows a
 * progress popup driven by a second timer, and an image-viewer popup changes the app bar icons and
 * allowed orientations while it is open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Media;
using Private_Video.Resources;


namespace Private_Video
{
    public partial class DisplayPrivateVideoAlbums : PhoneApplicationPage
    {
        #region private variables
        /// <summary>
        /// Shown by ApplicationBarIconButtonAdd_Click once a trial user's album has reached the
        /// trial limit.
        /// </summary>
        private const string sTrialMessageForAddPic = "Thanks For using Private Photo trial application!!!\nWe hope you liked our app. To continue adding more pictures into your album you need to purchase. \nTo purchase now press 'OK' button, to purchase later press 'Cancel' button.";
        
        /// <summary>
        /// Bound as the list's ItemsSource. lstBoxPictures_SelectionChangedImageView indexes it
        /// with the list's SelectedIndex, so its order must match the list's order.
        /// </summary>
        private ObservableCollection<PrivVideo> locAlbPicCollection = new ObservableCollection<PrivVideo>();
        /// <summary>
        /// Fills locAlbPicCollection one entry per tick; it is replaced on every album load.
        /// </summary>
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Drives the export progress text; built by CreateSaveImageTimer and started by
        /// StartExportTimer.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Index of the next file name in sFiles that dispatcherTimer_Tick will add.
        /// </summary>
        private int _nLocMedlstCurIdxCount;
        private int _nFileCount;
        
        /// <summary>
        /// File names found in the album folder, read one by one by dispatcherTimer_Tick.
        /// </summary>
        private string[] sFiles;

        /// <summary>
        /// The album's folder name, put back as the title when edit mode ends.
        /// </summary>
        private string sPageTitle;
        private string sEditPageTitle = "edit files";
        private string sExportPageTitle = "export files";
        /// <summary>
        /// Album folder path ending in a slash, so file names can be appended directly to build
        /// video and thumbnail paths.
        /// </summary>
        private string sCurrentLibraryPath;
        private int nCurrentDisplayImageIdx;

        /// <summary>
        /// When true, the delete button runs an export instead of a delete; ResetPageSettting
        /// clears it.
        /// </summary>
        private bool IsExportSelected;
        /// <summary>
        /// Set when the media player is launched, so that coming back from the player is not
        /// treated as an app reactivation that needs the lock screen.
        /// </summary>
        private bool IsMediaPlayerLaunched;
        private Popup popup;
        /// <summary>
        /// Export progress count, compared against the number of selected items on each export
        /// tick.
        /// </summary>
        private int nExportSelectedImageIdx;
        /// <summary>
        /// Progress text inside the export popup; created together with the popup and reused
        /// afterwards.
        /// </summary>
        private TextBlock currentSavedProgress;
        private CameraCaptureTask ctask;
        #endregion

        public DisplayPrivateVideoAlbums()
        {
            InitializeComponent();
            // The page starts in viewing mode, so tapping an item plays it.
            lstBoxPictures.SelectionChanged += new SelectionChangedEventHandler(lstBoxPictures_SelectionChangedImageView);
        }
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // While the image viewer is open, Back only closes it and the page stays.
            if (popupImageViewer.IsOpen)
            {
                DisablePopup();
                e.Cancel = true;
            }
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // A reactivated app goes to the lock screen, unless the reactivation came from
            // returning from the media player. The flag is cleared so the next arrival is not
            // redirected again.
            if (App.Current is App && ((App)App.Current).IsAppReActivated && !IsMediaPlayerLaunched)
            {
                Navigation.GoToPage(this, ApplicationPages.LockScreen);
                ((App)App.Current).IsAppReActivated = false;
                return;
            }
            else if (IsMediaPlayerLaunched)
            {
                // Returning from the player clears both flags and goes on to reload the album.
                IsMediaPlayerLaunched = false;
                ((App)App.Current).IsAppReActivated = false;
            }
                
            if(PhoneApplicationService.Current.State.ContainsKey("CurrentSelectedLocalAlbumPath"))
            {

                sCurrentLibraryPath = (string)PhoneApplicationService.Current.State["CurrentSelectedLocalAlbumPath"];
                // The trailing slash is dropped before the last segment is taken, e.g.
                // "Albums/Trip/" becomes "Albums/Trip", and the text after the last "/" gives the
                // title "Trip".
                string sPath = sCurrentLibraryPath.Substring(0, sCurrentLibraryPath.Length - 1);
                sPageTitle = sPath.Substring(sPath.LastIndexOf("/") + 1);
                PageTitle.Text = sPageTitle;
                // ItemsSource is set before loading starts, so entries appear as the timer adds
                // them.
                lstBoxPictures.ItemsSource = locAlbPicCollection;
                LoadPicFromLocAlb(sCurrentLibraryPath);
            }
            else
            {
                MessageBox.Show("Something went wrong. Kindly go back to start page and start over again\n Sorry for inconvenience.");
            }

        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        private void LoadPicFromLocAlb(string path)
        {
            // Each arrival loads the album anew, so what an earlier visit loaded is dropped first.
            locAlbPicCollection.Clear();
            _nLocMedlstCurIdxCount = 0;
            sFiles = IsolatedStorageHelper.GetFileNames(path + "*.*");
            _nFileCount = sFiles.Length;
            // With a zero interval the timer ticks as soon as the dispatcher is free. Adding one
            // entry per tick lets the page draw between additions instead of blocking while the
            // whole album loads.
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 0);
            dispatcherTimer.Start();
        }
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // With three files, ticks one to three add sFiles[0], [1] and [2]; the fourth tick
            // finds 3 < 3 false and stops the timer.
            if (_nLocMedlstCurIdxCount < _nFileCount)
            {
                PrivVideo pvPicture = new PrivVideo();
                pvPicture.Name = sFiles[_nLocMedlstCurIdxCount++];
                pvPicture.AlbumPath = sCurrentLibraryPath;
                pvPicture.VideoPath = pvPicture.AlbumPath + pvPicture.Name;
                // Each video's thumbnail sits under the album's Thumb subfolder with the same file
                // name.
                pvPicture.ThumbPath = pvPicture.AlbumPath + "Thumb/" + pvPicture.Name;
                locAlbPicCollection.Add(pvPicture);
            }
            else
            {
                dispatcherTimer.Stop();
            }
        }
        /// <summary>
        /// Returns null when the folder does not exist and an empty collection when it has no
        /// files; otherwise it returns one bitmap per file, in the order the store lists them.
        /// </summary>
        private ObservableCollection<BitmapImage> GetPicturesCollection(string path)
        {
            string[] files;
            ObservableCollection<BitmapImage> pictures = new ObservableCollection<BitmapImage>();
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedStorage.DirectoryExists(path))
                {
                    files = isolatedStorage.GetFileNames(path + "*");

                    for (int i = 0; i < files.Count(); i++)
                    {
                        pictures.Add(IsolatedStorageHelper.GetBitmapImage(path + files[i]));
                    }
                }
                else
                {
                    pictures = null;
                }
            }
            return pictures;
        }
        #region List Box Stuff
        /// <summary>
        /// Applies the named application style to each item container in the list. If the resource
        /// is missing or is not a Style, nothing changes.
        /// </summary>
        private void ListBox_SetNewStyle(string sStyle)
        {
            Style style = Application.Current.Resources[sStyle] as Style;

            if (style != null)
            {
                for (int nCurrIdx = 0; nCurrIdx < lstBoxPictures.Items.Count; nCurrIdx++)
                {
                    ListBoxItem item = (ListBoxItem)lstBoxPictures.ItemContainerGenerator.ContainerFromIndex(nCurrIdx);
                    item.Style = style;
                }
            }
        }
        #endregion
        #region File Operations

        /// <summary>
        /// The popup is built before the timer starts, because timer_Tick writes to
        /// currentSavedProgress, which the popup creates.
        /// </summary>
        private void ExportSelectedFiles()
        {
            
            CreatePopUp_Export(lstBoxPictures.SelectedItems.Count);
            ShowPopup();

            CreateSaveImageTimer();
            StartExportTimer();
        }

        /// <summary>
        /// Works from a copied list of the selection, because removing items from
        /// locAlbPicCollection also changes SelectedItems. Each video's path and its thumbnail path
        /// are deleted in one batch.
        /// </summary>
        private void DeleteSelectedFiles()
        {
            List<PrivVideo> alSelectedPictures = GetSelectedItemsList();
            List<string> alSelectedPath = new List<string>();
            foreach (PrivVideo picture in alSelectedPictures)
            {
                alSelectedPath.Add(picture.VideoPath);
                alSelectedPath.Add(picture.ThumbPath);
                locAlbPicCollection.Remove(picture);
            }
            IsolatedStorageHelper.DeleteVideoFiles(alSelectedPath);
        }
       
        /// <summary>
        /// Takes a snapshot of the current multi-selection as PrivVideo items; any item that is not
        /// a PrivVideo becomes null.
        /// </summary>
        private List<PrivVideo> GetSelectedItemsList()
        {
            List<PrivVideo> alSelectedPictures = new List<PrivVideo>();
            for (int nIdx = 0; nIdx < lstBoxPictures.SelectedItems.Count; nIdx++)
            {
                alSelectedPictures.Add(lstBoxPictures.SelectedItems[nIdx] as PrivVideo); 
            }
            return alSelectedPictures;
        }

        #endregion
        #region Common ApplicationBar Stuff

        /// <summary>
        /// Ignored while the image viewer is open. A trial user whose album is at or above the
        /// trial limit is offered the store page; anyone else goes on to pick media from the
        /// phone's albums.
        /// </summary>
        private void ApplicationBarIconButtonAdd_Click(object sender, EventArgs e)
        {
            if (!popupImageViewer.IsOpen)
            {
                if (App.Current is App && ((App)App.Current).IsTrial && locAlbPicCollection.Count >= ((App)App.Current).TrialPhotoLimitCount)
                {
                    MessageBoxResult oResult = MessageBox.Show(sTrialMessageForAddPic, "Trial Mode Limitation " + ((App)App.Current).TrialPhotoLimitCount + " Pics:", MessageBoxButton.OKCancel);
                    if (oResult == MessageBoxResult.OK)
                    {
                        LaunchAppInMarketPlace();
                    }
                }
                else
                {
                    Navigation.GoToPage(this, ApplicationPages.PhoneAlbumList);
                }
            }
        }

        private void LaunchAppInMarketPlace()
        {
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentIdentifier = "YOUR_MARKETPLACE_APP_ID";
            marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
            marketplaceDetailTask.Show();
        }

        private void ApplicationBarIconButtonCamera_Click(object sender, EventArgs e)
        {
            Navigation.GoToPage(this, ApplicationPages.CustomMediaPlayerAndMediaCapture);
        }

        private void LaunchCameraTask()
        {
        }

        /// <summary>
        /// The selection is cleared while still in single mode, so no leftover selection becomes
        /// part of the edit selection; the view handler sees zero items and does nothing. Handlers
        /// are then swapped so that taps toggle selection instead of playing video.
        /// </summary>
        private void ApplicationBarMenuItemEdit_Click(object sender, EventArgs e)
        {
            //reset
            lstBoxPictures.SelectedIndex = -1;

            lstBoxPictures.SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
            this.ApplicationBar.IsVisible = false;
            grdSubAppBar.Visibility = System.Windows.Visibility.Visible;
            this.PageTitle.Text = sEditPageTitle;
            ListBox_SetNewStyle("EditVideoListBoxItemStyle");
            lstBoxPictures.SelectionChanged -= new SelectionChangedEventHandler(lstBoxPictures_SelectionChangedImageView);
            lstBoxPictures.SelectionChanged += new SelectionChangedEventHandler(lstBoxPictures_SelectionChangedForEdit);
        }
        private void ApplicationBarMenuItemExport_Click(object sender, EventArgs e)
        {
            MessageBox.Show("We are currently working on this feature.\n Update will be coming very soon !!!");
        }
        #endregion
        #region Edit Stuff
        /// <summary>
        /// Leaves edit mode. The selection is cleared before the handlers are swapped, so the edit
        /// handler runs one last time and disables the delete button.
        /// </summary>
        private void btnEditCancel_Click(object sender, RoutedEventArgs e)
        {
            this.ApplicationBar.IsVisible = true;
            if (IsExportSelected)
            {
                btnDelete.Content = "delete";
            }
            grdSubAppBar.Visibility = System.Windows.Visibility.Collapsed;
            this.PageTitle.Text = sPageTitle;
            lstBoxPictures.SelectedIndex = -1;
            lstBoxPictures.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            ListBox_SetNewStyle("DisplayPrivateAlbumNormalStyle");
            lstBoxPictures.SelectionChanged -= new SelectionChangedEventHandler(lstBoxPictures_SelectionChangedForEdit);
            lstBoxPictures.SelectionChanged += new SelectionChangedEventHandler(lstBoxPictures_SelectionChangedImageView);
        }

        /// <summary>
        /// One button serves two actions: export when IsExportSelected is set, otherwise delete
        /// followed by a return to viewing mode.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (IsExportSelected)
            {
                ExportSelectedFiles();
                // The cancel button stays disabled while the export runs; ResetPageSettting
                // enables it again.
                btnMainCancel.IsEnabled = false;
            }
            else
            {
                DeleteSelectedFiles();
                ResetPageSettting();
            }
        }

        /// <summary>
        /// Returns the page to viewing mode like btnEditCancel_Click, and also clears the export
        /// state and restores the delete button's label and the cancel button.
        /// </summary>
        private void ResetPageSettting()
        {
            btnDelete.Content = "delete";
            IsExportSelected = false;
            btnMainCancel.IsEnabled = true;
            this.ApplicationBar.IsVisible = true;
            grdSubAppBar.Visibility = System.Windows.Visibility.Collapsed;
            this.PageTitle.Text = sPageTitle;
            lstBoxPictures.SelectedIndex = -1;
            lstBoxPictures.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            ListBox_SetNewStyle("DisplayPrivateAlbumNormalStyle");
            lstBoxPictures.SelectionChanged -= new SelectionChangedEventHandler(lstBoxPictures_SelectionChangedForEdit);
            lstBoxPictures.SelectionChanged += new SelectionChangedEventHandler(lstBoxPictures_SelectionChangedImageView);
        }

        
        /// <summary>
        /// Delete is only possible while at least one item is selected.
        /// </summary>
        private void lstBoxPictures_SelectionChangedForEdit(object sender, SelectionChangedEventArgs e)
        {
            if (lstBoxPictures.SelectedItems.Count > 0)
            {
                btnDelete.IsEnabled = true;
            }
            else
            {
                btnDelete.IsEnabled = false;
            }
        }
        /// <summary>
        /// Plays the tapped video from app data through the system player, using a relative path
        /// inside isolated storage. The selection is then reset so the same item can be tapped
        /// again. That reset fires this handler again, but with no item selected it does nothing.
        /// </summary>
        private void lstBoxPictures_SelectionChangedImageView(object sender, SelectionChangedEventArgs e)
        {
            if (lstBoxPictures.SelectedItems.Count > 0)
            {
                //launch media player
                MediaPlayerLauncher mediaPlayerLauncher = new MediaPlayerLauncher();
                mediaPlayerLauncher.Location=MediaLocationType.Data;
                mediaPlayerLauncher.Controls = MediaPlaybackControls.All;
                mediaPlayerLauncher.Media = new Uri(locAlbPicCollection[lstBoxPictures.SelectedIndex].VideoPath,UriKind.Relative);
                mediaPlayerLauncher.Show();
                lstBoxPictures.SelectedIndex = -1;
                IsMediaPlayerLaunched = true;
            }

        }
        #endregion
        #region image viewer
        /// <summary>
        /// Records which image to show, then opens the viewer.
        /// </summary>
        private void SetUpPopup(int nSelectedIdx)
        {
            nCurrentDisplayImageIdx = nSelectedIdx;
            
            EnablePopup();
        }

        /// <summary>
        /// Hides the app bar visually and reuses its first two buttons as back and next while the
        /// viewer is open. It also hides the system tray, allows landscape and listens for
        /// orientation changes to resize the popup.
        /// </summary>
        private void EnablePopup()
        {
            this.ApplicationBar.Opacity = 0.0;
            this.ApplicationBar.IsMenuEnabled = false;
            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).IconUri = new Uri("/icons/appbar.back.rest.png", UriKind.Relative);
            (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).IconUri = new Uri("/icons/appbar.next.rest.png", UriKind.Relative);

            SystemTray.IsVisible = false;
            popupImageViewer.IsOpen = true;
            SetOrientation_PortraitOrLandscape();
            this.OrientationChanged += new EventHandler<OrientationChangedEventArgs>(DisplayMedia_PrivateAlbum_OrientationChanged);
        }
        /// <summary>
        /// Reverses EnablePopup: it restores the add and camera icons, drops the shown image,
        /// closes the popup and locks the page back to portrait.
        /// </summary>
        private void DisablePopup()
        {
            this.ApplicationBar.Opacity = 1.0;
            this.ApplicationBar.IsMenuEnabled = true;
            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).IconUri = new Uri("/icons/appbar.add.rest.png", UriKind.Relative);
            (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).IconUri = new Uri("/icons/appbar.feature.camera.rest.png", UriKind.Relative);
            
            ImageViewerFromPopUp.Source = null;
            SystemTray.IsVisible = true;
            popupImageViewer.IsOpen = false;
            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).IsEnabled = true;
            (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).IsEnabled = true;
            lstBoxPictures.SelectedIndex = -1;
            SetOrientation_Portrait();
        }

        private void SetOrientation_PortraitOrLandscape()
        {
            SupportedOrientations = SupportedPageOrientation.PortraitOrLandscape;
        }
        private void SetOrientation_Portrait()
        {
            SupportedOrientations = SupportedPageOrientation.Portrait;
        }

        private void DisplayMedia_PrivateAlbum_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            // Orientation is matched by enum name, so every landscape value takes the else branch.
            if (e.Orientation.ToString() == "PortraitUp" || e.Orientation.ToString() == "PortraitDown")
            {
                object oWidthPortrait = Resources["PopupWidth_Portrait"];
                object oHeightPortrait = Resources["PopupHeight_Portrait"];

                if (oWidthPortrait != null)
                {
                    // Page resources are unboxed as double and each size is applied only when its
                    // key gave a value.
                    popupImageViewer.Width = (double)oWidthPortrait;
                }

                if (oHeightPortrait != null)
                {
                    popupImageViewer.Height = (double)oHeightPortrait;
                }

            }
            else // landscape
            {
                object oWidthLandscape = Resources["PopupWidth_Landscape"];
                object oHeightLandscape = Resources["PopupHeight_Landscape"];

                if (oWidthLandscape != null)
                {
                    popupImageViewer.Width = (double)oWidthLandscape;
                }

                if (oHeightLandscape != null)
                {
                    popupImageViewer.Height = (double)oHeightLandscape;
                }
            }
        }
        #endregion
        #region Export stuff
        /// <summary>
        /// Only builds the timer, with a 300 ms tick; StartExportTimer starts it.
        /// </summary>
        private void CreateSaveImageTimer()
        {
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(300);
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// Ends the export once the progress index reaches the selection count: it hides the popup,
        /// stops the timer and returns the page to viewing mode. Until then it refreshes the
        /// progress text.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            //call garbage collector 
            GC.Collect();
            if (nExportSelectedImageIdx >= lstBoxPictures.SelectedItems.Count)
            {
                Stop();
                ResetPageSettting();
            }
            else
            {
                // The text is built by concatenation, e.g. "Saving... 2/5"; string.Format only
                // returns it unchanged.
                currentSavedProgress.Text = string.Format("Saving... " + nExportSelectedImageIdx + "/" + lstBoxPictures.SelectedItems.Count);
            }
        }
        /// <summary>
        /// Progress restarts from zero on every export.
        /// </summary>
        private void StartExportTimer()
        {
            nExportSelectedImageIdx = 0;
            timer.Start();
        }

        /// <summary>
        /// Needs both the popup and the timer to exist, so it is only valid after an export has
        /// started.
        /// </summary>
        public void Stop()
        {
            HidePopup();
            StopTimer();
        }

        private void StopTimer()
        {
            timer.Stop();
        }

        /// <summary>
        /// The popup is built only once. Later calls only reset its text to zero of the new total
        /// and keep the existing layout.
        /// </summary>
        private void CreatePopUp_Export(int nTotalSelected)
        {
            if (popup != null)
            {
                currentSavedProgress.Text = string.Format("Saving... 0/" + nTotalSelected);
                return;
            }
            popup = new Popup();

            double fTextFontSize = (double)(Application.Current.Resources["PhoneFontSizeSmall"]);
            Brush oFontBrush = (Brush)(Application.Current.Resources["PhoneForegroundBrush"]);
            
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            stackPanel.Background = (Brush)Application.Current.Resources["PhoneAccentBrush"];
            // A full-width horizontal accent bar, moved 700 units down from the popup's origin.
            stackPanel.Width = 480;
            currentSavedProgress = new TextBlock();
            currentSavedProgress.Text = string.Format("Saving... 0/" + nTotalSelected);
            currentSavedProgress.FontSize = fTextFontSize;
            currentSavedProgress.Foreground = oFontBrush;
            currentSavedProgress.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            currentSavedProgress.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            stackPanel.Children.Add(currentSavedProgress);
            stackPanel.RenderTransform = new CompositeTransform()
            {
                TranslateY = 700,
                CenterX = 0,
                CenterY = 0
            };
            popup.Child = stackPanel;
        }

        /// <summary>
        /// Requires CreatePopUp_Export to have run, since popup starts out null.
        /// </summary>
        private void ShowPopup()
        {
            popup.IsOpen = true;
        }

        private void HidePopup()
        {
            popup.IsOpen = false;
        }
        #endregion
    }
}
