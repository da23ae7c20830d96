using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Private_Video.Resources;

namespace Private_Video
{
    /// <summary>
    /// Records a video from the phone's default camera into the open album.
    /// </summary>
    public partial class CustomMediaPlayer : PhoneApplicationPage
    {
        private CaptureSource captureSource;
        // Set only while a recording is under way.
        private FileSink fileSink;

        public CustomMediaPlayer()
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

            captureSource = new CaptureSource();
            captureSource.VideoCaptureDevice = CaptureDeviceConfiguration.GetDefaultVideoCaptureDevice();
            captureSource.AudioCaptureDevice = CaptureDeviceConfiguration.GetDefaultAudioCaptureDevice();
            if (captureSource.VideoCaptureDevice != null)
            {
                VideoBrush viewfinderBrush = new VideoBrush();
                viewfinderBrush.SetSource(captureSource);
                viewfinderRectangle.Fill = viewfinderBrush;
                captureSource.Start();
            }
            SetButtons();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // Stopping the source ends a recording that is under way, so its file is complete.
            if (captureSource != null && captureSource.State == CaptureState.Started)
            {
                captureSource.Stop();
            }
            if (fileSink != null)
            {
                fileSink.CaptureSource = null;
                fileSink = null;
            }
            captureSource = null;
        }

        private void SetButtons()
        {
            App app = Application.Current as App;
            bool canCapture = captureSource != null && captureSource.VideoCaptureDevice != null;
            // In trial, an album holds at most TrialPhotoLimitCount files, as the add button allows.
            bool isTrialLimitReached = app.IsTrial && IsolatedStorageHelper.GetFileNames(app.CurrSelectedVideoAlbum + "*.*").Length >= app.TrialPhotoLimitCount;

            btnRecord.IsEnabled = canCapture && fileSink == null && !isTrialLimitReached;
            btnStop.IsEnabled = canCapture && fileSink != null;
        }

        private void btnRecord_Click(object sender, RoutedEventArgs e)
        {
            // A FileSink is attached only while the source is stopped. The name, from the time the
            // recording starts, sorts after the album's older files.
            captureSource.Stop();
            fileSink = new FileSink();
            fileSink.CaptureSource = captureSource;
            fileSink.IsolatedStorageFileName = (Application.Current as App).CurrSelectedVideoAlbum + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".mp4";
            captureSource.Start();

            SetButtons();
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            // Stopping the source ends the file; the viewfinder starts again without the sink.
            captureSource.Stop();
            fileSink.CaptureSource = null;
            fileSink = null;
            captureSource.Start();

            SetButtons();
        }
    }
}
