/*
 * Lists the private video albums, stored as folders under the app's album root in isolated
 * storage, and lets the user open, add, edit and delete them. Each navigation to the page rebuilds
 * localMediaObCollection from those folders and binds it to the list box, unless the app was just
 * reactivated, in which case it goes to the lock screen instead. The first listing after launch
 * also advances a review-prompt countdown kept in application settings. Edit mode detaches
 * selection, restyles the items and wires each delete button to remove an album from both the
 * collection and storage.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.IO;
using Microsoft.Phone.Tasks;
using Private_Video.Resources;

using Microsoft.Phone.Shell;
using System.Linq;
using System.Windows.Media;

namespace Private_Video
{
    public partial class AlbumSelectionFromLocalMedia : PhoneApplicationPage
    {
        private const string sTrialMessageForAddAlbum = "Thanks For using Private Photo trial application!!!\nWe hope you liked our app. To continue adding more albums you need to purchase this App. \nTo purchase now press 'OK' button, to purchase later press 'Cancel' button.";
        private const string sReviewTaskMessage = "We hope you are enjoying our App!!! We would appreciate your reviews on this App to help us improve this app. Press 'OK' to review now or press 'Cancel' to review later. You can also select review from setting page to log reviews about appliation later.\n Thanks!!!";

        /// <summary>
        /// List box indexes map directly onto this collection, so selection and deletion rely on it
        /// staying the bound source; each refresh replaces it with a new instance.
        /// </summary>
        ObservableCollection<VideoAlbum> localMediaObCollection = new ObservableCollection<VideoAlbum>();

        public bool IsNevigateFromHome { get; set; }
        // Constructor
        public AlbumSelectionFromLocalMedia()
        {
            InitializeComponent();

            // Kept as a separate subscription so edit mode can detach it and btnEditDone_Click can
            // attach it again; while it is detached, tapping a tile does not open the album.
            this.lstBoxLocalGallary.SelectionChanged += new SelectionChangedEventHandler(this.lstBoxLocalGallary_SelectionChanged);
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The reactivation flag is cleared here so only this one navigation is diverted to the
            // lock screen; later arrivals list albums normally.
            if ((Application.Current as App).IsAppReActivated)
            {
                Navigation.GoToPage(this, ApplicationPages.LockScreen);
                (Application.Current as App).IsAppReActivated = false;
                return;
            }

            GetPrivVidAlbumsInfo();
        }

        /// <summary>
        /// e.Cancel is left unset, so the back key still navigates away.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
        }




        #region Methods

        /// <summary>
        /// Each subfolder of the root becomes one VideoAlbum whose count is the number of files
        /// directly inside it; folders such as Thumb are not counted. Example: root/Trip holding
        /// a.mp4, b.mp4 and a Thumb folder gives Name "Trip" and VideoCount 2. The root is created
        /// first, so the first run lists an empty root.
        /// </summary>
        private void GetPrivVidAlbumsInfo()
        {
            localMediaObCollection = new ObservableCollection<VideoAlbum>();

            using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!iso.DirectoryExists((Application.Current as App).PrivateVideoAlbumRoot))
                {
                    IsolatedStorageHelper.CreateDirectory((Application.Current as App).PrivateVideoAlbumRoot);
                }

                // The pattern returns bare folder names, so the root is prefixed again when
                // counting files.
                string[] sDirectories = iso.GetDirectoryNames((Application.Current as App).PrivateVideoAlbumRoot + "/*");
                for (int i = 0; i < sDirectories.Count(); i++)
                {
                    string dir = sDirectories[i];
                    var iCountOfFiles = iso.GetFileNames((Application.Current as App).PrivateVideoAlbumRoot + "/" + dir + "/*").Count();

                    if (iCountOfFiles >= 0)
                    {
                        localMediaObCollection.Add(new VideoAlbum()
                        {
                            Name = dir,
                            VideoCount = iCountOfFiles
                        });
                    }
                }

                this.lstBoxLocalGallary.ItemsSource = localMediaObCollection;
            }

            // PromptForReviewIfRequired clears IsAppLaunched, so returning to this page later in
            // the same session does not advance the countdown again.
            if ((Application.Current as App).IsAppLaunched)
            {
                PromptForReviewIfRequired();
            }
        }

        /// <summary>
        /// The first run stores the review flag as false and the counter as ReviewCounterResetValue
        /// without prompting. Later, a positive counter drops by one; at zero or below it is reset
        /// and the dialog shown, and OK records the app as reviewed, which stops all future
        /// prompts. With a reset value of 3, launches store 3, 2, 1, 0 and the fifth prompts.
        /// </summary>
        private void PromptForReviewIfRequired()
        {
            (Application.Current as App).IsAppLaunched = false;
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;

            bool isReviewed = false;
            if (settings.TryGetValue<bool>("IsAppReviewd", out isReviewed))
            {
                if (isReviewed)
                {
                    // App is already Reviewed, opt out from review.
                    return;
                }
                int reviewCounter;
                if (settings.TryGetValue<int>("PromptReviewCounter", out reviewCounter))
                {
                    if (reviewCounter <= 0)
                    {
                        // Show review dialog
                        // Reset counter
                        settings["PromptReviewCounter"] = (Application.Current as App).ReviewCounterResetValue;
                        MessageBoxResult result = MessageBox.Show(sReviewTaskMessage, "Review Private Photo:", MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            // The flag is set before the review page opens, so the app counts as
                            // reviewed even if nothing is posted there.
                            settings["IsAppReviewd"] = true;
                            launchReview();
                        }
                    }
                    else
                    {
                        settings["PromptReviewCounter"] = --reviewCounter;
                    }
                }
            }
            else
            {
                settings["IsAppReviewd"] = false;
                settings["PromptReviewCounter"] = (Application.Current as App).ReviewCounterResetValue;
            }
        }

        private void launchReview()
        {
            MarketplaceReviewTask mrt = new MarketplaceReviewTask();
            mrt.Show();
        }

        private void GetAlbumThumb(string path)
        {
            using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var dir = iso.GetFileNames(path + "*");
            }
        }

        /// <summary>
        /// Restyles every item container with a style looked up by key in the application
        /// resources; an unknown key changes nothing. ApplyTemplate builds the new visual tree at
        /// once, which the edit style needs so its delete button can be found and wired.
        /// </summary>
        private void ListBox_SetNewStyle(string sStyle)
        {
            ListBoxItem lbi;                                // ListBoxItem to be styled

            Style s = Application.Current.Resources[sStyle] as Style;      // Get the style to be applied

            if (s != null)
            {
                for (int i = 0; i < lstBoxLocalGallary.Items.Count; i++)    // For each item in the ListBox
                {
                    lbi = (ListBoxItem)this.lstBoxLocalGallary.ItemContainerGenerator.ContainerFromIndex(i);    // Get the ListBoxItem
                    lbi.Style = s;                                   // Set the Style         
                    lbi.ApplyTemplate();                             // Reload the template with the new Style

                    if(sStyle == "TransparentTileEditListboxItemStyle")
                    {
                        AddEventsToTemplatedChild(lbi);
                    }
                }
            }
        }

        private void AddEventsToTemplatedChild(ListBoxItem lbi)
        {
            lbi.ApplyTemplate();
            Grid parGrid = VisualTreeHelper.GetChild(lbi, 0) as Grid;

            Button btnDelete = parGrid.FindName("btnDelete") as Button;
            btnDelete.Click += btnDeleteAlbum_Click;
        }

        /// <summary>
        /// Removes the first album with this name from the bound collection, which updates the list
        /// at once, then deletes its folder. The loop breaks straight after Remove because
        /// enumerating an ObservableCollection after it changes throws.
        /// </summary>
        private void RemoveAlbum(string sAlb)
        {
            foreach (VideoAlbum album in localMediaObCollection)
            {
                if (album.Name == sAlb)
                {
                    localMediaObCollection.Remove(album);
                    break;
                }
            }

            IsolatedStorageHelper.DeleteVideoAlbum(sAlb);
        }
        #endregion

        #region Controls Events
        /// <summary>
        /// Local collection lstbox item click. For Navigating to selected album content.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lstBoxLocalGallary_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; that change must not navigate.
            if (lstBoxLocalGallary.SelectedIndex >= 0)
            {
                // The album path, root + "/" + name + "/", is stored both in page state under
                // CurrentSelectedLocalAlbumPath and in App.CurrSelectedVideoAlbum before
                // navigating.
                PhoneApplicationService.Current.State["CurrentSelectedLocalAlbumPath"] = localMediaObCollection[lstBoxLocalGallary.SelectedIndex].Path;
                (Application.Current as App).CurrSelectedVideoAlbum = localMediaObCollection[lstBoxLocalGallary.SelectedIndex].Path;
                Navigation.GoToPage(this, ApplicationPages.PrivateVideoAlbumContentDisplay);
            }
        }

        /// <summary>
        /// Create/Add new album
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddAlbumApplicationBarIcon_Click(object sender, EventArgs e)
        {
            // Only trial mode limits albums: with a TrialAlbumLimitCount of 2 and two albums
            // listed, the limit dialog appears instead of the add page, and OK opens the store
            // listing.
            if((Application.Current as App).IsTrial)
            {
                if ((Application.Current as App).IsTrial && localMediaObCollection.Count >= (Application.Current as App).TrialAlbumLimitCount)
                {
                    // Show message.
                    MessageBoxResult result = MessageBox.Show(sTrialMessageForAddAlbum, "Trial Mode Limit " + (Application.Current as App).TrialAlbumLimitCount + " albums:", MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        LaunchAppInMarketPlace();
                    }
                }
                else
                {
                    // Navigate to Add new album page.
                    Navigation.GoToPage(this, ApplicationPages.AddNewAlbum);
                }   
            }
            else
            {
                // Navigate to Add new album page.
                Navigation.GoToPage(this, ApplicationPages.AddNewAlbum);
            }


        }

        private void LaunchAppInMarketPlace()
        {
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentIdentifier = "00000000-0000-0000-0000-000000000000"; //Paid app ID 
            marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
            marketplaceDetailTask.Show();
        }

        /// <summary>
        /// Selection is detached before restyling so tapping a tile in edit mode only offers
        /// deletion, and the secondary bar replaces the application bar.
        /// </summary>
        private void EditAlbumsIconButton_Click(object sender, EventArgs e)
        {
            this.lstBoxLocalGallary.SelectionChanged -= new SelectionChangedEventHandler(this.lstBoxLocalGallary_SelectionChanged);
            ListBox_SetNewStyle("TransparentTileEditListboxItemStyle");
            grdSubAppBar.Visibility = Visibility.Visible;
            this.ApplicationBar.IsVisible = false;
        }

        private void btnEditDone_Click(object sender, RoutedEventArgs e)
        {
            ListBox_SetNewStyle("TransparentTileListboxItemStyle");
            this.lstBoxLocalGallary.SelectionChanged += new SelectionChangedEventHandler(this.lstBoxLocalGallary_SelectionChanged);
            grdSubAppBar.Visibility = Visibility.Collapsed;
            this.ApplicationBar.IsVisible = true;
        }

        /// <summary>
        /// The album name comes from the Title text block found through the button's parent Grid,
        /// so the edit template must keep both names. Upper-casing applies only to the prompt;
        /// RemoveAlbum gets the stored name.
        /// </summary>
        private void btnDeleteAlbum_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            Grid grd = btn.Parent as Grid;
            TextBlock txt = grd.FindName("Title") as TextBlock;


            MessageBoxResult result = MessageBox.Show("Album: '" + txt.Text.ToUpper() + "'", "Confirm Delete", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                RemoveAlbum(txt.Text);
            }
        }

        private void SettingApplicationBarIcon_Click(object sender, EventArgs e)
        {
            Navigation.GoToPage(this, ApplicationPages.ApplicationSetting);
        }
        #endregion
    }
}
