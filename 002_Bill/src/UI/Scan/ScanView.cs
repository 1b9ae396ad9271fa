/*
 * Takes barcodes from the camera or from typed input and hands them to a listener. ReportScan
 * drops a camera code unless IsCameraActive, CanScan and IsAnalyzing are all true, the value is
 * not empty and Formats allows the format. A typed code goes through SubmitManualInput. Both paths
 * end in Deliver, which turns IsAnalyzing off, writes the value to CodeBarre and calls the
 * listener, so every later read is ignored until something sets IsAnalyzing back on.
 * ManualInputEnabled and ManualInputInProgress decide together whether the manual button or the
 * entry with its OK button is visible. IsCameraActive is a flag that only Dispose and
 * InitializeScanView/Repose change.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Bill.Business.Resources;
using Bill.Utils.Helpers;
using Bill.ViewModels.Scan;
using Xamarin.Forms;
using ZXing;

namespace Bill.UI.Scan
{
    /// <summary>
    /// The barcode scanner: the camera's picture (drawn by the platform), the scanning tips and,
    /// when ManualInputEnabled, a field to type the code instead. A code read by the camera
    /// (ReportScan, called by the platform) or typed is given to ScanResultListener, once per
    /// analysis: IsAnalyzing goes false until the listener turns it on again.
    /// </summary>
    public class ScanView : Grid, IDisposable
    {
        #region Bindable properties

        /// <summary>
        /// Two-way and true by default: analysis starts on, and when Deliver turns it off, that
        /// value flows back to the bound view model.
        /// </summary>
        public static readonly BindableProperty IsAnalyzingProperty = BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ScanView), true, BindingMode.TwoWay);
        /// <summary>
        /// A null or empty list lets ReportScan accept any format.
        /// </summary>
        public static readonly BindableProperty FormatsProperty = BindableProperty.Create(nameof(Formats), typeof(List<BarcodeFormat>), typeof(ScanView));
        /// <summary>
        /// Two-way, so the last delivered code is written back to the binding source.
        /// </summary>
        public static readonly BindableProperty CodeBarreProperty = BindableProperty.Create(nameof(CodeBarre), typeof(string), typeof(ScanView), default(string), BindingMode.TwoWay);
        public static readonly BindableProperty CanScanProperty = BindableProperty.Create(nameof(CanScan), typeof(bool), typeof(ScanView), true);
        /// <summary>
        /// Both manual flags share one callback, so a change to either one refreshes the visibility
        /// of all three manual controls.
        /// </summary>
        public static readonly BindableProperty ManualInputEnabledProperty = BindableProperty.Create(nameof(ManualInputEnabled), typeof(bool), typeof(ScanView), false, propertyChanged: OnManualInputChanged);
        /// <summary>
        /// Two-way: the manual button sets it true and a submit sets it false, and both changes
        /// reach the bound view model.
        /// </summary>
        public static readonly BindableProperty ManualInputInProgressProperty = BindableProperty.Create(nameof(ManualInputInProgress), typeof(bool), typeof(ScanView), false, BindingMode.TwoWay, propertyChanged: OnManualInputChanged);
        public static readonly BindableProperty TipsProperty = BindableProperty.Create(nameof(Tips), typeof(string), typeof(ScanView), default(string));
        public static readonly BindableProperty ManualInputTitleProperty = BindableProperty.Create(nameof(ManualInputTitle), typeof(string), typeof(ScanView), TextResources.Scan_ScanControle_Saisie);
        /// <summary>
        /// The callback shows the close button only while a command is set.
        /// </summary>
        public static readonly BindableProperty CloseCommandProperty = BindableProperty.Create(nameof(CloseCommand), typeof(ICommand), typeof(ScanView), propertyChanged: OnCloseCommandChanged);
        public static readonly BindableProperty ScanResultListenerProperty = BindableProperty.Create(nameof(ScanResultListener), typeof(IScanListener), typeof(ScanView));

        #endregion

        /// <summary>
        /// Kept as fields so that UpdateManualInput and OnCloseCommandChanged can switch their
        /// visibility.
        /// </summary>
        private readonly Entry _manualEntry;
        private readonly Button _manualButton;
        private readonly Button _validateButton;
        private readonly Button _closeButton;

        public ScanView()
        {
            // Four rows: close button, tips (the star row, with the text held at its bottom),
            // manual button, then the entry with its OK button.
            RowSpacing = 8;
            Padding = new Thickness(20);
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Shown only when the screen gives a CloseCommand (the scan modal's cross).
            _closeButton = new Button { Text = TextResources.Commun_PopUp_Annuler, HorizontalOptions = LayoutOptions.End, IsVisible = false };
            // These bindings use the view itself as source, not the inherited BindingContext, so
            // they follow the view's own bindable properties.
            _closeButton.SetBinding(Button.CommandProperty, new Binding(nameof(CloseCommand), source: this));
            Children.Add(_closeButton, 0, 0);

            var tips = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.End };
            tips.SetBinding(Label.TextProperty, new Binding(nameof(Tips), source: this));
            Children.Add(tips, 0, 1);

            _manualButton = new Button();
            _manualButton.SetBinding(Button.TextProperty, new Binding(nameof(ManualInputTitle), source: this));
            // This only switches mode; the property callback then swaps the button for the entry.
            _manualButton.Clicked += (sender, e) => ManualInputInProgress = true;
            Children.Add(_manualButton, 0, 2);

            _manualEntry = new Entry { Keyboard = Keyboard.Numeric };
            // The keyboard's return key and the OK button both submit.
            _manualEntry.Completed += (sender, e) => SubmitManualInput();
            _validateButton = new Button { Text = TextResources.Commun_PopUp_OK };
            _validateButton.Clicked += (sender, e) => SubmitManualInput();
            var manualLayout = new StackLayout { Children = { _manualEntry, _validateButton } };
            Children.Add(manualLayout, 0, 3);

            // Property-changed callbacks do not run for default values, so the first manual-input
            // visibility is set here by hand.
            IsCameraActive = true;
            UpdateManualInput();
        }

        #region Properties

        public bool IsAnalyzing { get => (bool)GetValue(IsAnalyzingProperty); set => SetValue(IsAnalyzingProperty, value); }
        public List<BarcodeFormat> Formats { get => (List<BarcodeFormat>)GetValue(FormatsProperty); set => SetValue(FormatsProperty, value); }
        public string CodeBarre { get => (string)GetValue(CodeBarreProperty); set => SetValue(CodeBarreProperty, value); }
        public bool CanScan { get => (bool)GetValue(CanScanProperty); set => SetValue(CanScanProperty, value); }
        public bool ManualInputEnabled { get => (bool)GetValue(ManualInputEnabledProperty); set => SetValue(ManualInputEnabledProperty, value); }
        public bool ManualInputInProgress { get => (bool)GetValue(ManualInputInProgressProperty); set => SetValue(ManualInputInProgressProperty, value); }
        public string Tips { get => (string)GetValue(TipsProperty); set => SetValue(TipsProperty, value); }
        public string ManualInputTitle { get => (string)GetValue(ManualInputTitleProperty); set => SetValue(ManualInputTitleProperty, value); }
        public ICommand CloseCommand { get => (ICommand)GetValue(CloseCommandProperty); set => SetValue(CloseCommandProperty, value); }
        public IScanListener ScanResultListener { get => (IScanListener)GetValue(ScanResultListenerProperty); set => SetValue(ScanResultListenerProperty, value); }

        /// <summary>
        /// False once the camera was released (Dispose) and until Repose.
        /// </summary>
        public bool IsCameraActive { get; private set; }

        #endregion

        /// <summary>
        /// Camera access: granted, or asked for (ScanHelper).
        /// </summary>
        public static Task<bool> CanAccessToScan() => ScanHelper.CanAccessToScan();

        /// <summary>
        /// Takes the camera again when the screen comes back.
        /// </summary>
        public void InitializeScanView()
        {
            IsCameraActive = true;
        }

        /// <summary>
        /// Repose is the same as InitializeScanView.
        /// </summary>
        public void Repose() => InitializeScanView();

        /// <summary>
        /// Releases the camera while the screen is hidden.
        /// </summary>
        public void Dispose()
        {
            IsCameraActive = false;
        }

        /// <summary>
        /// A code read by the camera. It is taken only while the camera is on, scanning is allowed,
        /// an analysis is awaited and, when Formats is set, its format is one of them.
        /// </summary>
        public void ReportScan(BarcodeFormat format, string value)
        {
            // Example: with Formats set to [EAN_13], a QR code read is ignored; with Formats null
            // or empty, any format passes.
            if (!IsCameraActive || !CanScan || !IsAnalyzing || string.IsNullOrEmpty(value)
                || (Formats != null && Formats.Count > 0 && !Formats.Contains(format)))
            {
                return;
            }

            Deliver(new ScanResult { BarcodeFormat = ScanResult.ConvertZXingFormatToString(format), BarcodeValue = value });
        }

        private void SubmitManualInput()
        {
            // Input that is empty or only whitespace is dropped, and the entry and the mode stay
            // as they are.
            var value = _manualEntry.Text?.Trim();
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            // The field is cleared and the mode ends before delivery, so the next manual input
            // starts empty and the manual button is back.
            _manualEntry.Text = string.Empty;
            ManualInputInProgress = false;
            // ManualInputType marks the result as typed, not read by the camera.
            Deliver(new ScanResult { BarcodeFormat = ScanResult.ManualInputType, BarcodeValue = value });
        }

        private void Deliver(ScanResult result)
        {
            // IsAnalyzing goes off before the listener runs, so a listener that turns it back on
            // inside GotScanResult keeps that value; in the reverse order, this line would undo
            // it.
            IsAnalyzing = false;
            CodeBarre = result.BarcodeValue;
            // With no listener set, the code only reaches CodeBarre.
            ScanResultListener?.GotScanResult(result);
        }

        private static void OnManualInputChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ScanView)bindable).UpdateManualInput();
        }

        private static void OnCloseCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ScanView)bindable)._closeButton.IsVisible = newValue != null;
        }

        private void UpdateManualInput()
        {
            // Example: Enabled true and InProgress false shows the button and hides the entry;
            // Enabled false hides all three whatever InProgress is.
            _manualButton.IsVisible = ManualInputEnabled && !ManualInputInProgress;
            _manualEntry.IsVisible = ManualInputEnabled && ManualInputInProgress;
            _validateButton.IsVisible = _manualEntry.IsVisible;
        }
    }
}
