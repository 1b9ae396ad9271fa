/*
 * Tracks playback of Source as a play/pause flag and an elapsed-seconds counter that a one-second
 * timer advances while playing. The counter is shown as mm:ss text (TimeElapsed, TimeDuration) and
 * as a fraction on the subclass's MediaProgressionBar. Play and Pause reach it through the
 * commands set up in the constructor. SetElapsed is the single place that updates the counter and
 * both displays. Changing Source or disposing the control stops the timer, and a Source change
 * also resets the counter.
 */
using System;
using Plugin.MediaManager.Abstractions.Enums;
using Xamarin.Forms;
using VideoView = Plugin.MediaManager.Forms.VideoView;

namespace Bill.Controls.Media
{
    /// <summary>
    /// Base of the product sheet's players (sound, video): plays Source, showing the elapsed time
    /// and the duration (MaxDurationSeconds) as text and on MediaProgressionBar, with play and
    /// pause commands. Changing Source stops the current play and starts again from zero.
    /// </summary>
    public abstract class MediaControl : ContentView, IDisposable
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(MediaControl), propertyChanged: OnSourceChanged);
        public static readonly BindableProperty MaxDurationSecondsProperty = BindableProperty.Create(nameof(MaxDurationSeconds), typeof(int), typeof(MediaControl), 0, propertyChanged: OnMaxDurationChanged);

        private bool _isPlaying;
        private int _elapsedSeconds;
        /// <summary>
        /// Play-run number. Play takes a new one and Pause bumps it, so a timer from an earlier run
        /// sees a mismatch on its next tick and stops. Without it, a quick pause then play would
        /// leave two timers counting.
        /// </summary>
        private int _playId;

        protected MediaControl()
        {
            PlayCommand = new Command(Play);
            PauseCommand = new Command(Pause);
        }

        public abstract MediaFileType MediaType { get; }
        public abstract VideoView VideoView { get; }
        public abstract ProgressBar MediaProgressionBar { get; }

        public Command PlayCommand { get; }
        public Command PauseCommand { get; }

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public int MaxDurationSeconds
        {
            get => (int)GetValue(MaxDurationSecondsProperty);
            set => SetValue(MaxDurationSecondsProperty, value);
        }

        /// <summary>
        /// Nothing is fetched ahead of playing, so the control is never loading.
        /// </summary>
        public bool IsLoading => false;

        public bool IsPlaying
        {
            get => _isPlaying;
            private set { _isPlaying = value; OnPropertyChanged(); }
        }

        public string TimeElapsed => Format(_elapsedSeconds);
        public string TimeDuration => Format(MaxDurationSeconds);

        /// <summary>
        /// Negative input is shown as zero; for example, 75 seconds becomes "01:15".
        /// </summary>
        private static string Format(int seconds) => TimeSpan.FromSeconds(Math.Max(0, seconds)).ToString(@"mm\:ss");

        private void Play()
        {
            if (string.IsNullOrEmpty(Source) || IsPlaying)
            {
                return;
            }

            // Playing again after the end was reached restarts from zero. When MaxDurationSeconds
            // is 0 there is no end, and counting goes on until Pause.
            if (MaxDurationSeconds > 0 && _elapsedSeconds >= MaxDurationSeconds)
            {
                SetElapsed(0);
            }

            IsPlaying = true;
            var playId = ++_playId;
            // Device.StartTimer keeps ticking while the callback returns true and stops on false.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (playId != _playId || !IsPlaying)
                {
                    return false;
                }

                SetElapsed(_elapsedSeconds + 1);
                if (MaxDurationSeconds > 0 && _elapsedSeconds >= MaxDurationSeconds)
                {
                    IsPlaying = false;
                    return false;
                }

                return true;
            });
        }

        private void Pause()
        {
            _playId++;
            IsPlaying = false;
        }

        private void SetElapsed(int seconds)
        {
            _elapsedSeconds = seconds;
            OnPropertyChanged(nameof(TimeElapsed));
            if (MediaProgressionBar != null)
            {
                // For example, 30 of 120 seconds gives 0.25. The value is capped at 1, and it
                // stays 0 while the duration is unknown.
                MediaProgressionBar.Progress = MaxDurationSeconds > 0 ? Math.Min(1d, (double)seconds / MaxDurationSeconds) : 0d;
            }
        }

        private static void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MediaControl)bindable;
            // Pausing first stops the old timer, so it does not count on for the new source.
            control.Pause();
            control.SetElapsed(0);
        }

        private static void OnMaxDurationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MediaControl)bindable;
            control.OnPropertyChanged(nameof(TimeDuration));
            // Re-applies the current count so the bar is recomputed against the new duration.
            control.SetElapsed(control._elapsedSeconds);
        }

        public virtual void Dispose()
        {
            // Bumping the play id ends any running timer on its next tick.
            Pause();
        }
    }
}
