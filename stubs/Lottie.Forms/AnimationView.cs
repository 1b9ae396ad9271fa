// Stand-in for Lottie.Forms.AnimationView of the Lottie (Com.Airbnb.Xamarin.Forms.Lottie) package.
// Nothing is drawn: playing runs the animation's clock. Play raises OnPlay and sets IsPlaying; when
// the animation's duration has passed, Progress reaches 1 and OnFinish is raised (a looping animation
// goes back to 0 and plays on, without a clock). Pause, or setting IsPlaying to false, stops the
// clock where it is. AutoPlay
// plays as soon as an animation is set. The duration is read from the Lottie file (frames op - ip at
// rate fr) when it is found beside the app, else it is one second.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(string), typeof(AnimationView), default(string),
            propertyChanged: (bindable, oldValue, newValue) => ((AnimationView)bindable).PlayIfAutoPlay());
        public static readonly BindableProperty AutoPlayProperty = BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), false,
            propertyChanged: (bindable, oldValue, newValue) => ((AnimationView)bindable).PlayIfAutoPlay());
        public static readonly BindableProperty LoopProperty = BindableProperty.Create(nameof(Loop), typeof(bool), typeof(AnimationView), false);
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(float), typeof(AnimationView), 0f);
        public static readonly BindableProperty IsPlayingProperty = BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(AnimationView), false,
            propertyChanged: (bindable, oldValue, newValue) => { if (!(bool)newValue) ((AnimationView)bindable).StopClock(); });

        static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(1);
        const int TicksPerAnimation = 10;

        CancellationTokenSource _clock;

        public event EventHandler OnPlay;
        public event EventHandler OnFinish;

        /// <summary>The Lottie file's name.</summary>
        public string Animation
        {
            get => (string)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }

        public bool Loop
        {
            get => (bool)GetValue(LoopProperty);
            set => SetValue(LoopProperty, value);
        }

        /// <summary>How far the animation has run, from 0 to 1.</summary>
        public float Progress
        {
            get => (float)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public bool IsPlaying
        {
            get => (bool)GetValue(IsPlayingProperty);
            set => SetValue(IsPlayingProperty, value);
        }

        public void Play()
        {
            StopClock();
            if (Progress >= 1f)
                Progress = 0f;

            var clock = _clock = new CancellationTokenSource();
            IsPlaying = true;
            OnPlay?.Invoke(this, EventArgs.Empty);
            RunAsync(clock.Token);
        }

        public void Pause()
        {
            IsPlaying = false;
        }

        async void RunAsync(CancellationToken token)
        {
            var step = TimeSpan.FromTicks(Duration(Animation).Ticks / TicksPerAnimation);
            while (true)
            {
                await Task.Delay(step);
                if (token.IsCancellationRequested)
                    return;

                Progress = Math.Min(1f, Progress + 1f / TicksPerAnimation);
                if (Progress < 1f)
                    continue;

                if (Loop)
                {
                    // Nothing is drawn, so a looping animation keeps playing without its clock (a
                    // clock that never stops would keep the main thread busy for good).
                    Progress = 0f;
                    return;
                }

                _clock = null;
                IsPlaying = false;
                OnFinish?.Invoke(this, EventArgs.Empty);
                return;
            }
        }

        void StopClock()
        {
            _clock?.Cancel();
            _clock = null;
        }

        void PlayIfAutoPlay()
        {
            if (AutoPlay && !string.IsNullOrEmpty(Animation) && !IsPlaying)
                Play();
        }

        static TimeSpan Duration(string animation)
        {
            try
            {
                var path = Path.Combine(AppContext.BaseDirectory, animation ?? "");
                if (!File.Exists(path))
                    path = Path.Combine(AppContext.BaseDirectory, "Assets", animation ?? "");
                if (!File.Exists(path))
                    return DefaultDuration;

                using var document = JsonDocument.Parse(File.ReadAllText(path));
                var root = document.RootElement;
                var frames = root.GetProperty("op").GetDouble() - root.GetProperty("ip").GetDouble();
                var rate = root.GetProperty("fr").GetDouble();
                return frames > 0 && rate > 0 ? TimeSpan.FromSeconds(frames / rate) : DefaultDuration;
            }
            catch (Exception ex) when (ex is JsonException || ex is IOException || ex is KeyNotFoundException || ex is InvalidOperationException)
            {
                return DefaultDuration;
            }
        }
    }
}
