/*
 * Hosts a rich text editor built from a platform-rendered editing view, plus a toolbar grid
 * stacked with it in a two-row layout. Bindable properties forward their values to that view
 * through the IFormatter dependency service. Every call needs the view's native object, and calls
 * made before it exists are dropped, except some fonts, which are cached as base64 data strings.
 * Hidden measuring views and the toolbar decide the size in OnMeasure. Focus, text, format and
 * image events from the view return through internal raise methods to the public events.
 */
using System;
using System.IO;
using System.Windows.Input;
using Xamarin.Forms;
using Syncfusion.XForms.Buttons;
using System.Collections.Generic;
using Syncfusion.XForms.Themes;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.RichTextEditor
{
    ///<summary> 
    /// Represents a rich text editor control.  
    /// </summary> 
    /// <example>
    /// <code>
    ///     this.SetContent(new SfRichTextEditor() { ToolbarOptions=ToolbarOptions.All,ShowToolbar=true
    ///            ,AutoSize=AutoSizeOption.TextChanges,PlaceHolder="Type Here",DefaultFontColor=Color.Black,DefaultFontSize=20});
    /// </code>
    /// </example>
    [DesignTimeVisible(true)]
    public class SfRichTextEditor : ContentView, IParentThemeElement, IThemeElement
    {
        #region Fields

        /// <summary>
        /// Field for padding property
        /// </summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(SfRichTextEditor), defaultValue: new Thickness(16, 16), propertyChanged: OnContentPaddingPropertyChanged);

        /// <summary>
        /// Field for show toolbar property
        /// </summary>
        public static readonly BindableProperty ShowToolbarProperty = BindableProperty.Create(nameof(ShowToolbar), typeof(bool), typeof(SfRichTextEditor), defaultValue: true, propertyChanged: OnShowToolbarPropertyChanged);

        /// <summary>
        /// Field for text property
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfRichTextEditor), default(string), BindingMode.TwoWay, propertyChanged: OnTextPropertyChanged);

        /// <summary>
        /// Field for html text property
        /// </summary>
        public static readonly BindableProperty HtmlTextProperty = BindableProperty.Create(nameof(HtmlText), typeof(string), typeof(SfRichTextEditor), default(string), BindingMode.TwoWay, propertyChanged: OnTextPropertyChanged);

        /// <summary>
        /// Field for toolbar options property
        /// </summary>
        public static readonly BindableProperty ToolbarOptionsProperty = BindableProperty.Create(nameof(ToolbarOptions), typeof(ToolbarOptions), typeof(SfRichTextEditor), defaultValue: ToolbarOptions.All, propertyChanged: OnToolbarOptionsChanged);

        /// <summary>
        /// Field for toolbar settings property
        /// </summary>
        public static readonly BindableProperty ToolbarSettingsProperty = BindableProperty.Create(nameof(ToolbarSettings), typeof(ToolbarSettings), typeof(SfRichTextEditor), default(ToolbarSettings), propertyChanged: OnToolbarSettingsChanged);

        /// <summary>
        /// Field for place holder property
        /// </summary>
        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(SfRichTextEditor), default(string), propertyChanged: OnPlaceHolderChanged);

        /// <summary>
        /// Field for default font size property
        /// </summary>
        public static readonly BindableProperty DefaultFontSizeProperty = BindableProperty.Create(nameof(DefaultFontSize), typeof(double), typeof(SfRichTextEditor), defaultValue: double.PositiveInfinity, propertyChanged: OnFontSizeChanged);

        /// <summary>
        /// Field for default font color property
        /// </summary>
        public static readonly BindableProperty DefaultFontColorProperty = BindableProperty.Create(nameof(DefaultFontColor), typeof(Color), typeof(SfRichTextEditor), defaultValue: Color.Black, propertyChanged: OnFontColorChanged);

        /// <summary>
        /// Field for autosize mode property
        /// </summary>
        public static readonly BindableProperty AutoSizeProperty = BindableProperty.Create(nameof(AutoSize), typeof(AutoSizeOption), typeof(SfRichTextEditor), defaultValue: AutoSizeOption.Disabled, propertyChanged: OnAutoSizeChanged);

        /// <summary>
        /// Field for read only property
        /// </summary>
        public static readonly BindableProperty ReadOnlyProperty = BindableProperty.Create(nameof(ReadOnly), typeof(bool), typeof(SfRichTextEditor), defaultValue: false, propertyChanged: OnReadOnlyPropertyChanged);

        /// <summary>
        /// Field for background color property
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(SfRichTextEditor), defaultValue: Color.FromRgba(255, 255, 255, 1), propertyChanged: OnBackgroundColorPropertyChanged);

        /// <summary>
        /// Field for maximum height request property 
        /// </summary>
        public static readonly BindableProperty MaximumHeightRequestProperty = BindableProperty.Create(nameof(MaximumHeightRequest), typeof(double), typeof(SfRichTextEditor), defaultValue: double.PositiveInfinity, propertyChanged: OnMaximumHeightRequestChanged);

        /// <summary>
        /// Field for minimum height request property 
        /// </summary>
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(SfRichTextEditor), defaultValue: 0d, propertyChanged: OnMinimumHeightRequestChanged);

        /// <summary>
        /// Field for content height request property 
        /// </summary>
        public static readonly BindableProperty ContentHeightRequestProperty = BindableProperty.Create(nameof(ContentHeightRequest), typeof(double), typeof(SfRichTextEditor), defaultValue: 0d);

        /// <summary>
        /// Field for image insert command property
        /// </summary>
        public static readonly BindableProperty ImageInsertCommandProperty = BindableProperty.Create(
          "ImageInsertCommand",
          typeof(ICommand),
            typeof(SfRichTextEditor),
          default(ICommand), BindingMode.Default);

        /// <summary>
        /// Source parameter for font button command property
        /// </summary>
        public static readonly BindableProperty FontButtonCommandProperty = BindableProperty.Create(
          "FontButtonCommand",
          typeof(ICommand),
            typeof(SfRichTextEditor),
          default(ICommand), BindingMode.Default);

        /// <summary>
        /// Field for default font property
        /// </summary>
        public static readonly BindableProperty DefaultFontProperty = BindableProperty.Create(nameof(DefaultFont), typeof(string), typeof(SfRichTextEditor), string.Empty, BindingMode.Default, propertyChanged: OnDefaultFontPropertyChanged);

        /// <summary>
        /// Field for place holder font color  property
        /// </summary>
        public static readonly BindableProperty PlaceHolderFontColorProperty = BindableProperty.Create(nameof(PlaceHolderFontColor), typeof(Color), typeof(SfRichTextEditor), defaultValue: Color.Black, propertyChanged: OnPlaceHolderFontColorChanged);

        /// <summary>
        /// Field for place holder font family property
        /// </summary>
        public static readonly BindableProperty PlaceHolderFontFamilyProperty = BindableProperty.Create(nameof(PlaceHolderFontFamily), typeof(string), typeof(SfRichTextEditor), default(string), propertyChanged: OnPlaceHolderFontFamilyChanged);

        /// <summary>
        /// Field for  place holder font size property
        /// </summary>
        public static readonly BindableProperty PlaceHolderFontSizeProperty = BindableProperty.Create(nameof(PlaceHolderFontSize), typeof(double), typeof(SfRichTextEditor), defaultValue: double.PositiveInfinity, propertyChanged: OnPlaceHolderFontSizeChanged);

        /// <summary>
        /// Field for toolbar position property
        /// </summary>
        public static readonly BindableProperty ToolbarPositionProperty = BindableProperty.Create(nameof(ToolbarPosition), typeof(ToolbarPosition), typeof(SfRichTextEditor), defaultValue: ToolbarPosition.Bottom, propertyChanged: OnToolbarPositionChanged);

        /// <summary>
        /// Field for scroll orientation property
        /// </summary>
        public static readonly BindableProperty ScrollOrientationProperty = BindableProperty.Create(nameof(ScrollOrientation), typeof(ScrollOrientation), typeof(SfRichTextEditor), defaultValue: ScrollOrientation.Vertical);

        /// <summary>
        /// Field for cursor position property
        /// </summary>
        public static readonly BindableProperty CursorPositionProperty = BindableProperty.Create(nameof(CursorPosition), typeof(int), typeof(SfRichTextEditor), defaultValue: 0, propertyChanged: OnCursorPositionChanged);

        #endregion

        #region Constructor

        /// <summary>
        /// Owns the toolbar grid and the sub toolbar. It is passed to ToolbarHelper and read by the
        /// measuring, visibility and position code, so it must exist before any of those run.
        /// </summary>
        private SfToolbarContainer toolbarContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfRichTextEditor"/> class
        /// </summary>
        public SfRichTextEditor()
        {
            // FontType is also the test in ConvertStreamToString that picks the "data:font/"
            // prefix over "data:image/". The two type strings must therefore differ and be set
            // before any stream is converted.
            this.ImageType = "png";
            this.FontType = "ttf";
            this.RteContainerGrid = new Grid();
            // The view gets a back reference to this editor. Its focus events are forwarded, so
            // focus reaches subscribers through this control's own Focused and Unfocused events.
            this.SFRTEView = new SfRichTextEditorView(this);
            this.SFRTEView.Focused += (sender, args) =>
            {
                // This is the only route that raises Focused. RaiseFocuseEvent drops it while
                // ReadOnly is true, and Editor_Focused then never sets IsFocusedValue.
                RaiseFocuseEvent();
            };

            this.SFRTEView.Unfocused += (sender, args) =>
            {
                RaiseUnfocuseEvent();
            };

            // Toolbar and toolbarContainer must be built before ToolbarSettings is assigned on the
            // next line. The settings change callback writes colors into Toolbar, its items and
            // toolbarContainer.SubToolbar, and would fail on null references otherwise.
            this.Toolbar = new SfToolbar(this);
            this.toolbarContainer = new SfToolbarContainer(this.Toolbar, this);
            // Assigning a new instance fires OnToolbarSettingsChanged. That callback sets the
            // settings' Parent to this editor and copies the toolbar and button colors onto the
            // current toolbar.
            this.ToolbarSettings = new ToolbarSettings();
            // The helper keeps the toolbar, the editor and the container together, so it can
            // rebuild items later when ToolbarOptions, ReadOnly or the flow direction change.
            this.ToolbarHelper = new ToolbarHelper(this.Toolbar, this, this.toolbarContainer);

            // On UWP the editor spans both rows and the toolbar takes row 0. Elsewhere the editor
            // is in the Star row 0 and the toolbar in the Auto row 1, the bottom position.
            // ChangeToolbarPosition later swaps these rows.
            if (Device.RuntimePlatform == "UWP")
            {
                this.RteContainerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                this.RteContainerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                Grid.SetRow(this.SFRTEView, 1);
                Grid.SetRowSpan(this.SFRTEView, 2);
            }
            else
            {
                this.RteContainerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                this.RteContainerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                Grid.SetRow(this.SFRTEView, 0);
            }

            // The editor view is added first, so it is child index 0. OnShowToolbarPropertyChanged
            // reads child index 1 as the toolbar grid, and ChangeToolbarPosition needs at least
            // two children, so this add order must stay.
            this.RteContainerGrid.Children.Add(this.SFRTEView);
            // On iOS the toolbar grid is never put into the layout. Showing, hiding and placing
            // the toolbar go through the formatter's ShowToolbar, HideToolbar and
            // SetToolbarPosition calls instead.
            if (Device.RuntimePlatform != "iOS")
            {
                if (Device.RuntimePlatform == "UWP")
                {
                    Grid.SetRow(this.toolbarContainer.ToolbarGrid, 0);
                }
                else
                {
                    Grid.SetRow(this.toolbarContainer.ToolbarGrid, 1);
                }

                this.RteContainerGrid.Children.Add(this.toolbarContainer.ToolbarGrid);
            }

            // The hidden three-line label is measured in OnMeasure. Its height plus 48 becomes the
            // base editor height whenever MinimumHeightRequest is not positive.
            var dummyLabel = new Label() { Text = "RTE \n Rte \n Rte", FontSize = 12, IsVisible = false };
            this.DummyLabel = dummyLabel;

            // The hidden button is measured in OnMeasure. On platforms other than iOS, with a
            // finite width constraint, the width request is three times this button's measured
            // width.
            var dummyButton = new SfButton() { Text = Device.RuntimePlatform == "Android" ? "\ue70e" : "\ue70e", FontFamily = Device.RuntimePlatform == "iOS" ? "Font Stepprogress icon" : Device.RuntimePlatform == "Android" ? "SfRTE_Font_Fabric.ttf#" : "ms-appx:///Syncfusion.SfRichTextEditor.XForms.UWP/V3 Xamarin iOS uwp new.ttf# V3 Xamarin iOS uwp new", FontSize = 20, IsVisible = false };
            this.DummyButton = dummyButton;

            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS the label gets this font family and size 15. This changes the measured
                // height, and with it the default editor height computed in OnMeasure.
                this.DummyLabel.FontFamily = "TimesNewRomanPSMT";
                this.DummyLabel.FontSize = 15;
            }

            this.RteContainerGrid.Children.Add(this.DummyLabel);
            this.RteContainerGrid.Children.Add(this.DummyButton);
            // With no row spacing, the grid's height is exactly the editor row plus the toolbar
            // row, which matches OnMeasure adding the toolbar height straight onto the editor
            // height.
            this.RteContainerGrid.RowSpacing = 0;
            // The internal Content setter keeps outside callers from replacing this grid, which
            // the toolbar and measuring code rely on.
            this.Content = this.RteContainerGrid;
            // These handlers subscribe to this control's own Focused and Unfocused events, not the
            // view's. IsFocusedValue therefore follows what RaiseFocuseEvent and
            // RaiseUnfocuseEvent let through.
            this.Focused += this.Editor_Focused;
            this.Unfocused += this.Editor_UnFocused;

            // Registers four theme resource sets: this editor's and the picker, popup and combo
            // box ones its toolbar pop-ups use. Theme changes then reach OnCommonThemeChanged.
            ThemeElement.InitializeThemeResources(this, "SfRichTextEditorTheme");
            ThemeElement.InitializeThemeResources(this, "SfPickerTheme");
            ThemeElement.InitializeThemeResources(this, "SfPopupLayoutTheme");
            ThemeElement.InitializeThemeResources(this, "SfComboBoxTheme");
            // Builds the first toolbar from the current ToolbarOptions, which is still the default
            // All here. A later change to ToolbarOptions clears these items and rebuilds them in
            // OnToolbarOptionsChanged.
            this.ToolbarHelper.InitializeParentToolbar(this.ToolbarOptions);
            // A bindable property runs its change callback only when the value differs from the
            // current one. Top on UWP triggers ChangeToolbarPosition, but Bottom elsewhere equals
            // the default and leaves the constructor's row layout as it is.
            if (Device.RuntimePlatform == "UWP")
            {
                this.ToolbarPosition = ToolbarPosition.Top;
            }
            else
            {
                this.ToolbarPosition = ToolbarPosition.Bottom;
            }
        }

        #endregion

        #region Events and Properties

        /// <summary>
        /// This event is called when text changed in RichTextEditor
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// This event is called when any hyperlink selected
        /// </summary>
        public event EventHandler<HyperlinkSelectedEventArgs> HyperlinkSelected;

        /// <summary>
        /// This event is called when image inserted in RichTextEditor
        /// </summary>
        public event EventHandler<ImageInsertedEventArgs> ImageInserted;

        /// <summary>
        /// This event is called when font button of RichTextEditor clicked 
        /// </summary>
        public event EventHandler<FontButtonClickedEventArgs> FontButtonClicked;

        /// <summary>
        /// This event is called when format style changed RichTextEditor
        /// </summary>
        public event EventHandler<FormatChangedEventArgs> FormatChanged;

        /// <summary>
        /// This event is called when focused on RichTextEditor
        /// </summary>
        public event EventHandler<EventArgs> Focused;

        /// <summary>
        /// This event is called when unfocused on RichTextEditor
        /// </summary>
        public event EventHandler<EventArgs> Unfocused;

        /// <summary>
        /// Gets or sets the ToolbarSettings of a <see cref="SfRichTextEditor"/>.
        /// <seealso cref="ToolbarSettings"/>
        /// </summary>
        public ToolbarSettings ToolbarSettings
        {
            get { return (ToolbarSettings)GetValue(ToolbarSettingsProperty); }
            // Setting new settings runs OnToolbarSettingsChanged, which reparents the settings to
            // this editor and recolors every existing toolbar button and both toolbar backgrounds.
            set { SetValue(ToolbarSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background color of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the place holder node  of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string PlaceHolder
        {
            get { return (string)GetValue(PlaceHolderProperty); }
            set { SetValue(PlaceHolderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default font size of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        [Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
        public double DefaultFontSize
        {
            get { return (double)GetValue(DefaultFontSizeProperty); }
            set { SetValue(DefaultFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default font color of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public Color DefaultFontColor
        {
            get { return (Color)GetValue(DefaultFontColorProperty); }
            set { SetValue(DefaultFontColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string Text
        {
            // Text and HtmlText share OnTextPropertyChanged, so setting either one reloads the
            // editor content through LoadData. Both are two-way, so a binding can receive values
            // written back to them.
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the HTML string of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string HtmlText
        {
            get { return (string)GetValue(HtmlTextProperty); }
            set { SetValue(HtmlTextProperty, value); }
        }

        /// <summary>
        /// Indicates whether need to show the toolbar of a <see cref="SfRichTextEditor"/>
        /// </summary>
        public bool ShowToolbar
        {
            get { return (bool)GetValue(ShowToolbarProperty); }
            // Outside iOS this toggles the toolbar grid's visibility in the layout. On every
            // platform it also sends ShowToolbar or HideToolbar once the native object exists.
            set { SetValue(ShowToolbarProperty, value); }
        }

        /// <summary>
        /// Gets or sets the toolbar options of a <see cref="SfRichTextEditor"/>.
        /// <seealso cref="ToolbarOptions"/>
        /// </summary>
        public ToolbarOptions ToolbarOptions
        {
            get { return (ToolbarOptions)GetValue(ToolbarOptionsProperty); }
            set { SetValue(ToolbarOptionsProperty, value); }
        }

        /// <summary>
        /// Indicates whether to enable read only mode of a <see cref="SfRichTextEditor"/>
        /// </summary>
        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            // Changing this updates toolbar button visibility and the native read-only state. When
            // it becomes true while the editor is focused, the editor is also unfocused.
            set { SetValue(ReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the auto size mode of a <see cref="SfRichTextEditor"/>.
        /// <seealso cref="AutoSizeOption"/>
        /// </summary>
        public AutoSizeOption AutoSize
        {
            get { return (AutoSizeOption)GetValue(AutoSizeProperty); }
            // A change asks the native side for its scroll height. Only TextChanges lets
            // ContentHeightRequest override the measured editor height in OnMeasure.
            set { SetValue(AutoSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new View Content
        {
            get
            {
                // This reads the base ContentProperty directly. The constructor sets it to
                // RteContainerGrid, and the internal setter keeps outside code from replacing it.
                return (View)this.GetValue(ContentView.ContentProperty);
            }

            internal set
            {
                this.SetValue(ContentView.ContentProperty, value);
            }
        }

        /// <summary>
        /// Gets the value that indicate the focusing of a <see cref="SfRichTextEditor"/>
        /// </summary>
        public bool IsFocused
        {
            get
            {
                // Reflects IsFocusedValue, which changes only in Editor_Focused and
                // Editor_UnFocused. Focus gained while ReadOnly is never raised, so it leaves this
                // false.
                return IsFocusedValue;
            }
        }

        /// <summary>
        /// Gets or sets the padding of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            // The default is 16 on every side. The change callback sends the padding to the native
            // view and does nothing while the native object is null.
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum height request of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public double MaximumHeightRequest
        {
            get { return (double)GetValue(MaximumHeightRequestProperty); }
            // The default of positive infinity means OnMeasure never clamps the height. Any change
            // invalidates the layout, so the new limit applies on the next measure.
            set { SetValue(MaximumHeightRequestProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum height request of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public double MinimumHeightRequest
        {
            get { return (double)GetValue(MinimumHeightRequestProperty); }
            // When positive, this replaces the label-derived base height in OnMeasure and is sent
            // to the native view on every measure. The change callback only invalidates the
            // layout.
            set { SetValue(MinimumHeightRequestProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image insert button clicked command of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public ICommand ImageInsertCommand
        {
            get { return (ICommand)this.GetValue(ImageInsertCommandProperty); }
            // This property has no change callback. The value is only stored here, and this class
            // never reads it.
            set { this.SetValue(ImageInsertCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font button clicked command of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public ICommand FontButtonCommand
        {
            get { return (ICommand)this.GetValue(FontButtonCommandProperty); }
            // Like ImageInsertCommand, this has no change callback and is only stored here.
            set { this.SetValue(FontButtonCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default font of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string DefaultFont
        {
            get { return (string)GetValue(DefaultFontProperty); }
            set { this.SetValue(DefaultFontProperty, value); }
        }

        /// <summary>
        /// Gets or sets the place holder font color  of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public Color PlaceHolderFontColor
        {
            get { return (Color)this.GetValue(PlaceHolderFontColorProperty); }
            set { this.SetValue(PlaceHolderFontColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the place holder font family  of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string PlaceHolderFontFamily
        {
            get { return (string)this.GetValue(PlaceHolderFontFamilyProperty); }
            set { this.SetValue(PlaceHolderFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the place holder font size of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        [Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
        public double PlaceHolderFontSize
        {
            get { return (double)this.GetValue(PlaceHolderFontSizeProperty); }
            set { this.SetValue(PlaceHolderFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the toolbar position of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public ToolbarPosition ToolbarPosition
        {
            get { return (ToolbarPosition)GetValue(ToolbarPositionProperty); }
            set { SetValue(ToolbarPositionProperty, value); }
        }

        /// <summary>
        /// Gets the content height request of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public double ContentHeightRequest
        {
            get { return (double)GetValue(ContentHeightRequestProperty); }
            // The setter is internal, so the editor fills this value. OnMeasure uses it as the
            // editor height only under AutoSize TextChanges, when it is nonzero and greater than
            // MinimumHeightRequest.
            internal set { SetValue(ContentHeightRequestProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ScrollOrientation of a <see cref="SfRichTextEditor"/>.
        /// <seealso cref="ScrollOrientation"/>
        /// </summary>
        public ScrollOrientation ScrollOrientation
        {
            get { return (ScrollOrientation)this.GetValue(ScrollOrientationProperty); }
            // No change callback is registered, so setting this sends nothing to the native view
            // from this class.
            set { this.SetValue(ScrollOrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the CursorPosition of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        public int CursorPosition
        {
            get { return (int)this.GetValue(CursorPositionProperty); }
            // A change pushes the position to the native view unless it equals
            // InternalCursorPosition. On UWP it also focuses the editor first, and on iOS nothing
            // is pushed.
            set { this.SetValue(CursorPositionProperty, value); }
        }

        /// <summary>
        /// Holds the last position already known to both sides. OnCursorPositionChanged compares
        /// against it, so setting it before CursorPosition keeps an update from being sent back to
        /// the native view.
        /// </summary>
        internal int InternalCursorPosition { get; set; }

        internal SfRichTextEditorView SFRTEView { get; set; }

        internal SfToolbar Toolbar { get; set; }

        internal ToolbarHelper ToolbarHelper { get; set; }

        internal bool EnableUndo { get; set; }

        internal bool EnableRedo { get; set; }

        internal string SelectedText { get; set; }

        /// <summary>
        /// RawString and HtmlString are returned by GetRawString and GetHtmlString.
        /// OnTextPropertyChanged also compares them with an incoming Text or HtmlText value to skip
        /// an echo reload.
        /// </summary>
        internal string RawString { get; set; }

        internal string HtmlString { get; set; }

        /// <summary>
        /// Holds the most recent Text or HtmlText value that OnTextPropertyChanged passed on to
        /// LoadData.
        /// </summary>
        internal string CurrentString { get; set; }

        internal string URLString
        {
            get
            {
                return this.UrlString;
            }

            set
            {
                // The literal string "undefined" is ignored and the previous URL is kept. On
                // Android every occurrence of the asset-folder prefix in the code is removed
                // before storing, leaving a path relative to that folder.
                if (!value.Equals("undefined"))
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        this.UrlString = value.Replace("file:///android_asset/", string.Empty);
                    }
                    else
                    {
                        this.UrlString = value;
                    }
                }
            }
        }

        internal string TitleText
        {
            get
            {
                return this.Titletext;
            }

            set
            {
                // The string "undefined" is stored as an empty title, and any other value is
                // stored unchanged.
                if (value != "undefined")
                {
                    this.Titletext = value;
                }
                else if (value == "undefined")
                {
                    this.Titletext = string.Empty;
                }
            }
        }

        /// <summary>
        /// Becomes true the first time OnCommonThemeChanged runs, after which colors come from
        /// dynamic theme resources.
        /// </summary>
        internal bool IsThemeApplied { get; set; }

        /// <summary>
        /// The default font color as hex with the '#' removed, so "#FF0000" is stored as "FF0000".
        /// SetDefaultFontColor updates it even while the native object is missing.
        /// </summary>
        internal string DefaultFontColorHexaValue { get; set; }

        internal string DefaultFontName { get; set; }

        /// <summary>
        /// A font data string kept by SetDefaultFont when the native object did not yet exist.
        /// PlaceHolerFontString plays the same role for the placeholder font.
        /// </summary>
        internal string DefaultFontString { get; set; }

        internal string PlaceHolerFontString { get; set; }
        /// <summary>
        /// Holds only the RightToLeft bit of the effective flow direction, as masked in
        /// OnPropertyChanged, so it is either RightToLeft or no flags.
        /// </summary>
        internal EffectiveFlowDirection EffectiveFlowDirection { get; set; }

        /// <summary>
        /// Written by OnMeasure when the toolbar is shown and by OnSizeAllocated under TextChanges.
        /// It is the measured toolbar grid height, or a fixed 56 on iOS.
        /// </summary>
        internal double ToolbarHeight { get; set; }

        internal string DefaultBase64FontName
        {
            get
            {
                // Every read advances the counter, so successive reads give "defaultFont0",
                // "defaultFont1" and so on. Each font registered through it gets a new name, and
                // reading it just for inspection changes the next result.
                return "defaultFont" + this.defaultFontCount++;
            }
        }

        internal Grid RteContainerGrid { get; set; }

        internal bool IsFocusedValue { get; set; }

        internal Label DummyLabel { get; set; }

        internal SfButton DummyButton { get; set; }

        /// <summary>
        /// Set in OnSizeAllocated: false when the allocated height matches the last measured
        /// StandardHeight after truncation to integers, true otherwise.
        /// </summary>
        internal bool HaveMinimumHeight { get; set; }

        internal ImageInsertedEventArgs ImageInsertedEventArgs { get; set; }

        internal FontButtonClickedEventArgs FontEventArgs { get; set; }

        internal string DefaultBase64string { get; set; }

        internal string PlaceHolderBase64String { get; set; }

        internal string ImageType { get; set; }

        internal string FontType { get; set; }

        internal bool IsLoading { get; set; }

        private string UrlString { get; set; }

        private string Titletext { get; set; }

        /// <summary>
        /// The width and height returned by the last OnMeasure. OnSizeAllocated compares the
        /// allocated height against StandardHeight.
        /// </summary>
        private double StandardHeight { get; set; }

        private double StandardWidth { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the html string which is rendered in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <returns> Returns the html string which is rendered in a <see cref="SfRichTextEditor"/></returns>
        public string GetHtmlString()
        {
            // Returns the last HTML the native side stored in HtmlString. The native view is not
            // queried, so this is null until something assigns it.
            return this.HtmlString;
        }

        /// <summary>
        /// Gets the selected text of a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <returns> Returns the selected text of a <see cref="SfRichTextEditor"/></returns>
        public string GetSelectedText()
        {
            return this.SelectedText;
        }

        /// <summary>
        /// Gets the ra plain string of a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <returns> Returns the raw plain string in <see cref="SfRichTextEditor"/></returns>
        public string GetRawString()
        {
            return this.RawString;
        }

        /// <summary>
        /// Toggles the bold format in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ToggleBold()
        {
            // Each formatting method follows this pattern: the command goes to the platform
            // formatter only when the native editor object exists. Calls made earlier are dropped
            // and not queued.
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleBold(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Toggles the underline format in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ToggleUnderline()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleUnderline(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Toggles the italic format in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ToggleItalic()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleItalic(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Toggles the numbered list in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ToggleNumberedList()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleNumberedList(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Toggles the bullet list in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ToggleBulletList()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleBulletList(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Applied super script format in selected text of a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ToggleSuperScript()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleSuperScript(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Applied sub script format in selected text of a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ToggleSubScript()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleSubScript(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Applied paragaraph format in selected text of a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="heading">An heading to set</param>
        public void SetParagraphFormat(string heading)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // The heading string is passed through unchanged. Its accepted values are decided
                // by the platform formatter.
                DependencyService.Get<IFormatter>().SetParagraphFormat(this.SFRTEView.NativeObject, heading);
            }
        }

        /// <summary>
        /// Clears all the performed format in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void ClearFormat()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ClearFormat(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Sets the font size of selected text in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="fontSize">A font size to set</param>
        public void SetFontSize(string fontSize)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // The size is passed as a string with no parsing or range check here.
                DependencyService.Get<IFormatter>().SetFontSize(this.SFRTEView.NativeObject, fontSize);
            }
        }

        /// <summary>
        /// Sets the font color of selected text in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="fontColor">A font color to set</param>
        public void SetFontColor(string fontColor)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetFontColor(this.SFRTEView.NativeObject, fontColor);
            }
        }

        /// <summary>
        /// Inserts the image in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="imageSource">An image source to insert</param>
        public void InsertImage(ImageSource imageSource)
        {
            // A null source is ignored. Height and width of -1 become empty strings, and the
            // Base64 save option is turned into a boolean flag for the formatter.
            if (imageSource != null)
            {
                string height = this.ReturnSizeValue(imageSource.Height);
                string width = this.ReturnSizeValue(imageSource.Width);
                bool saveOption = imageSource.SaveOption == ImageSaveOption.Base64 ? true : false;
                if (this.SFRTEView.NativeObject != null)
                {
                    // The image stream is read to its end and encoded as a data string with the
                    // "data:image/png;base64," prefix, because ImageType is "png". This happens
                    // only when the native object exists.
                    DependencyService.Get<IFormatter>().InsertImageSource(this.SFRTEView.NativeObject, this.ConvertStreamToString(imageSource.ImageStream, this.ImageType), height, width, saveOption);
                }
            }
        }

        /// <summary>
        /// Sets the highlight color of selected text in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="color">A highlight color to set</param>
        public void SetHighlightColor(string color)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().HighlightColor(this.SFRTEView.NativeObject, color);
            }
        }

        /// <summary>
        /// Aligns the selected text to left in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void AlignLeft()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignLeft(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Aligns the selected text to center in <see cref="SfRichTextEditor"/>
        /// </summary>
        public void AlignCenter()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignCenter(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Aligns the selected text to right in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void AlignRight()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignRight(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Aligns the selected text to full in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void AlignFull()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignFull(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Increase indentation line by line in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void IncreaseIndent()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().IncreaseIndent(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Decrease indentation line by line in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void DecreaseIndent()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().DecreaseIndent(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Set focus on <see cref="SfRichTextEditor"/> 
        /// </summary>
        public void Focus()
        {
            // Focus is refused in read-only mode. The forms view is focused first, and then the
            // native editor once it exists.
            if (!this.ReadOnly)
            {
                this.SFRTEView.Focus();
                if (this.SFRTEView.NativeObject != null)
                {
                    DependencyService.Get<IFormatter>().Focus(this.SFRTEView.NativeObject);
                }
            }
        }

        /// <summary>
        /// Unfocus from a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void Unfocus()
        {
            // Acts only when IsFocused is true, so a call on an editor that never raised Focused
            // does nothing.
            if (this.IsFocused)
            {
                this.SFRTEView.Unfocus();
                if (this.SFRTEView.NativeObject != null)
                {
                    DependencyService.Get<IFormatter>().Unfocus(this.SFRTEView.NativeObject);
                }
            }
        }

        /// <summary>
        /// Undoes the performed action in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void Undo()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().Undo(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Redoes the undoed action in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void Redo()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().Redo(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Insert a new link in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="url">An url to insert</param>
        /// <param name="displayText">A display text to add</param>
        public void InsertHyperlink(string url, string displayText)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().InsertHyperlink(this.SFRTEView.NativeObject, url, displayText);
            }
        }

        /// <summary>
        /// Edits a link in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="url">An url to edit</param>
        /// <param name="text">A display text to edit</param>
        public void EditHyperlink(string url, string text)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().EditHyperlink(this.SFRTEView.NativeObject, url, text);
            }
        }

        /// <summary>
        /// Removes a link in a <see cref="SfRichTextEditor"/>
        /// </summary>
        public void RemoveHyperlink()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().RemoveHyperlink(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Applies font to selected text in a <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="fontName">A font name to apply</param>
        public void ApplyFont(string fontName)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ApplyFont(this.SFRTEView.NativeObject, fontName);
            }
        }

        /// <summary>
        /// Sets font to <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="fontName">A font name to set</param>
        /// <param name="fontStream">A font stream to set</param>
        public void SetFont(string fontName, Stream fontStream)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // The font stream is converted to a "data:font/ttf;base64," string only when the
                // native object exists. Otherwise the call is dropped, unlike SetDefaultFont.
                DependencyService.Get<IFormatter>().SetFont(this.SFRTEView.NativeObject, fontName, this.ConvertStreamToString(fontStream, this.FontType));
            }
        }

        /// <summary>
        /// Sets default font to <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="fontName">A font name to set</param>
        /// <param name="fontStream">A font stream to set</param>
        public void SetDefaultFont(string fontName, Stream fontStream)
        {
            // The stream is converted before the null check, so the data string is available in
            // both branches. When the native object is missing it is kept in DefaultFontString
            // instead of being lost.
            var defaultFontStream = this.ConvertStreamToString(fontStream, this.FontType);
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFont(this.SFRTEView.NativeObject, fontName, defaultFontStream);
            }
            else
            {
                this.DefaultFontString = defaultFontStream;
            }
        }

        /// <summary>
        /// Inserts the text other than a plain text in <see cref="SfRichTextEditor"/>
        /// </summary>
        /// <param name="text">Text to insert</param>
        public void InsertHTMLText(string text)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // The text is passed as given. Unlike LoadData, it does not go through
                // FormatInputValue, so line breaks are not turned into <br> tags.
                DependencyService.Get<IFormatter>().InsertText(this.SFRTEView.NativeObject, text);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// This is a method to get theme dictionary 
        /// </summary> 
        /// <returns>Return theme dictionary</returns>
        ResourceDictionary IParentThemeElement.GetThemeDictionary()
        {
            // Each call builds a new style dictionary rather than returning a shared one.
            return new SfRichTextEditorStyles();
        }

        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
            // Binds the editor's background and font colors and eight toolbar settings to theme
            // resource keys, so later theme switches update them without further code. This relies
            // on ToolbarSettings not being null.
            this.IsThemeApplied = true;

            this.SetDynamicResource(BackgroundColorProperty, "SfRichTextEditorBackgroundColor");

            this.SetDynamicResource(DefaultFontColorProperty, "SfRichTextEditorFontColor");

            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.ToolbarBackgroundColorProperty, "SfRichTextEditorToolbarBackgroundColor");
            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.BackgroundColorProperty, "SfRichTextEditorToolbarButtonColor");
            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.TextColorProperty, "SfRichTextEditorToolbarTextColor");
            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.ButtonToggleColorProperty, "SfRichTextEditorToolbarPressedColor");
            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.ColorButtonSelectionColorProperty, "SyncPrimaryLightColor");
            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.ToolbarBorderColorProperty, "SfImageEditorToolbarBorderColor");
            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.ToolbarLineSeparatorColorProperty, "SfImageEditorToolbarLineSeparatorColor");
            this.ToolbarSettings.SetDynamicResource(ToolbarSettings.PopupBorderColorProperty, "SfPopupLayoutHeaderBackgroundColor");
        }

        /// <summary>
        /// Unlike most wrappers, this also checks SFRTEView itself, so it does nothing when called
        /// before the view is created.
        /// </summary>
        internal void SetBackgroundColorForRTE(string color)
        {
            if (this.SFRTEView != null && this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().BackgroundColor(this.SFRTEView.NativeObject, color);
            }
        }

        internal void SetPlaceHolder(string data)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().PlaceHolder(this.SFRTEView.NativeObject, data);
            }
        }

        internal void SetDefaultFontSize(double fontSize)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFontSize(this.SFRTEView.NativeObject, fontSize);
            }
        }

        internal void SetDefaultFontColor(string fontColor)
        {
            // The hex value is stored before the native check, so the last default color is kept
            // even when it cannot yet be sent.
            this.DefaultFontColorHexaValue = fontColor.Replace("#", string.Empty);
            if (this.SFRTEView != null && this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFontColor(this.SFRTEView.NativeObject, fontColor);
            }
        }

        internal void LoadData(string data)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // Line breaks are converted to HTML by FormatInputValue before loading. Plain
                // multiline text therefore keeps its line structure in the editor.
                DependencyService.Get<IFormatter>().LoadData(this.SFRTEView.NativeObject, this.FormatInputValue(data));
            }
        }

        internal void EnableRTL(bool data)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().EnableRTL(this.SFRTEView.NativeObject, data);
            }
        }

        internal void SetReadOnly(bool data)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // Only the native read-only flag is set here. Toolbar button visibility is updated
                // separately by OnReadOnlyPropertyChanged.
                DependencyService.Get<IFormatter>().ReadOnly(this.SFRTEView.NativeObject, data);
            }
        }

        internal void SetPlaceHolderFontColor(string color)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontColor(this.SFRTEView.NativeObject, color);
            }
        }

        internal void SetPlaceHolderFontFamily(string fontfamily, Stream fontStream)
        {
            // As in SetDefaultFont, the data string is built first and kept in
            // PlaceHolerFontString when the native object does not exist yet.
            var placeHolderStream = this.ConvertStreamToString(fontStream, this.FontType);
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontFamily(this.SFRTEView.NativeObject, fontfamily, placeHolderStream);
            }
            else
            {
                this.PlaceHolerFontString = placeHolderStream;
            }
        }

        internal void SetPlaceHolderFontSize(double size)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontSize(this.SFRTEView.NativeObject, size);
            }
        }

        /// <summary>
        /// The font string is sent as given, either a base64 data string or a plain font name. No
        /// stream conversion happens here.
        /// </summary>
        internal void UpdateDefaultFont(string fontName, string fontString)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFont(this.SFRTEView.NativeObject, fontName, fontString);
            }
        }

        internal void UpdatePlaceHolderFont(string fontName, string fontString)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontFamily(this.SFRTEView.NativeObject, fontName, fontString);
            }
        }

        /// <summary>
        /// Forwards to the formatter and does nothing while the native object is missing.
        /// PreserveRange and SelectRange are the matching pair of selection calls.
        /// </summary>
        internal void PreserveRange()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().PreserveRange(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// The position arrives as a string, built from the integer in OnCursorPositionChanged.
        /// </summary>
        internal void SetCursorPosition(string cursorPosition)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetCursorPosition(this.SFRTEView.NativeObject, cursorPosition);
            }
        }

        internal void OnFontFamilyChange(FontButtonClickedEventArgs e)
        {
            // These raise methods invoke the matching public event with the given arguments, and
            // do nothing when no handler is attached.
            this.FontButtonClicked?.Invoke(this, e);
        }

        internal void OnImageInsert(ImageInsertedEventArgs e)
        {
            this.ImageInserted?.Invoke(this, e);
        }

        internal void OnTextChanged(TextChangedEventArgs e)
        {
            this.TextChanged?.Invoke(this, e);
        }

        internal void OnHyperlinkSelected(HyperlinkSelectedEventArgs e)
        {
            this.HyperlinkSelected?.Invoke(this, e);
        }

        internal void OnFormatChanged(FormatChangedEventArgs e)
        {
            this.FormatChanged?.Invoke(this, e);
        }

        internal void RaiseFocuseEvent()
        {
            // Focused is suppressed in read-only mode. Because Editor_Focused listens to this
            // event, IsFocusedValue also stays false then.
            if (!this.ReadOnly)
            {
                this.Focused?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void RaiseUnfocuseEvent()
        {
            // Unfocused is always raised, so IsFocusedValue is cleared even in read-only mode.
            this.Unfocused?.Invoke(this, EventArgs.Empty);
        }

        internal SfToolbarContainer GetToolbarContainer()
        {
            return this.toolbarContainer;
        }

        /// <summary>  
        /// Method to Set  Text Color 
        /// </summary> 
        /// <param name="color">Text color</param>
        internal void SetTextColor(Color color)
        {
            // Only buttons whose color differs are assigned, which avoids redundant property
            // change work. The same approach is used in SetBackgroundColor.
            foreach (var item in this.Toolbar.ToolbarItems)
            {
                if (item.Button.TextColor != color)
                {
                    item.Button.TextColor = color;
                }
            }
        }

        internal void SetBackgroundColor(Color color)
        {
            foreach (var item in this.Toolbar.ToolbarItems)
            {
                if (item.Button.BackgroundColor != color)
                {
                    item.Button.BackgroundColor = color;
                }
            }
        }

        internal string GetHexString(Color color)
        {
            // Each channel runs from 0 to 1 and is scaled by 255 and truncated. For example, red
            // 1, green 0.5 and blue 0 give 255, 127 and 0, so the result is "#FF7F00". Alpha is
            // dropped.
            var r = (int)(color.R * 255);
            var g = (int)(color.G * 255);
            var b = (int)(color.B * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        }

        internal string FormatInputValue(string input)
        {
            // Null or empty input is returned unchanged. Otherwise line breaks become <br> tags,
            // and any change wraps the text in a paragraph.
            if (!string.IsNullOrEmpty(input))
            {
                bool needToChange = false;
                // Order matters: "\n\r" is replaced before "\r\n", so "a\n\rb" becomes
                // "a<br><br>b". If the single-character passes ran first, the same input would
                // still give two breaks, but a "\r\n" pair would no longer be a single break.
                if (input.Contains("\n\r"))
                {
                    input = input.Replace("\n\r", "<br><br>");
                    needToChange = true;
                }

                if (input.Contains("\r\n"))
                {
                    input = input.Replace("\r\n", "<br>");
                    needToChange = true;
                }

                // These verbatim literals match a backslash followed by the letter n or r. Escaped
                // sequences written as text are therefore also turned into breaks before the real
                // control characters are handled.
                if (input.Contains(@"\n"))
                {
                    input = input.Replace(@"\n", "<br>");
                    needToChange = true;
                }

                if (input.Contains(@"\r"))
                {
                    input = input.Replace(@"\r", "<br>");
                    needToChange = true;
                }

                if (input.Contains("\n"))
                {
                    input = input.Replace("\n", "<br>");
                    needToChange = true;
                }

                if (input.Contains("\r"))
                {
                    input = input.Replace("\r", "<br>");
                    needToChange = true;
                }

                if (needToChange)
                {
                    // Wrapping is skipped only when both "<html" and "</html>" appear. So "a\nb"
                    // becomes "<p>a<br>b</p>", while a full document with breaks stays unwrapped.
                    if (!input.Contains("<html") || !input.Contains("</html>"))
                    {
                        input = "<p>" + input + "</p>";
                    }
                }
            }

            return input;
        }

        internal void Invalidate()
        {
            // Invalidating the layout makes the parent measure again, so OnMeasure picks up new
            // height limits.
            this.InvalidateLayout();
        }

        internal void SelectRange()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SelectRange(this.SFRTEView.NativeObject);
            }
        }

        internal string ConvertStreamToString(Stream stream, string type)
        {
            // Example: a stream with type "png" returns "data:image/png;base64," followed by its
            // encoded bytes, while type "ttf" gets "data:font/ttf;base64,". The stream must be
            // readable, and it is read from its current position to the end.
            byte[] imageBytes = this.GetImageStreamAsBytes(stream);
            string convertedStr = System.Convert.ToBase64String(imageBytes, 0, imageBytes.Length);
            convertedStr = ((type == this.FontType) ? "data:font/" : "data:image/") + type + ";base64," + convertedStr;
            return convertedStr;
        }

        internal void SetFontFamily(string defaultFont)
        {
            // The cleaned name is stored in DefaultFontName and used as the font's registered
            // name. The original string is used to find the embedded resource.
            this.DefaultFontName = this.RemoveSpecialChars(defaultFont);
            this.SetDefaultFont(this.DefaultFontName, this.GetStream(defaultFont));
        }

        internal void SetPlaceHolderFont(string placeHolderFont)
        {
            // Same flow as SetFontFamily, but for the placeholder: a cleaned name plus an embedded
            // resource stream passed to SetPlaceHolderFontFamily.
            this.DefaultFontName = this.RemoveSpecialChars(placeHolderFont);
            this.SetPlaceHolderFontFamily(this.DefaultFontName, this.GetStream(placeHolderFont));
        }

        internal string RemoveSpecialChars(string stringPath)
        {
            // Each listed character is removed wherever it appears, while spaces and hyphens stay.
            // For example, "Fonts/My_Font.ttf" becomes "FontsMyFontttf".
            string[] charsWithSpecialChars = { ",", ".", "/", "!", "@", "#", "$", "%", "^", "&", "*", "'", "\"", ";", "_", "(", ")", ":", "|", "[", "]" };
            for (int i = 0; i < charsWithSpecialChars.Length; i++)
            {
                if (stringPath.Contains(charsWithSpecialChars[i]))
                {
                    stringPath = stringPath.Replace(charsWithSpecialChars[i], string.Empty);
                }
            }
            return stringPath;
        }

        internal Stream GetStream(string defaultFont)
        {
            // Walks the current call stack and keeps the distinct assemblies of its methods that
            // reference this assembly. The last one found is searched for the resource. At least
            // one such assembly must be on the stack, since Last throws on an empty sequence.
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            var stackTrace = new StackTrace();
            var referencedAssemblyList = stackTrace.GetFrames().Select(x => x.GetMethod().ReflectedType.Assembly).Distinct().Where(x => x.GetReferencedAssemblies().Any(y => y.FullName == currentAssembly.FullName));
            var referencedAssembly = referencedAssemblyList.Last();
            string resourcePath = this.GetResourcePath(defaultFont, referencedAssembly);
            return referencedAssemblyList.Last().GetManifestResourceStream(resourcePath);
        }

        internal string GetResourcePath(string resourceName, Assembly assembly)
        {
            string resourcePath = string.Empty;
            // Returns the first manifest resource name that contains the given text, in the order
            // the assembly lists them. An empty string is returned when none contains it.
            foreach (var name in assembly.GetManifestResourceNames())
            {
                if (name.Contains(resourceName))
                {
                    resourcePath = name;
                    break;
                }
            }

            return resourcePath;
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Applies the element height and width
        /// </summary>
        /// <param name="widthConstraint">Width of the element</param>
        /// <param name="heightConstraint">Height of the element</param>
        /// <returns>Element height and width</returns>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Width and height are recomputed from zero on every measure, so nothing carries over
            // from an earlier pass.
            this.StandardHeight = 0d;
            this.StandardWidth = 0d;
            double toolbarHeight = 0d;

            Size toolbarRequestSize = new Size();

            // The hidden label and button are measured without constraints to get stable reference
            // sizes that do not depend on the space offered.
            Size dummyLabelSize = this.DummyLabel.Measure(double.PositiveInfinity, double.PositiveInfinity).Request;
            Size dummyButtonSize = this.DummyButton.Measure(double.PositiveInfinity, double.PositiveInfinity).Request;

            if (Device.RuntimePlatform != "iOS")
            {
                toolbarRequestSize = this.toolbarContainer.ToolbarGrid.Measure(double.PositiveInfinity, double.PositiveInfinity).Request;
            }

            // A finite width constraint gives a compact width: three button widths, or a fixed 156
            // on iOS. An unconstrained width uses the full toolbar width, summed from its items on
            // iOS.
            if (widthConstraint != double.PositiveInfinity)
            {
                if (Device.RuntimePlatform != "iOS")
                {
                    this.StandardWidth = 3 * dummyButtonSize.Width;
                }
                else
                {
                    this.StandardWidth = 156;
                }
            }
            else
            {
                if (Device.RuntimePlatform != "iOS")
                {
                    this.StandardWidth = toolbarRequestSize.Width;
                }
                else
                {
                    this.StandardWidth = this.MeasureToolBar();
                }
            }

            // Example: with no minimum and a 60-unit label, the base is 108. A minimum of 200
            // replaces it with 200, which is also sent to the native editor.
            if (this.MinimumHeightRequest > 0)
            {
                this.StandardHeight = this.MinimumHeightRequest;
                if (this.SFRTEView.NativeObject != null)
                {
                    DependencyService.Get<IFormatter>().SetMinimumHeight(this.SFRTEView.NativeObject, this.MinimumHeightRequest);
                }
            }
            else
            {
                this.StandardHeight = dummyLabelSize.Height + 48;
            }

            // Under TextChanges, a content height of 300 with minimum 200 replaces the base height
            // with 300. A content height of zero, or one not above the minimum, leaves the base
            // height.
            if (this.AutoSize == AutoSizeOption.TextChanges && this.ContentHeightRequest != 0 && this.ContentHeightRequest > this.MinimumHeightRequest)
            {
                this.StandardHeight = this.ContentHeightRequest;
            }

            // The toolbar adds height only when shown: the measured grid height, or 56 on iOS. The
            // result is also kept in ToolbarHeight.
            if (this.ShowToolbar)
            {
                if (Device.RuntimePlatform != "iOS")
                {
                    toolbarHeight = this.ToolbarHeight = toolbarRequestSize.Height;
                }
                else
                {
                    toolbarHeight = this.ToolbarHeight = 56;
                }
            }

            this.StandardHeight += toolbarHeight;

            // Example: a 300 editor plus a 50 toolbar gives 350, which a MaximumHeightRequest of
            // 250 cuts to 250. The infinite default never cuts.
            if (this.StandardHeight > this.MaximumHeightRequest)
            {
                this.StandardHeight = this.MaximumHeightRequest;
            }

            return new SizeRequest(new Size(this.StandardWidth, this.StandardHeight));
        }

        /// <summary>
        /// To manage the layout while content size allocated
        /// </summary>
        /// <param name="width">Width of the element</param>
        /// <param name="height">Height of the element</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Heights are compared after truncation, so 108.4 measured against 108.9 allocated
            // still counts as matching, and HaveMinimumHeight is set false.
            if ((int)this.StandardHeight == (int)height)
            {
                this.HaveMinimumHeight = false;
            }
            else
            {
                this.HaveMinimumHeight = true;
            }

            base.OnSizeAllocated(width, height);
            // Under TextChanges the toolbar height is measured again after allocation, so it stays
            // current as content grows. It is 56 on iOS, as in OnMeasure.
            if (this.AutoSize == AutoSizeOption.TextChanges)
            {
                if (this.ShowToolbar)
                {
                    if (Device.RuntimePlatform != "iOS")
                    {
                        this.ToolbarHeight = this.toolbarContainer.ToolbarGrid.Measure(double.PositiveInfinity, double.PositiveInfinity).Request.Height;
                    }
                    else
                    {
                        this.ToolbarHeight = 56;
                    }
                }
            }
        }

        /// <summary>
        /// Called when property changed
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only flow direction changes are handled here. The toolbar is rebuilt for the new
            // direction, and right-to-left mode is sent to the native editor.
            if (propertyName == FlowDirectionProperty.PropertyName)
            {
                // Masking keeps just the RightToLeft flag, so the comparison below does not depend
                // on other flags of the effective direction.
                this.EffectiveFlowDirection = ((IVisualElementController)this).EffectiveFlowDirection & Xamarin.Forms.EffectiveFlowDirection.RightToLeft;
                // Nothing is done before the toolbar has items. Otherwise both toolbars are
                // cleared and the main one is rebuilt with all options, so a narrower
                // ToolbarOptions choice is replaced here.
                if (this.Toolbar.ToolbarItems.Count > 0)
                {
                    this.Toolbar.ToolbarItems.Clear();
                    this.ToolbarHelper.InitializeParentToolbar(ToolbarOptions.All);
                    this.toolbarContainer.SubToolbar.ToolbarItems.Clear();

                    if (this.EffectiveFlowDirection == Xamarin.Forms.EffectiveFlowDirection.RightToLeft)
                    {
                        this.EnableRTL(true);
                    }
                    else
                    {
                        this.EnableRTL(false);
                    }
                }
            }
        }

        private double MeasureToolBar()
        {
            // Adds 4 per item plus 100 for the "fontstyle" item and 48 for each other one. For 10
            // items including fontstyle this gives 40 + 100 + 432 = 572, which OnMeasure uses as
            // the iOS width.
            var items = this.Toolbar.ToolbarItems;
            double height = 0;
            foreach (SfToolbarItem item in items)
            {
                height = height + 4;
                if (item.Name == "fontstyle")
                {
                    height = height + 100;
                }
                else
                {
                    height = height + 48;
                }
            }

            return height;
        }
        #endregion

        private static void OnContentPaddingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var richTextEditor = bindable as SfRichTextEditor;

            if (richTextEditor != null)
            {
                // A null new value or a missing native object skips the call. A padding set that
                // early is not sent by this callback.
                if (newValue != null && richTextEditor.SFRTEView != null && richTextEditor.SFRTEView.NativeObject != null)
                {
                    DependencyService.Get<IFormatter>().SetContentPadding(richTextEditor.SFRTEView.NativeObject, (Thickness)newValue);
                }
            }
        }

        private static void OnShowToolbarPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var richText = bindable as SfRichTextEditor;
            var value = (bool)newValue;

            if (Device.RuntimePlatform != "iOS")
            {
                // Child index 1 is the toolbar grid because of the constructor's add order.
                // Outside iOS that order puts the view first and the toolbar grid second.
                var toolbar = ((IList<View>)(((richText.RteContainerGrid)).Children))[1] as Grid;

                if (toolbar.IsVisible != value)
                {
                    toolbar.IsVisible = value;
                    // Visibility changes only when it differs, and the layout is then refreshed so
                    // the editor row takes the freed or needed space.
                    richText.UpdateChildrenLayout();
                }
            }

            // Native toolbar show and hide are sent on every platform once the native object
            // exists, in addition to the grid visibility above.
            if (richText.SFRTEView != null && richText.SFRTEView.NativeObject != null)
            {
                if (value)
                {
                    DependencyService.Get<IFormatter>().ShowToolbar(richText.SFRTEView.NativeObject);
                }
                else
                {
                    DependencyService.Get<IFormatter>().HideToolbar(richText.SFRTEView.NativeObject);
                }
            }
        }

        private static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Shared by Text and HtmlText. A null value passes through LoadData and
            // FormatInputValue unchanged.
            var richText = bindable as SfRichTextEditor;
            if (richText != null)
            {
                // Skips the reload when the new value equals the text or HTML the native side last
                // reported, so an update from the editor's own typing does not echo back into it.
                if (richText.RawString != (string)newValue && richText.HtmlString != (string)newValue)
                {
                    richText.CurrentString = newValue as string;
                    richText.LoadData(newValue as string);
                }
            }
        }

        private static void OnToolbarOptionsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var editor = bindable as SfRichTextEditor;

            // The toolbar is rebuilt when options change, or when it is still empty. Existing items,
            // including sub toolbar items, are cleared before the rebuild.
            bool isToolbarNullOrZero = editor.Toolbar.ToolbarItems != null && editor.Toolbar.ToolbarItems.Count == 0;
            SfToolbar subToolar = editor.toolbarContainer.SubToolbar;
            if (!newValue.Equals(oldValue) || isToolbarNullOrZero)
            {
                if (isToolbarNullOrZero == false)
                {
                    editor.Toolbar.ClearToolbarItems();
                    if (subToolar.ToolbarItems != null && subToolar.ToolbarItems.Count > 0)
                    {
                        subToolar.ClearToolbarItems();
                    }
                }

                // The rebuild reads editor.ToolbarOptions, which already holds the new value when
                // this callback runs.
                editor.ToolbarHelper.InitializeParentToolbar(editor.ToolbarOptions);
            }
        }

        private static void OnAutoSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var richText = bindable as SfRichTextEditor;
            if (richText != null)
            {
                if (richText.SFRTEView != null && richText.SFRTEView.NativeObject != null)
                {
                    // Only a scroll height request is sent here. Its result is not returned to
                    // this method.
                    DependencyService.Get<IFormatter>().GetScrollHeight(richText.SFRTEView.NativeObject);
                }
            }
        }

        private static void OnToolbarSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var editor = bindable as SfRichTextEditor;
            // The settings are reparented to this editor and every existing toolbar button is
            // recolored from them.
            editor.ToolbarSettings = newValue as ToolbarSettings;
            editor.ToolbarSettings.Parent = editor;
            editor.Toolbar.BackgroundColor = editor.ToolbarSettings.ToolbarBackgroundColor;
            editor.toolbarContainer.SubToolbar.BackgroundColor = editor.ToolbarSettings.ToolbarBackgroundColor;
            editor.SetTextColor(editor.ToolbarSettings.TextColor);
            editor.SetBackgroundColor(editor.ToolbarSettings.BackgroundColor);
        }

        private static void OnPlaceHolderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfRichTextEditor).SetPlaceHolder(newValue as string);
        }

        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfRichTextEditor).SetDefaultFontSize((double)newValue);
        }

        private static void OnFontColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var editor = bindable as SfRichTextEditor;
            Color fontColor = (Color)newValue;
            // The color is sent as an RGB hex string without alpha, for example "#000000" for the
            // default black.
            string htmlCode = editor.GetHexString(fontColor);
            editor.SetDefaultFontColor(htmlCode);
        }

        private static void OnReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor richTextEditor = bindable as SfRichTextEditor;
            // Button visibility is updated before the native read-only flag, so the toolbar
            // reflects the new mode at once.
            richTextEditor.ToolbarHelper.UpdateButtonVisibility();
            var value = (bool)newValue;
            richTextEditor.SetReadOnly(value);
            // Unfocusing happens only when entering read-only mode while focused. Leaving
            // read-only mode does not restore focus.
            if (value && richTextEditor.IsFocused)
            {
                richTextEditor.Unfocus();
            }
        }

        private static void OnBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var editor = bindable as SfRichTextEditor;
            Color backGroundColor = (Color)newValue;
            string htmlCode = editor.GetHexString(backGroundColor);
            editor.SetBackgroundColorForRTE(htmlCode);
        }

        private static void OnMaximumHeightRequestChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor richTextEditor = bindable as SfRichTextEditor;
            if (richTextEditor != null)
            {
                // Both height limit callbacks only trigger a new measure, since OnMeasure reads
                // the limits directly.
                richTextEditor.Invalidate();
            }
        }

        private static void OnMinimumHeightRequestChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor richTextEditor = bindable as SfRichTextEditor;
            if (richTextEditor != null)
            {
                richTextEditor.Invalidate();
            }
        }

        private static void OnDefaultFontPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var richTextEditor = bindable as SfRichTextEditor;
            // The value is treated as base64 font data, a .ttf resource name, or a font name, in
            // that order. A null value is ignored.
            if (newValue != null)
            {
                string newString = (string)newValue;
                string base64String = (string)newValue;
                base64String = base64String.Trim();
                // The trimmed value counts as base64 only when its length is a multiple of 4 and
                // it contains only letters, digits, '+' and '/', with up to three trailing '='.
                // "Arial" (length 5) and "Font.ttf" (contains '.') both fail this test.
                if (base64String.Length % 4 == 0 && System.Text.RegularExpressions.Regex.IsMatch(base64String, @"^[a-zA-Z0-9\+/]*={0,3}$", System.Text.RegularExpressions.RegexOptions.None))
                {
                    richTextEditor.DefaultBase64string = "data:font/ttf;base64," + base64String;
                    richTextEditor.UpdateDefaultFont(richTextEditor.DefaultBase64FontName, richTextEditor.DefaultBase64string);
                }
                else
                {
                    // A name containing ".ttf" or ".TTF" is loaded from an embedded resource of a
                    // calling assembly through SetFontFamily.
                    if (newString.Contains(".ttf") || newString.Contains(".TTF"))
                    {
                        richTextEditor.SetFontFamily(newString);
                    }
                    else
                    {
                        // Any other value is sent as a plain font name under a newly generated
                        // default font name.
                        richTextEditor.UpdateDefaultFont(richTextEditor.DefaultBase64FontName, richTextEditor.DefaultFont);
                    }
                }
            }
        }

        private static void OnPlaceHolderFontColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var editor = bindable as SfRichTextEditor;
            Color fontColor = (Color)newValue;
            string htmlCode = editor.GetHexString(fontColor);
            editor.SetPlaceHolderFontColor(htmlCode);
        }

        private static void OnPlaceHolderFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var richTextEditor = bindable as SfRichTextEditor;
            if (newValue != null)
            {
                string newString = (string)newValue;
                string base64String = (string)newValue;
                base64String = base64String.Trim();
                // Same base64 test as the default font, but the result goes to the placeholder
                // font.
                if (base64String.Length % 4 == 0 && Regex.IsMatch(base64String, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None))
                {
                    richTextEditor.PlaceHolderBase64String = "data:font/ttf;base64," + base64String;
                    richTextEditor.UpdatePlaceHolderFont(richTextEditor.DefaultBase64FontName, richTextEditor.PlaceHolderBase64String);
                }
                else
                {
                    if (newString.Contains(".ttf") || newString.Contains(".TTF"))
                    {
                        // A .ttf name is loaded from an embedded resource. SetPlaceHolderFont also
                        // overwrites DefaultFontName with the cleaned name.
                        richTextEditor.SetPlaceHolderFont(newString);
                    }
                    else
                    {
                        richTextEditor.UpdatePlaceHolderFont(richTextEditor.DefaultBase64FontName, richTextEditor.PlaceHolderFontFamily);
                    }
                }
            }
        }

        private static void OnPlaceHolderFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfRichTextEditor).SetPlaceHolderFontSize((double)newValue);
        }

        private static void OnToolbarPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfRichTextEditor).ChangeToolbarPosition();
        }

        private void ChangeToolbarPosition()
        {
            // Requires both the editor view and the toolbar grid to be in the grid, so the row
            // swaps have something to move.
            if (this.RteContainerGrid != null && this.RteContainerGrid.Children != null && this.RteContainerGrid.Children.Count >= 2)
            {
                if (Device.RuntimePlatform != "iOS")
                {
                    if (this.ToolbarPosition == ToolbarPosition.Bottom)
                    {
                        // Bottom gives the editor the Star row 0 and the toolbar the Auto row 1.
                        // Top swaps both row sizes and row assignments, so the editor keeps the
                        // remaining space.
                        this.RteContainerGrid.RowDefinitions[0].Height = GridLength.Star;
                        this.RteContainerGrid.RowDefinitions[1].Height = GridLength.Auto;
                        Grid.SetRow(this.SFRTEView, 0);
                        Grid.SetRow(this.toolbarContainer.ToolbarGrid, 1);
                    }
                    else if (this.ToolbarPosition == ToolbarPosition.Top)
                    {
                        this.RteContainerGrid.RowDefinitions[0].Height = GridLength.Auto;
                        this.RteContainerGrid.RowDefinitions[1].Height = GridLength.Star;
                        Grid.SetRow(this.SFRTEView, 1);
                        Grid.SetRow(this.toolbarContainer.ToolbarGrid, 0);
                    }
                }
                else
                {
                    // On iOS the toolbar is not part of this grid, so placement is delegated to
                    // the native side.
                    if (this.SFRTEView.NativeObject != null)
                    {
                        DependencyService.Get<IFormatter>().SetToolbarPosition(this.SFRTEView.NativeObject);
                    }
                }
            }
        }

        private static void OnCursorPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var editor = bindable as SfRichTextEditor;
            // The new value is pushed only when it differs from the last known position. This
            // stops a position reported by the native side from being sent back.
            if (editor != null && editor.InternalCursorPosition != System.Convert.ToInt32(newValue))
            {
                editor.InternalCursorPosition = editor.CursorPosition;
                if (Device.RuntimePlatform == "UWP")
                {
                    // On UWP the editor is focused before the position is set. Focus is refused
                    // while ReadOnly.
                    editor.Focus();
                }

                if (Device.RuntimePlatform != "iOS")
                {
                    // iOS is skipped, so on iOS the property only records the value.
                    editor.SetCursorPosition(newValue.ToString());
                }
            }
        }

        private string ReturnSizeValue(int size)
        {
            // -1 means no size was given and becomes an empty string. Other values are formatted
            // with the current culture, so 300 becomes "300".
            if (size == -1)
            {
                return string.Empty;
            }
            else
            {
                return size.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        private byte[] GetImageStreamAsBytes(Stream input)
        {
            // Reads in 16 KB chunks until Read returns 0, collecting everything in memory. A 40 KB
            // stream takes three reads of 16, 16 and 8 KB.
            var buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        private void Editor_Focused(object sender, EventArgs e)
        {
            // These two handlers are the only writers of IsFocusedValue, which backs the public
            // IsFocused property.
            this.IsFocusedValue = true;
        }

        private void Editor_UnFocused(object sender, EventArgs e)
        {
            this.IsFocusedValue = false;
        }

        /// <summary>
        /// Counter behind DefaultBase64FontName. It only grows, so the generated font names stay
        /// distinct for this editor's lifetime.
        /// </summary>
        private int defaultFontCount = 0;
    }
}
