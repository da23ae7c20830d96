/*
 * Extension methods let any phone page move to another app page by naming it with an
 * ApplicationPages value instead of a hard-coded address. Each overload maps the value through a
 * switch to a relative XAML URI and hands it to the calling page's NavigationService. The second
 * overload adds one query argument named path for the target page to read. Both overloads and the
 * enum must stay in step when pages are added or moved.
 */
using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Private_Video
{
    public static class Navigation
    {
        /// <summary>
        /// Called as page.GoToPage(ApplicationPages.X); a value matching no case navigates nowhere,
        /// since the switch has no default branch.
        /// </summary>
        public static void GoToPage(this PhoneApplicationPage phoneApplicationPage, ApplicationPages applicationPage)
        {
            switch (applicationPage)
            {
                case ApplicationPages.LockScreen:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/LockScreenMainPage.xaml", UriKind.Relative));
                    break;
                case ApplicationPages.AddNewAlbum:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/AddNewAlbumPage.xaml", UriKind.Relative));
                    break;
                case ApplicationPages.PrivateVideoAlbumsLists:
                    // Unlike most targets, this page sits at the app root rather than under
                    // /Pages/.
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/PrivateVideoMainPage.xaml", UriKind.Relative));
                    break;
                case ApplicationPages.PrivateVideoAlbumContentDisplay:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/DisplayMedia_PrivateAlbumPage.xaml", UriKind.Relative));
                    break;
                case ApplicationPages.PhoneAlbumList:
                    // This target also sits at the app root, so its URI has no /Pages/ prefix.
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/AlbumSelectionFromMedLib.xaml", UriKind.Relative));
                    break;
                case ApplicationPages.PhoneAlbumContentDisplay:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/DisplayMedia_PhoneAlbumPage.xaml", UriKind.Relative));
                    break;
                case ApplicationPages.ApplicationSetting:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/ApplicationSettingPagePage.xaml", UriKind.Relative));
                    break;
                case ApplicationPages.CustomMediaPlayerAndMediaCapture:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/CustomMediaPlayer.xaml", UriKind.Relative));
                    break;
            }
        }

        /// <summary>
        /// The parameter is appended exactly as given after path=, so passing "Holiday" with
        /// AddNewAlbum yields "/Pages/AddNewAlbumPage.xaml?path=Holiday". This switch has seven
        /// cases, so CustomMediaPlayerAndMediaCapture matches none and no navigation happens for
        /// it.
        /// </summary>
        public static void GoToPage(this PhoneApplicationPage phoneApplicationPage, ApplicationPages applicationPage, string parameter)
        {
            switch (applicationPage)
            {
                case ApplicationPages.LockScreen:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/LockScreenMainPage.xaml?path=" + parameter, UriKind.Relative));
                    break;
                case ApplicationPages.AddNewAlbum:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/AddNewAlbumPage.xaml?path=" + parameter, UriKind.Relative));
                    break;
                case ApplicationPages.PrivateVideoAlbumsLists:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/PrivateVideoMainPage.xaml?path=" + parameter, UriKind.Relative));
                    break;
                case ApplicationPages.PrivateVideoAlbumContentDisplay:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/DisplayMedia_PrivateAlbumPage.xaml?path=" + parameter, UriKind.Relative));
                    break;
                case ApplicationPages.PhoneAlbumList:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/AlbumSelectionFromMedLib.xaml?path=" + parameter, UriKind.Relative));
                    break;
                case ApplicationPages.PhoneAlbumContentDisplay:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/DisplayMedia_PhoneAlbumPage.xaml?path=" + parameter, UriKind.Relative));
                    break;
                case ApplicationPages.ApplicationSetting:
                    phoneApplicationPage.NavigationService.Navigate(new Uri("/Pages/ApplicationSettingPagePage.xaml?path=" + parameter, UriKind.Relative));
                    break;
            }
        }
    }

    /// <summary>
    /// Declaration order fixes the underlying values, from 0 for LockScreen to 7 for
    /// CustomMediaPlayerAndMediaCapture. In this file the values serve only as switch keys that
    /// choose a page URI.
    /// </summary>
    public enum ApplicationPages
    {
        LockScreen,
        AddNewAlbum,
        PrivateVideoAlbumsLists,
        PrivateVideoAlbumContentDisplay,
        PhoneAlbumList,
        PhoneAlbumContentDisplay,
        ApplicationSetting,
        CustomMediaPlayerAndMediaCapture
    }
}
