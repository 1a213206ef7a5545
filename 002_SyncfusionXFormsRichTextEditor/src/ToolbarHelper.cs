/*
 * Builds the rich text editor's formatting toolbar and keeps it in step with the editor.
 * InitializeParentToolbar creates one item per enabled option and wires each click to a formatting
 * call on the editor. On UWP it builds combo boxes and pop-out color grids; on other platforms it
 * builds plain buttons that open dialog pickers or a shared sub-toolbar. The sub-toolbar is built
 * once, on first need, and holds the color swatches, alignment choices and hyperlink actions;
 * ShowToolbarItems reveals one group at a time. The toolbarParent field records which parent
 * opened it, so a swatch click knows whether to set font or highlight color. UpdateToolbar takes a
 * status snapshot from the editor and writes it back into toggle states, labels and color borders
 * on the main thread.
 */
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Keeps a reference to every item it creates so that later status updates and read-only
    /// switches can restyle them. Options that were not enabled leave their fields null, which is
    /// why most update methods test for null before touching an item.
    /// </summary>
    internal class ToolbarHelper
    {
        #region variable

        /// <summary>
        /// Light background that CreatePickerStyle gives to the picker border when no theme is
        /// applied.
        /// </summary>
        private readonly Color gRAYCOLOR = Color.FromHex("#FAFAFA");
        /// <summary>
        /// Backing list for the UWP font-family combo box. It starts with a single placeholder
        /// name, and ApplyFontFamily ignores selections while that is the only entry.
        /// </summary>
        private List<string> fontFamily;
        /// <summary>
        /// Each ID string becomes the Name of its matching toolbar item. The indent, clear-format,
        /// undo and redo items get no Name, so lookups by Name cannot find them.
        /// </summary>
        private readonly string bOLDID = "bold";
        private readonly string iTALICID = "italic";
        private readonly string uNDERLINEID = "underline";
        private readonly string fONTCOLORID = "fontcolor";
        private readonly string bACKCOLORID = "backcolor";
        private readonly string fONTSIZEID = "fontsize";
        private readonly string fONTSTYLEID = "fontstyle";
        private readonly string aLIGNMENTID = "alignment";
        private readonly string uNORDEREDLISTID = "unorderedlist";
        private readonly string oRDEREDLISTID = "orderedlist";
        private readonly string hYPERLINKID = "hyperlink";
        private readonly string iNSERTIMAGEID = "insertimages";
        private readonly string fONTFAMILYID = "fontfamily";
        private readonly string subScriptID = "subscript";
        private readonly string superScriptID = "superscript";

        /// <summary>
        /// Code points in the icon font chosen by the font field. Android and the other platforms
        /// load different font files, so the same action can map to a different code point on each.
        /// Keep every pair in step with the font file used on that platform.
        /// </summary>
        private readonly string bold = Device.RuntimePlatform == Device.Android ? "\uE701" : "\uE703";
        private readonly string italic = Device.RuntimePlatform == Device.Android ? "\uE708" : "\uE709";
        private readonly string underline = Device.RuntimePlatform == Device.Android ? "\uE70D" : "\uE705";
        private readonly string close = Device.RuntimePlatform == Device.Android ? "\uE70E" : "\uE70E";
        private readonly string fontColor = Device.RuntimePlatform == Device.Android ? "\uE70A" : "\uE707";
        private readonly string backColor = Device.RuntimePlatform == Device.Android ? "\uE70C" : "\uE702";
        private readonly string leftAlignment = Device.RuntimePlatform == Device.Android ? "\uE703" : "\uE704";
        private readonly string rightAlignment = Device.RuntimePlatform == Device.Android ? "\uE707" : "\uE706";
        private readonly string centerAlignment = Device.RuntimePlatform == Device.Android ? "\uE705" : "\uE70C";
        private readonly string justify = Device.RuntimePlatform == Device.Android ? "\uE700" : "\uE701";
        private readonly string bulletList = Device.RuntimePlatform == Device.Android ? "\uE706" : "\uE708";
        private readonly string numberList = Device.RuntimePlatform == Device.Android ? "\uE704" : "\uE70A";
        private readonly string increaseIndent = Device.RuntimePlatform == Device.Android ? "\uE70F" : "\uE711";
        private readonly string decreaseIndent = Device.RuntimePlatform == Device.Android ? "\uE710" : "\uE70F";
        private readonly string clearFormat = Device.RuntimePlatform == Device.Android ? "\uE711" : "\uE710";
        /// <summary>
        /// Undo and redo use the same code point on every platform, and their buttons are only
        /// created on UWP.
        /// </summary>
        private readonly string undo = "\uE717";
        private readonly string redo = "\uE718";
        private readonly string hyperlink = Device.RuntimePlatform == Device.Android ? "\uE709" : "\uE70B";
        private readonly string insertImage = Device.RuntimePlatform == Device.Android ? "\uE702" : "\uE700";

        private readonly string superScript = Device.RuntimePlatform == Device.Android ? "\uE71C" : "\uE71C";
        private readonly string subScript = Device.RuntimePlatform == Device.Android ? "\uE71D" : "\uE71D";

        /// <summary>
        /// These items are created only when their option is enabled. UpdateToolbar passes them to
        /// UpdateToolbarItem, which skips null items.
        /// </summary>
        private SfToolbarItem superScriptButton;
        private SfToolbarItem subScriptButton;

        /// <summary>
        /// Background that marks a checked or active item. When a theme is applied, UpdateToolbar
        /// replaces it with the theme's ButtonToggleColor. ApplyVSMToButton copies the value into
        /// its visual-state setters at creation, so a later change here does not reach those
        /// setters.
        /// </summary>
        private Color TOGGLECOLOR = Color.FromRgb(227,227,227);
        /// <summary>
        /// Font family for every icon glyph, chosen per platform: a family name on iOS, a
        /// file-and-family asset reference on Android and a packaged-file URI on other platforms.
        /// </summary>
        private string font = Device.RuntimePlatform == Device.iOS ? "Font Stepprogress icon" : Device.RuntimePlatform == Device.Android ? "SfRTE_Font_Fabric.ttf#" : "ms-appx:///Syncfusion.SfRichTextEditor.XForms.UWP/V3 Xamarin iOS uwp new.ttf# V3 Xamarin iOS uwp new";
        /// <summary>
        /// These picker-style buttons exist only outside UWP, where their text shows the current
        /// size, paragraph format or family. UWP uses the combo-box properties further down
        /// instead.
        /// </summary>
        private SfToolbarItem fontSizeButton;
        private SfToolbarItem fontStyleButton;
        private SfToolbarItem fontFamilyButton;
        private SfToolbarItem boldButton;
        private SfToolbarItem italicButton;
        private SfToolbarItem underlineButton;
        /// <summary>
        /// Outside UWP, one button opens the alignment sub-toolbar, and UpdateAlignment changes its
        /// glyph to show the current alignment.
        /// </summary>
        private SfToolbarItem alignmentButton;

        /// <summary>
        /// Plain command buttons with no checked state, so UpdateToolbar never restyles them.
        /// </summary>
        private SfToolbarItem increaseIndentButton;
        private SfToolbarItem decreaseIndentButton;
        private SfToolbarItem clearFormatButton;
        private SfToolbarItem bulletListButton;
        private SfToolbarItem numberListButton;
        private SfToolbarItem undoButton;
        private SfToolbarItem redoButton;
        private SfToolbarItem hyperlinkButton;
        private SfToolbarItem insertImageButton;

        //Alignment ToolbarItem
        private SfToolbarItem leftAlignmentButton;
        /// <summary>
        /// The four alignment choices in the sub-toolbar. They stay null until
        /// InitializeSubToolBarOnDemand first builds it, which is why the theme refresh checks all
        /// four before restyling them.
        /// </summary>
        private SfToolbarItem justifyAlignmentButton;
        private SfToolbarItem rightAlignmentButton;
        private SfToolbarItem centerAlignmentButton;

        //Color Picker Button
        private SfButtonItemExt fontColorButton;
        /// <summary>
        /// The color buttons are SfButtonItemExt so that a surrounding Border can show the current
        /// color. UpdateFontColor writes the color into Border.BorderColor, and SetColorBorder
        /// later reads it back to highlight the matching swatch.
        /// </summary>
        private SfButtonItemExt backcolorButton;

        /// <summary>
        /// UWP-only pop-out palettes. Each one is created on the first click of its color button
        /// and added to the editor's container grid, hidden.
        /// </summary>
        internal ColorGridForDesktop FontColorGrid { get; set; }
        internal ColorGridForDesktop BackColorGrid { get; set; }
        /// <summary>
        /// Close button for the sub-toolbar. It is placed straight into SubToolbarGrid rather than
        /// into the item collection, so ShowToolbarItems never hides it.
        /// </summary>
        private SfButtonItemExt closeButton;
        /// <summary>
        /// Records which parent opened the sub-toolbar: "FontColor", "BgColor", "Alignment" or
        /// "hyperlink". Colorbtn_Clicked treats every value other than "FontColor" as a
        /// highlight-color request.
        /// </summary>
        private string toolbarParent;
        /// <summary>
        /// The link insert/edit popup, built lazily by InitializeHyperlinkLayout. Its
        /// decline-button text also serves as the insert-or-edit flag that InsertHyperlink reads.
        /// </summary>
        internal SfPopupLayout HyperlinkLayout { get; set; }
        internal SfPopupLayout EditLinkLayout { get; set; }
        internal StackLayout PopStack { get; set; }
        internal Label Urllabel { get; set; }
        internal Label DisplayTextLabel { get; set; }
        /// <summary>
        /// Backing fields for the lazy entry properties below. Assigning null here makes the next
        /// get build a fresh entry.
        /// </summary>
        internal CustomEntry HyperLinkTextEntryValue { get; set; }
        internal CustomEntry HyperLinkUrlEntryValue { get; set; }
        private SfToolbar toolbar;
        private SfRichTextEditor richTextEditor;
        private SfToolbarContainer toolbarContainer;
        /// <summary>
        /// Footer buttons captured by CreateFooterGrid so that ApplyThemeForPicker can recolor them
        /// each time a picker opens.
        /// </summary>
        internal Button PickersizeSelectButton { get; set; }
        internal Button PickersizeCancelButton { get; set; }
        internal Button PickerFontstyleSelectButton { get; set; }
        internal Button PickerFontstyleCancelButton { get; set; }
        internal Button PickerFontFamilySelectButton { get; set; }
        internal Button PickerFontFamilyCancelButton { get; set; }
        /// <summary>
        /// Assigned only in UpdateToolbar, and only while a theme is applied.
        /// </summary>
        internal SfToolbarStatus CurrentToolbarStatus { get; set; }

        /// <summary>
        /// Created on first read with the editor attached, a placeholder and an automation id. The
        /// popup content and the status updates all share this one instance.
        /// </summary>
        internal CustomEntry HyperLinkUrlEntry
        {
            get
            {
                if (HyperLinkUrlEntryValue == null)
                {
                    HyperLinkUrlEntryValue = new CustomEntry()
                    {
                        RichTextEditor = this.richTextEditor,
                        Placeholder = RichTextEditorResourceManager.URLPlaceHolder,
                        AutomationId = RichTextEditorResourceManager.URLTextEntry,
                    };
                }
                return HyperLinkUrlEntryValue;
            }

            set { HyperLinkUrlEntryValue = value; }
        }

        /// <summary>
        /// Same lazy pattern as HyperLinkUrlEntry, for the link's display text.
        /// </summary>
        internal CustomEntry HyperLinkTextEntry
        {
            get
            {
                if (HyperLinkTextEntryValue == null)
                {
                    HyperLinkTextEntryValue = new CustomEntry()
                    {
                        RichTextEditor = this.richTextEditor,
                        Placeholder = RichTextEditorResourceManager.DisplayTextPlaceHolder,
                        AutomationId = RichTextEditorResourceManager.DisplayTextEntry,
                    };
                }
                return HyperLinkTextEntryValue;
            }
            set { HyperLinkTextEntryValue = value; }
        }


        //Font Size
        internal SfComboBoxExt FontSizeCombobox { get; set; }

        /// <summary>
        /// UWP-only combo boxes; they stay null on other platforms, where the picker buttons are
        /// used instead.
        /// </summary>
        internal SfComboBoxExt FontStylecombobox { get; set; }

        internal SfComboBoxExt AlignmentCombobox { get; set; }

        internal SfComboBoxExt FontFamilyCombobox { get; set; }


        /// <summary>
        /// Android dialog pickers. Each is created on the first click of its toolbar button and
        /// then reused.
        /// </summary>
        internal Syncfusion.SfPicker.XForms.SfPicker SizePicker { get; set; }

        internal Syncfusion.SfPicker.XForms.SfPicker StylePicker { get; set; }

        internal Syncfusion.SfPicker.XForms.SfPicker FontFamilyPicker { get; set; }

        /// <summary>
        /// Font names already registered with the editor through SetFont. It stays null until the
        /// first font is registered; SetorApplyFont uses it to choose between registering and
        /// applying.
        /// </summary>
        internal List<string> InstalledFonts { get; set; }

        #endregion

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="toolbar"></param>
        /// <param name="editor"></param>
        /// <param name="toolbarContainer"></param>
        internal ToolbarHelper(SfToolbar toolbar, SfRichTextEditor editor, SfToolbarContainer toolbarContainer)
        {
            // Construction only stores references. No toolbar items exist until
            // InitializeParentToolbar is called.
            InstalledFonts = null; 
            this.toolbar = toolbar;
            this.richTextEditor = editor;
            this.toolbarContainer = toolbarContainer;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Closes the size, alignment and paragraph-format drop-downs when they exist. The
        /// font-family combo is not touched here.
        /// </summary>
        internal void CollapseComboBox()
        {
            if (FontSizeCombobox != null)
            {
                FontSizeCombobox.Combobox.IsDropDownOpen = false;
            }
            if (AlignmentCombobox != null)
            {
                AlignmentCombobox.Combobox.IsDropDownOpen = false;
            }
            if (FontStylecombobox != null)
            {
                FontStylecombobox.Combobox.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Chooses insert or edit from the popup's decline-button text. InitializeHyperlinkLayout
        /// and HyperlinkLayout_Opened set that text to the Insert resource, and
        /// EditHyperlinkButton_Clicked sets "UPDATE", which takes the edit branch. The call comes
        /// from DeclineButtonCustomCommand, which is attached to HyperlinkLayout, so the popup
        /// exists here.
        /// </summary>
        internal void InsertHyperlink()
        {
            if (HyperlinkLayout.PopupView.DeclineButtonText.Contains("INSERT"))
            {
                richTextEditor.InsertHyperlink(HyperLinkUrlEntry.Text, HyperLinkTextEntry.Text);
            }
            else
            {
                richTextEditor.EditHyperlink(HyperLinkUrlEntry.Text, HyperLinkTextEntry.Text);
            }
        }

        /// <summary>
        /// Wraps the current stream collection in new arguments, stores them on the editor and runs
        /// FontButtonCommand if it accepts them. Unlike FontFamilyButton_Clicked, it does not raise
        /// OnFontFamilyChange or read the collection back.
        /// </summary>
        internal void UpdateFontCollection()
        {
            richTextEditor.FontEventArgs = new FontButtonClickedEventArgs(this.FontFamilyStreamCollection);
            if (richTextEditor.FontButtonCommand != null && richTextEditor.FontButtonCommand.CanExecute(richTextEditor.FontEventArgs))
                richTextEditor.FontButtonCommand.Execute(richTextEditor.FontEventArgs);
        }

        /// <summary>
        /// Maps each font family name to its font stream. FontFamilyButton_Clicked refreshes it
        /// from the editor's FontEventArgs after the command and event have run, and
        /// ApplyFontFamily looks up the selected name in the editor's FontEventArgs.
        /// </summary>
        internal Dictionary<string, Stream> FontFamilyStreamCollection { get; set; }

        /// <summary>
        /// The blocks run in a fixed order. With left-to-right flow each item is appended, so the
        /// toolbar reads in this order; with right-to-left flow each is inserted at index 0, so the
        /// order reverses. The UWP combo boxes are always appended, whatever the flow direction.
        /// </summary>
        internal void InitializeParentToolbar(ToolbarOptions toolbarOptionsValue)
        {
#region Bold
            // Each block runs only if its flag is set in the options or the options equal All (see
            // CanCreateToolbarItem).
            if (CanCreateToolbarItem(ToolbarOptions.Bold, toolbarOptionsValue))
            {
                this.boldButton = CreateToolbarItem(bold, "Text");
                // Puts the button in the accessibility tree and gives it a stable automation id.
                // ApplyVSMToButton then makes it checkable, so that UpdateToolbarItem's IsChecked
                // drives its look when no theme is applied.
                AutomationProperties.SetIsInAccessibleTree(this.boldButton.Button, true);
                this.boldButton.Button.AutomationId = RTEResources.Sfrte_boldbutton;
                this.boldButton.Clicked += BoldButton_Clicked;
                this.boldButton.Name = bOLDID;
                this.ApplyVSMToButton(boldButton.Button);
            }
#endregion

#region Italic
            if (CanCreateToolbarItem(ToolbarOptions.Italic, toolbarOptionsValue))
            {
                this.italicButton = CreateToolbarItem(italic, "Text");
                AutomationProperties.SetIsInAccessibleTree(this.italicButton.Button, true);
                this.italicButton.Button.AutomationId = RTEResources.Sfrte_italicbutton;
                this.italicButton.Clicked += ItalicButton_Clicked;
                this.italicButton.Name = iTALICID;
                this.ApplyVSMToButton(italicButton.Button);
            }
#endregion

#region Underline
            if (CanCreateToolbarItem(ToolbarOptions.Underline, toolbarOptionsValue))
            {
                this.underlineButton = CreateToolbarItem(underline, "Text");
                AutomationProperties.SetIsInAccessibleTree(this.underlineButton.Button, true);
                this.underlineButton.Button.AutomationId = RTEResources.Sfrte_underlinebutton;
                this.underlineButton.Clicked += UnderlineButton_Clicked;
                this.underlineButton.Name = uNDERLINEID;
                this.ApplyVSMToButton(underlineButton.Button);
            }
#endregion

#region FontColor
            // The font-color button goes through CreateColorbutton rather than CreateToolbarItem
            // because it needs the bordered SfButtonItemExt used to show the current color.
            if (CanCreateToolbarItem(ToolbarOptions.FontColor, toolbarOptionsValue))
            {
                this.fontColorButton = CreateColorbutton(fontColor, "Color");
                AutomationProperties.SetIsInAccessibleTree(this.fontColorButton.Button, true);
                this.fontColorButton.Button.AutomationId = RTEResources.Sfrte_fontcolorbutton;
                this.fontColorButton.Clicked += FontColorButton_Clicked;
                this.fontColorButton.Name = fONTCOLORID;
                this.DisableButton<SfCustomButton>(this.fontColorButton.Button);
            }
#endregion

#region BackColor
            if (CanCreateToolbarItem(ToolbarOptions.HighlightColor, toolbarOptionsValue))
            {
                this.backcolorButton = CreateColorbutton(backColor, "Color");
                AutomationProperties.SetIsInAccessibleTree(this.backcolorButton.Button, true);
                this.backcolorButton.Button.AutomationId = RTEResources.Sfrte_backcolorbutton;
                this.backcolorButton.GroupName = "Color";
                this.backcolorButton.Clicked += BackcolorButton_Clicked;
                this.backcolorButton.Name = bACKCOLORID;
                this.DisableButton<SfCustomButton>(this.backcolorButton.Button);
            }
#endregion

#region FontSize
            if (CanCreateToolbarItem(ToolbarOptions.FontSize, toolbarOptionsValue))
            {
                // UWP gets an inline combo box; other platforms get a button that opens a dialog
                // picker. The Name goes on whichever object was built.
                if (Device.RuntimePlatform != Device.UWP)
                {
                    CreateFontSizeItem();
                    fontSizeButton.Name = fONTSIZEID;
                }
                else
                {
                    CreateFontSizeItemforUWP();
                    this.FontSizeCombobox.Name = fONTSIZEID;
                }
            }
#endregion

#region Font
            // Same platform split for font family. The non-UWP button's label starts with a
            // default font name, and the UWP combo starts with a single placeholder entry.
            if (CanCreateToolbarItem(ToolbarOptions.Font, toolbarOptionsValue))
            {
                if (Device.RuntimePlatform != Device.UWP)
                {
                    CreateFontFamilyPicker();
                    fontFamilyButton.Name = fONTFAMILYID;
                }
                else
                {
                    CreateFontFamilyItemforUWP();
                    FontFamilyCombobox.Name = fONTFAMILYID;
                }
            }
#endregion

#region SubScript
            if (CanCreateToolbarItem(ToolbarOptions.SubScript, toolbarOptionsValue))
            {
                this.subScriptButton = CreateToolbarItem(subScript, "Text");
                AutomationProperties.SetIsInAccessibleTree(this.subScriptButton.Button, true);
                this.subScriptButton.Button.AutomationId = RTEResources.Sfrte_subscriptbutton;
                this.subScriptButton.Clicked += SubScriptButton_Clicked;
                this.subScriptButton.Name = subScriptID;
                this.ApplyVSMToButton(subScriptButton.Button);
            }
#endregion

#region SuperScript
            if (CanCreateToolbarItem(ToolbarOptions.SuperScript, toolbarOptionsValue))
            {
                this.superScriptButton = CreateToolbarItem(superScript, "Text");
                AutomationProperties.SetIsInAccessibleTree(this.superScriptButton.Button, true);
                this.superScriptButton.Button.AutomationId = RTEResources.Sfrte_superscriptbutton;
                this.superScriptButton.Clicked += SuperScriptButton_Clicked;
                this.superScriptButton.Name = superScriptID;
                this.ApplyVSMToButton(superScriptButton.Button);
            }
#endregion

#region FontStyle
            // The ParagraphFormat option controls the heading and paragraph selector, which this
            // class calls font style.
            if (CanCreateToolbarItem(ToolbarOptions.ParagraphFormat, toolbarOptionsValue))
            {
                if (Device.RuntimePlatform != Device.UWP)
                {
                    CreateFontStylesItem();
                    fontStyleButton.Name = fONTSTYLEID;
                }

                else
                {
                    CreateFontStyleItemforUWP();
                    FontStylecombobox.Name = fONTSTYLEID;
                }
            }
#endregion

#region List
            // Both list buttons share the "List" group and are checkable. UpdateToolbar checks
            // them from status.unorderedlist and status.orderedlist.
            if (CanCreateToolbarItem(ToolbarOptions.BulletList, toolbarOptionsValue))
            {
                this.bulletListButton = CreateToolbarItem(bulletList, "List");
                AutomationProperties.SetIsInAccessibleTree(this.bulletListButton.Button, true);
                this.bulletListButton.Button.AutomationId = RTEResources.Sfrte_bulletlistbutton;
                this.bulletListButton.Clicked += BulletListButton_Clicked;
                this.bulletListButton.Name = uNORDEREDLISTID;
                this.ApplyVSMToButton(bulletListButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.NumberList, toolbarOptionsValue))
            {
                this.numberListButton = CreateToolbarItem(numberList, "List");
                AutomationProperties.SetIsInAccessibleTree(this.numberListButton.Button, true);
                this.numberListButton.Button.AutomationId = RTEResources.Sfrte_numberlistbutton;
                this.numberListButton.Clicked += NumberedListButton_Clicked;
                this.numberListButton.Name = oRDEREDLISTID;
                this.ApplyVSMToButton(numberListButton.Button);
            }
#endregion

#region FontAlignment
            // Outside UWP, alignment is one button that opens the alignment sub-toolbar, and its
            // glyph later shows the current alignment. On UWP a combo box lists the four choices
            // instead, and it gets no Name.
            if (CanCreateToolbarItem(ToolbarOptions.Alignment, toolbarOptionsValue))
            {
                if (Device.RuntimePlatform != Device.UWP)
                {
                    this.alignmentButton = CreateToolbarItem(leftAlignment, "Alignment");
                    AutomationProperties.SetIsInAccessibleTree(this.alignmentButton.Button, true);
                    this.alignmentButton.Button.AutomationId = RTEResources.Sfrte_alignmentbutton;
                    this.alignmentButton.Clicked += Alignment_Clicked;
                    this.alignmentButton.Name = aLIGNMENTID;
                    this.alignmentButton.GroupName = "Alignment";
                    this.DisableButton<SfCustomButton>(this.alignmentButton.Button);
                }
                else
                {
                    // Adds the UWP alignment combo box, bound to DataSourceViewModel.
                    CreateFontAlignmentItem();
                }
            }
#endregion

#region Indent
            if (CanCreateToolbarItem(ToolbarOptions.IncreaseIndent, toolbarOptionsValue))
            {
                this.increaseIndentButton = CreateToolbarItem(increaseIndent, "Indent");
                AutomationProperties.SetIsInAccessibleTree(this.increaseIndentButton.Button, true);
                this.increaseIndentButton.Button.AutomationId = RTEResources.Sfrte_increaseindentbutton;
                this.increaseIndentButton.Clicked += IncreaseIndentButton_Clicked;
                this.DisableButton<SfCustomButton>(this.increaseIndentButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.DecreaseIndent, toolbarOptionsValue))
            {
                this.decreaseIndentButton = CreateToolbarItem(decreaseIndent, "Indent");
                AutomationProperties.SetIsInAccessibleTree(this.decreaseIndentButton.Button, true);
                this.decreaseIndentButton.Button.AutomationId = RTEResources.Sfrte_decreaseindentbutton;
                this.decreaseIndentButton.Clicked += DecreaseIndentButton_Clicked;
                this.DisableButton<SfCustomButton>(this.decreaseIndentButton.Button);
            }
#endregion

#region InsertImage
            // Built inline rather than through CreateToolbarItem, so changes to that helper's
            // styling do not reach this button.
            if (CanCreateToolbarItem(ToolbarOptions.InsertImage, toolbarOptionsValue))
            {
                this.insertImageButton = new SfToolbarItem(this.richTextEditor) { Text = insertImage };
                this.insertImageButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                this.insertImageButton.Button.FontFamily = this.font;
                this.insertImageButton.Button.FontSize = 18;
                this.insertImageButton.GroupName = "InsertImage";
                AutomationProperties.SetIsInAccessibleTree(this.insertImageButton.Button, true);
                this.insertImageButton.Button.AutomationId = RTEResources.Sfrte_insertimagebutton;
                this.insertImageButton.Clicked += InsertImageButton_Clicked;
                // Same flow-direction rule as the other items: appended for left-to-right,
                // inserted at the front for right-to-left.
                if(richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                    toolbar.ToolbarItems.Add(this.insertImageButton);
                else
                    toolbar.ToolbarItems.Insert(0,this.insertImageButton);
                this.DisableButton<SfCustomButton>(this.insertImageButton.Button);
                this.insertImageButton.Name = iNSERTIMAGEID;
            }
#endregion

#region Hyperlink
            if (CanCreateToolbarItem(ToolbarOptions.Hyperlink, toolbarOptionsValue))
            {
                this.hyperlinkButton = CreateToolbarItem(hyperlink, "Hyperlink");
                this.hyperlinkButton.Name = hYPERLINKID;
                AutomationProperties.SetIsInAccessibleTree(this.hyperlinkButton.Button, true);
                this.hyperlinkButton.Button.AutomationId = RTEResources.Sfrte_hyperlinkbutton;
                this.hyperlinkButton.Clicked += HyperlinkButton_Clicked;
                this.DisableButton<SfCustomButton>(this.hyperlinkButton.Button);
            }
#endregion

#region ClearFormat
            if (CanCreateToolbarItem(ToolbarOptions.ClearFormat, toolbarOptionsValue))
            {
                this.clearFormatButton = CreateToolbarItem(clearFormat, "Clear");
                AutomationProperties.SetIsInAccessibleTree(this.clearFormatButton.Button, true);
                this.clearFormatButton.Button.AutomationId = RTEResources.Sfrte_clearformattbutton;
                this.clearFormatButton.Clicked += ClearFormatButton_Clicked;
                this.DisableButton<SfCustomButton>(this.clearFormatButton.Button);
            }
#endregion

#region UndoRedo
            // Undo and redo exist only on UWP, and only when no theme is applied. They start
            // disabled with fixed grey styling until UpdateUndoRedoStatus enables them from the
            // editor's EnableUndo and EnableRedo flags.
            if (Device.RuntimePlatform == Device.UWP)
            {
                if (CanCreateToolbarItem(ToolbarOptions.Undo, toolbarOptionsValue) && !this.richTextEditor.IsThemeApplied)
                {
                    this.undoButton = CreateToolbarItem(undo, "UndoRedo");
                    this.undoButton.Clicked += UndoButton_Clicked;
                    this.undoButton.Button.IsEnabled = false;
                    this.undoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    this.undoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    this.undoButton.Button.TextColor = Color.FromHex("#4D333333");
                }
                if (CanCreateToolbarItem(ToolbarOptions.Redo, toolbarOptionsValue) && !this.richTextEditor.IsThemeApplied)
                {
                    this.redoButton = CreateToolbarItem(redo, "UndoRedo");
                    this.redoButton.Clicked += RedoButton_Clicked;
                    this.redoButton.Button.IsEnabled = false;
                    this.redoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    this.redoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    this.redoButton.Button.TextColor = Color.FromHex("#4D333333");
                }
            }
            #endregion
        }

        internal void OpenLink(string url)
        {
            StringBuilder temp = new StringBuilder(url);
            string link = string.Empty;

            if (temp.Length > 8)
                for (int i = 0; i < 8; i++)
                {
                    link += temp[i];
                    if (link == "http://")
                        break;
                }

            if (link == "http://" || link == "https://")
            {
                Device.OpenUri(new Uri(url));
            }
            else
            {
                Device.OpenUri(new Uri("http://" + url));
            }
        }

        /// <summary>
        /// UWP only. It expects both color grids and all three combo boxes to exist, since it does
        /// no null checks.
        /// </summary>
        internal void CloseSubToolBarItems()
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                FontColorGrid.IsVisible = false;
                BackColorGrid.IsVisible = false;
                this.FontSizeCombobox.ComboBox.IsDropDownOpen = false;
                this.FontStylecombobox.ComboBox.IsDropDownOpen = false;
                this.AlignmentCombobox.ComboBox.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// The first use of a name registers the font with the editor from its stream and records
        /// the name; later uses apply it by name only. Example: picking FamilyA calls SetFont and
        /// leaves the list as [FamilyA]; picking FamilyA again calls ApplyFont. The stream can be
        /// null when the name was missing from the collection, and it is passed on as is.
        /// </summary>
        internal void SetorApplyFont(string selectedString,Stream stream)
        {
            if (this.InstalledFonts == null || (this.InstalledFonts != null && !this.InstalledFonts.Contains(selectedString)))
            {
                this.richTextEditor.SetFont(selectedString, stream);
                if (this.InstalledFonts == null)
                    this.InstalledFonts = new List<string>();
                this.InstalledFonts.Add(selectedString);
            }
            else
                this.richTextEditor.ApplyFont(selectedString);
        }

        /// <summary>
        /// Despite its name, this changes enabled state and colors, not visibility. It repaints the
        /// toolbar surfaces for read-only or editable mode, then runs every item through
        /// DisableButton, which either disables or re-enables it according to ReadOnly.
        /// </summary>
        internal void UpdateButtonVisibility()
        {
            if (this.richTextEditor.ReadOnly)
            {
                richTextEditor.Toolbar.BackgroundColor = Color.FromHex("#FAFAFA");
                richTextEditor.GetToolbarContainer().ToolbarGrid.BackgroundColor = Color.FromHex("#FAFAFA");
                richTextEditor.GetToolbarContainer().SubToolbarGrid.BackgroundColor = Color.FromHex("#FAFAFA");
                richTextEditor.GetToolbarContainer().SubToolbar.BackgroundColor = Color.FromHex("#FAFAFA");
            }
            else
            {
                richTextEditor.Toolbar.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                richTextEditor.GetToolbarContainer().ToolbarGrid.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                richTextEditor.GetToolbarContainer().SubToolbarGrid.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                richTextEditor.GetToolbarContainer().SubToolbar.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            }

            // Combo-box items get the combo-box branch of DisableButton. Color items also have
            // their borders cleared, which removes any current-color indicator.
            foreach (SfToolbarItem item in richTextEditor.Toolbar.ToolbarItems)
            {
                if (item is SfComboBoxExt)
                {
                    var comboBoxExt = item as SfComboBoxExt;
                    this.DisableButton<SfComboBox>(comboBoxExt.ComboBox);
                }
                else if (item != null)
                {
                    var buttonExt = item as SfButtonItemExt;
                    if (buttonExt != null)
                    {
                        buttonExt.Border.BorderColor = Color.Transparent;
                        buttonExt.Button.BorderColor = Color.Transparent;
                    }
                    this.DisableButton<SfCustomButton>(item.Button);
                }
            }
        }

        /// <summary>
        /// The existing-link path needs three things: a selection, and both a URL and a title from
        /// the editor. When all are present it shows the open/edit/remove sub-toolbar instead of
        /// the popup; otherwise it opens the popup with the URL entry prefilled. The popup is built
        /// first, so both paths can rely on HyperlinkLayout and the entries.
        /// </summary>
        internal void HyperlinkButtonClicked()
        {
            InitializeHyperlinkLayout();
            if(richTextEditor.IsThemeApplied)
                HyperlinkLayout.PopupView.PopupStyle.BorderColor = richTextEditor.ToolbarSettings.PopupBorderColor;
            HideColorSubToolBar();
            var selectedText = richTextEditor.SelectedText;
            // A null selection leaves the display-text entry as it was. An empty selection writes
            // an empty string into it.
            if (selectedText != null)
            {
                HyperLinkTextEntry.Text = selectedText;
            }
            // Called after the selection is read and before either branch opens its UI.
            richTextEditor.PreserveRange();
            if (!string.IsNullOrEmpty(selectedText) && !string.IsNullOrEmpty(richTextEditor.URLString) && !string.IsNullOrEmpty(richTextEditor.TitleText))
            {
                HyperLinkTextEntry.Text = richTextEditor.TitleText;
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                InitializeSubToolBarOnDemand();
                this.toolbarParent = "hyperlink";
                this.toolbarContainer.SubToolbar.ParentItem = "hyperlink";
                this.toolbarContainer.SubToolbarGrid.IsVisible = true;
                this.ShowToolbarItems(this.toolbarContainer.SubToolbar.ToolbarItems, "hyperlink");
            }
            else
            {
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                HyperlinkLayout.Parent = richTextEditor;
                HyperlinkLayout.Show(false);
            }
            // Theme colors are reapplied on every opening rather than only when the popup is
            // built, so the popup picks up the current ToolbarSettings.
            if (richTextEditor.IsThemeApplied)
            {
                PopStack.BackgroundColor = HyperlinkLayout.PopupView.PopupStyle.FooterBackgroundColor;
                if (Device.RuntimePlatform != Device.UWP && Device.RuntimePlatform != Device.iOS)
                {
                    HyperlinkLayout.PopupView.PopupStyle.DeclineButtonBackgroundColor = HyperlinkLayout.BackgroundColor;
                    HyperlinkLayout.PopupView.PopupStyle.AcceptButtonBackgroundColor = HyperlinkLayout.BackgroundColor;
                }
                Urllabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                DisplayTextLabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkUrlEntry.TextColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkUrlEntry.PlaceholderColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkTextEntry.TextColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkTextEntry.PlaceholderColor = richTextEditor.ToolbarSettings.TextColor;
            }
        }

        /// <summary>
        /// Outside UWP the sender is a sub-toolbar swatch whose Name is its hex string, for example
        /// "#E00009", and that string goes straight to the editor. On UWP the sender is an SfButton
        /// from a color grid, so the hex string is rebuilt from its background color, and the grid
        /// that was used is then hidden.
        /// </summary>
        internal void Colorbtn_Clicked(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            if(Device.RuntimePlatform != Device.UWP)
            {
                if (this.toolbarParent == "FontColor")
                {
                    this.richTextEditor.SetFontColor((sender as SfToolbarItem).Name);
                }
                else
                {
                    this.richTextEditor.SetHighlightColor((sender as SfToolbarItem).Name);
                }
            }
            else
            {
                string colorCode = GetHexString((sender as SfButton).BackgroundColor);
                if (this.toolbarParent == "FontColor")
                {
                    this.richTextEditor.SetFontColor(colorCode);
                    FontColorGrid.IsVisible = false;
                }
                else
                {
                    this.richTextEditor.SetHighlightColor(colorCode);
                    BackColorGrid.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// When a theme is applied, it first takes the theme's toggle color so that the updates
        /// below use it. Nothing is updated in read-only mode. The updates are queued onto the main
        /// thread, so they run there whichever thread calls this.
        /// </summary>
        internal void UpdateToolbar(SfToolbarStatus status)
        {
            if (richTextEditor.IsThemeApplied)
            {
                TOGGLECOLOR = this.richTextEditor.ToolbarSettings.ButtonToggleColor;
                CurrentToolbarStatus = status;
            }
            if (!this.richTextEditor.ReadOnly)
            {
                Device.BeginInvokeOnMainThread(
                  () =>
                  {
                      // Hiding the sub-toolbar first means any open color or alignment strip
                      // closes on every status change. UpdateHyperlinkToolbar runs last, so it can
                      // reopen the strip when the caret sits in a link.
                      toolbarContainer.HideSubToolbar();
                      this.UpdateToolbarItem(this.subScriptButton, status.subscript);
                      this.UpdateToolbarItem(superScriptButton, status.superscript);
                      this.UpdateToolbarItem(boldButton, status.bold);
                      this.UpdateToolbarItem(italicButton, status.italic);
                      this.UpdateToolbarItem(underlineButton, status.underline);
                      this.UpdateFontColor(status);
                      this.UpdateBackColor(status);
                      this.UpdateFontSize(status);
                      this.UpdateToolbarItem(numberListButton, status.orderedlist);
                      this.UpdateToolbarItem(bulletListButton, status.unorderedlist);
                      this.UpdateAlignment(status);
                      this.UpdateFontStyle(status);
                      // Undo and redo are refreshed only under the same conditions that created
                      // them in InitializeParentToolbar.
                      if(Device.RuntimePlatform == Device.UWP && !richTextEditor.IsThemeApplied)
                      this.UpdateUndoRedoStatus();
                      this.UpdateHyperlinkToolbar(status.createlink);
                  });
            }
        }

        /// <summary>
        /// Hides the whole sub-toolbar grid, whichever group it shows, and resets the backgrounds
        /// of the parent buttons that may have looked active.
        /// </summary>
        internal void HideColorSubToolBar()
        {
            if (this.toolbarContainer.SubToolbar != null)
                this.toolbarContainer.SubToolbarGrid.IsVisible = false;
            if (this.fontColorButton != null)
            {
                this.fontColorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            }
            if (this.backcolorButton != null)
            {
                this.backcolorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            }
            if (Device.RuntimePlatform != Device.UWP)
            {
                if (this.alignmentButton != null)
                {
                    this.alignmentButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                }
            }
        }


        /// <summary>
        /// Does not set toolbarParent. FontColorButton_Clicked and BackcolorButton_Clicked set it
        /// before calling this, so that Colorbtn_Clicked routes the chosen swatch correctly.
        /// </summary>
        internal void DisplayColorSubToolBar(string parent)
        {
            this.toolbarContainer.SubToolbar.ParentItem = parent;
            this.toolbarContainer.SubToolbarGrid.IsVisible = true;
            this.ShowToolbarItems(this.toolbarContainer.SubToolbar.ToolbarItems, "color");
        }

        /// <summary>
        /// Unlike the color version, this sets toolbarParent itself before showing only the "align"
        /// group.
        /// </summary>
        internal void DisplayAlignmentSubToolBar(string parent)
        {
            this.toolbarParent = parent;
            this.toolbarContainer.SubToolbar.ParentItem = parent;
            this.toolbarContainer.SubToolbarGrid.IsVisible = true;
            this.ShowToolbarItems(this.toolbarContainer.SubToolbar.ToolbarItems, "align");
        }

        /// <summary>
        /// Copies newly added items into the sub-toolbar, except on iOS and macOS. Only Add actions
        /// are mirrored, so removals from the source collection are not reflected.
        /// </summary>
        internal void OnColorToolbarItemChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS && e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (SfToolbarItem item in e.NewItems)
                {
                    this.toolbarContainer.SubToolbar.ToolbarItems.Add(item);
                }
            }
        }

        #endregion

        #region private methods
        /// <summary>
        /// On UWP, closes the color grids and the other drop-downs so this one opens alone, then
        /// restyles its drop-down when a theme is applied.
        /// </summary>
        void Alignment_DropDownOpened(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                if (FontColorGrid != null)
                    FontColorGrid.IsVisible = false;
                if (BackColorGrid != null)
                    BackColorGrid.IsVisible = false;
                if (FontStylecombobox != null)
                    this.FontStylecombobox.ComboBox.IsDropDownOpen = false;
                if (FontFamilyCombobox != null)
                    this.FontFamilyCombobox.ComboBox.IsDropDownOpen = false;
                if (richTextEditor.IsThemeApplied)
                {
                    ((sender as SfComboBox)).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                    (sender as SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor; 
                    (sender as SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                }
            }
        }

        /// <summary>
        /// Color channels run from 0 to 1; each is scaled to 0–255 and truncated. Example: R = 1.0,
        /// G = 0.5, B = 0 gives 255, 127, 0, which formats as "#FF7F00". Alpha is dropped.
        /// </summary>
        private string GetHexString(Color color)
        {
            int red = (int)(color.R * 255);
            int green = (int)(color.G * 255);
            int blue = (int)(color.B * 255);

            return string.Format("#{0:X2}{1:X2}{2:X2}", red, green, blue);
        }

        /// <summary>
        /// Marks the swatch whose background equals the given color, which callers take from the
        /// parent button's border (the current color written by UpdateFontColor or
        /// UpdateBackColor). The match gets a 1-unit button border and a selection ring; the other
        /// swatches get neutral borders. Items named "default" are skipped.
        /// </summary>
        private void SetColorBorder(Color borderColor)
        {
            if (this.toolbarContainer != null && this.toolbarContainer.SubToolbar.ToolbarItems != null)
            {
                foreach (var item in this.toolbarContainer.SubToolbar.ToolbarItems)
                {
                    SfButtonItemExt sfRichTextEditorItem = item as SfButtonItemExt;
                    var sfToolbarItem = sfRichTextEditorItem;
                    if (sfRichTextEditorItem != null)
                    {
                        if (sfToolbarItem.Name != "default")
                        {
                            // Color.Equals compares the channels exactly. A status color "E00009"
                            // turned into a border by Color.FromHex therefore matches the swatch
                            // built from "#E00009".
                            if (sfToolbarItem.BackgroundColor.Equals(borderColor))
                            {
                                sfToolbarItem.Button.BorderWidth = 1;
                                if (richTextEditor.IsThemeApplied)
                                {
                                    sfToolbarItem.Button.BorderColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                                    sfToolbarItem.Border.BorderColor = richTextEditor.ToolbarSettings.ColorButtonSelectionColor;
                                }

                                else
                                {
                                    sfToolbarItem.Button.BorderColor = Color.White;
                                    sfToolbarItem.Border.BorderColor = Color.FromHex("#046EE4");
                                }
                            }
                            else
                            {
                                // Unmatched swatches lose their selection ring. With a theme, the
                                // swatch border backgrounds also take the toolbar background.
                                if (richTextEditor.IsThemeApplied)
                                {
                                    sfToolbarItem.Button.BorderColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                                    sfToolbarItem.Border.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                                }
                                else
                                    sfToolbarItem.Button.BorderColor = Color.FromHex("#CDCDCD");
                                sfToolbarItem.Border.BorderColor = Color.Transparent;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each alignment choice hides the sub-toolbar before applying, so the strip closes once a
        /// choice is made.
        /// </summary>
        private void LeftAlignment_Clicked(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.AlignLeft();
        }

        private void CenterAlignment_Clicked(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.AlignCenter();
        }

        private void RightAlignment_Clicked(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.AlignRight();
        }

        private void JustifyAlignment_Clicked(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.AlignFull();
        }

        /// <summary>
        /// The three link actions are tagged with ParentGroup "hyperlink", so ShowToolbarItems
        /// shows or hides them as one set.
        /// </summary>
        private void InitializeHyperlinkToolbar(SfToolbarItemCollection items)
        {
            items.Add(this.CreateOpenBrowserButton());
            items.Add(this.CreateEditHyperlinkButton());
            items.Add(this.CreateRemoveHyperlinkButton());
        }

        /// <summary>
        /// The open-in-browser action. CreateHyperlinkButton applies the shared icon font and
        /// colors, so the glyph renders.
        /// </summary>
        private SfToolbarItem CreateOpenBrowserButton()
        {
            var openBrowserItem = new SfToolbarItem(this.richTextEditor);
            openBrowserItem.Clicked += this.OpenBrowserItem_Clicked;
            openBrowserItem.Button.Text = "\uE719";
            AutomationProperties.SetIsInAccessibleTree(openBrowserItem.Button, true);
            openBrowserItem.Button.AutomationId = "OpenBrowser";
            openBrowserItem.ParentGroup = "hyperlink";
            this.CreateHyperlinkButton(openBrowserItem);

            return openBrowserItem;
        }

        /// <summary>
        /// Does nothing when the editor reports no URL for the current link.
        /// </summary>
        private void OpenBrowserItem_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(richTextEditor.URLString))
                OpenLink(richTextEditor.URLString);
        }

        /// <summary>
        /// The edit action switches the popup into edit mode (see EditHyperlinkButton_Clicked).
        /// </summary>
        private SfToolbarItem CreateEditHyperlinkButton()
        {
            var editHyperlinkItem = new SfToolbarItem(this.richTextEditor);
            editHyperlinkItem.Clicked += this.EditHyperlinkButton_Clicked;
            editHyperlinkItem.Button.Text = "\uE71B";
            AutomationProperties.SetIsInAccessibleTree(editHyperlinkItem.Button, true);
            editHyperlinkItem.Button.AutomationId = "EditHyperlink";
            editHyperlinkItem.ParentGroup = "hyperlink";
            this.CreateHyperlinkButton(editHyperlinkItem);

            return editHyperlinkItem;
        }

        /// <summary>
        /// Sets edit mode by giving the popup an edit header and "UPDATE" as decline text, which
        /// InsertHyperlink reads as "edit". When the popup opens, HyperlinkLayout_Opened sets the
        /// final header and button text from the editor's URL and title. If the popup was never
        /// built, the full hyperlink flow runs instead and builds it.
        /// </summary>
        private void EditHyperlinkButton_Clicked(object sender, EventArgs e)
        {
            if (this.HyperlinkLayout != null)
            {
                this.HyperlinkLayout.PopupView.HeaderTitle = "Edit Link";
                this.HyperlinkLayout.PopupView.DeclineButtonText = "UPDATE";
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                this.HyperlinkLayout.Show(false);
            }
            else
            {
                if (this.HyperlinkLayout == null)
                    this.HyperlinkButtonClicked();
            }
        }

        /// <summary>
        /// The remove action calls the editor directly; it needs no popup.
        /// </summary>
        private SfToolbarItem CreateRemoveHyperlinkButton()
        {
            var removeHyperlinkItem = new SfToolbarItem(this.richTextEditor);
            removeHyperlinkItem.Clicked += this.RemoveHyperlinkItem_Clicked;
            removeHyperlinkItem.Button.Text = "\uE71A";
            AutomationProperties.SetIsInAccessibleTree(removeHyperlinkItem.Button, true);
            removeHyperlinkItem.Button.AutomationId = "RemoveHyperlink";
            removeHyperlinkItem.ParentGroup = "hyperlink";
            this.CreateHyperlinkButton(removeHyperlinkItem);

            return removeHyperlinkItem;
        }

        private void RemoveHyperlinkItem_Clicked(object sender, EventArgs e)
        {
            this.richTextEditor.RemoveHyperlink();
        }

        /// <summary>
        /// Only styles the given item, despite its name. UWP also gets padding and vertical fill.
        /// </summary>
        private void CreateHyperlinkButton(SfToolbarItem childAlignment)
        {
            childAlignment.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            childAlignment.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            childAlignment.Button.FontFamily = this.font;
            childAlignment.Button.FontSize = 18;
            if (Device.RuntimePlatform == Device.UWP)
            {
                childAlignment.Button.Padding = new Thickness(10, 10, 10, 10);
                childAlignment.Button.VerticalOptions = LayoutOptions.FillAndExpand;
            }
        }

        /// <summary>
        /// Three cases. With both a URL and a title, the popup goes into edit mode with both
        /// entries filled. With only display text, it goes into insert mode and keeps that text.
        /// With nothing, both entries are cleared and it goes into insert mode.
        /// </summary>
        private void HyperlinkLayout_Opened(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(richTextEditor.URLString) && !string.IsNullOrEmpty(richTextEditor.TitleText))
            {
                HyperLinkTextEntry.Text = richTextEditor.TitleText;
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                this.HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.EditInsertLinkTitle;
                this.HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Update;
            }
            else
            {
                if (!string.IsNullOrEmpty(HyperLinkTextEntry.Text))
                {
                    this.HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.InsertLinkTitle;
                    this.HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Insert;
                }
                else
                {
                    HyperLinkTextEntry.Text = HyperLinkUrlEntry.Text = string.Empty;
                    this.HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.InsertLinkTitle;
                    this.HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Insert;
                }
            }
        }

        /// <summary>
        /// Clears both entries and the editor's link title and URL, so the next opening starts in
        /// insert mode. It also hides the hyperlink sub-toolbar.
        /// </summary>
        private void HyperlinkLayout_Closed(object sender, EventArgs e)
        {
            HyperLinkUrlEntry.Text = HyperLinkTextEntry.Text = string.Empty;
            richTextEditor.TitleText = richTextEditor.URLString = string.Empty;
            toolbarContainer.HideSubToolbar();
        }

        private void RedoButton_Clicked(object sender, EventArgs e)
        {
            this.richTextEditor.Redo();
        }

        private void UndoButton_Clicked(object sender, EventArgs e)
        {
            this.richTextEditor.Undo();
        }

        /// <summary>
        /// A 6×10 palette, six rows of ten colors. ColorGridForDesktop receives this helper, so its
        /// swatch clicks can come back through Colorbtn_Clicked.
        /// </summary>
        private void InitializeFontColorGrid()
        {
            Color[,] matrixColor = {
                {
                    Color.FromHex("#FEFEFE"),
                    Color.FromHex("#030000"),
                    Color.FromHex("#E9E7EA"),
                    Color.FromHex("#465467"),
                    Color.FromHex("#4770C0"),
                    Color.FromHex("#F57E2B"),
                    Color.FromHex("#A1A7A8"),
                    Color.FromHex("#FCBF03"),
                    Color.FromHex("#70A944"),
                    Color.FromHex("#FD0100")
                },
                {
                    Color.FromHex("#F3F3F3"),
                    Color.FromHex("#7F7F7F"),
                    Color.FromHex("#CDCBCE"),
                    Color.FromHex("#D6DDE3"),
                    Color.FromHex("#DCDFF1"),
                    Color.FromHex("#EDE8DF"),
                    Color.FromHex("#F4EBE7"),
                    Color.FromHex("#F8F2DF"),
                    Color.FromHex("#E0ECE0"),
                    Color.FromHex("#F6CBC3")
                },
                {
                    Color.FromHex("#D9D9D9"),
                    Color.FromHex("#595959"),
                    Color.FromHex("#B1ADAA"),
                    Color.FromHex("#ADB9CB"),
                    Color.FromHex("#B2C4E5"),
                    Color.FromHex("#F8C9AC"),
                    Color.FromHex("#E1DAD6"),
                    Color.FromHex("#FCE69E"),
                    Color.FromHex("#C6E0B1"),
                    Color.FromHex("#FD7A85")
                },
                {
                    Color.FromHex("#BFBFBF"),
                    Color.FromHex("#3F3F3F"),
                    Color.FromHex("#747071"),
                    Color.FromHex("#8298B7"),
                    Color.FromHex("#8FACDC"),
                    Color.FromHex("#FCB17F"),
                    Color.FromHex("#D0C8BE"),
                    Color.FromHex("#FADD66"),
                    Color.FromHex("#ABD08C"),
                    Color.FromHex("#FE3437")
                },
                {
                    Color.FromHex("#A5A5A5"),
                    Color.FromHex("#262626"),
                    Color.FromHex("#3C3734"),
                    Color.FromHex("#343D50"),
                    Color.FromHex("#2B599D"),
                    Color.FromHex("#CE5707"),
                    Color.FromHex("#7E7B78"),
                    Color.FromHex("#BB9002"),
                    Color.FromHex("#538138"),
                    Color.FromHex("#B50305")
                },
                {
                    Color.FromHex("#7E7E7E"),
                    Color.FromHex("#0D0D0D"), 
                    Color.FromHex("#141213"),
                    Color.FromHex("#282A36"), 
                    Color.FromHex("#22396A"),
                    Color.FromHex("#7F3E11"), 
                    Color.FromHex("#545156"),
                    Color.FromHex("#7A5F05"), 
                    Color.FromHex("#325924"), 
                    Color.FromHex("#630500"),
                }
            };

            // Placed in row 1 of the editor's container grid with a left margin of 160, which sets
            // it apart from the highlight grid at 200. It starts hidden until
            // FontColorButton_Clicked toggles it.
            FontColorGrid = new ColorGridForDesktop(matrixColor, this) { Margin = new Thickness(160, 0, 0, 0), HorizontalOptions = LayoutOptions.Start };
            richTextEditor.RteContainerGrid.Children.Add(FontColorGrid);
            Grid.SetRow(FontColorGrid, 1);
            FontColorGrid.IsVisible = false;
        }

        /// <summary>
        /// The same palette as the font grid, but a separate instance with its own margin, so the
        /// two pop-outs can be shown independently.
        /// </summary>
        private void InitializeHighlightColorGrid()
        {
            Color[,] matrixColor = {
                {
                    Color.FromHex("#FEFEFE"),
                    Color.FromHex("#030000"),
                    Color.FromHex("#E9E7EA"),
                    Color.FromHex("#465467"),
                    Color.FromHex("#4770C0"),
                    Color.FromHex("#F57E2B"),
                    Color.FromHex("#A1A7A8"),
                    Color.FromHex("#FCBF03"),
                    Color.FromHex("#70A944"),
                    Color.FromHex("#FD0100")
                },
                {
                    Color.FromHex("#F3F3F3"),
                    Color.FromHex("#7F7F7F"),
                    Color.FromHex("#CDCBCE"),
                    Color.FromHex("#D6DDE3"),
                    Color.FromHex("#DCDFF1"),
                    Color.FromHex("#EDE8DF"),
                    Color.FromHex("#F4EBE7"),
                    Color.FromHex("#F8F2DF"),
                    Color.FromHex("#E0ECE0"),
                    Color.FromHex("#F6CBC3")
                },
                {
                    Color.FromHex("#D9D9D9"),
                    Color.FromHex("#595959"),
                    Color.FromHex("#B1ADAA"),
                    Color.FromHex("#ADB9CB"),
                    Color.FromHex("#B2C4E5"),
                    Color.FromHex("#F8C9AC"),
                    Color.FromHex("#E1DAD6"),
                    Color.FromHex("#FCE69E"),
                    Color.FromHex("#C6E0B1"),
                    Color.FromHex("#FD7A85")
                },
                {
                    Color.FromHex("#BFBFBF"),
                    Color.FromHex("#3F3F3F"),
                    Color.FromHex("#747071"),
                    Color.FromHex("#8298B7"),
                    Color.FromHex("#8FACDC"),
                    Color.FromHex("#FCB17F"),
                    Color.FromHex("#D0C8BE"),
                    Color.FromHex("#FADD66"),
                    Color.FromHex("#ABD08C"),
                    Color.FromHex("#FE3437")
                },
                {
                    Color.FromHex("#A5A5A5"),
                    Color.FromHex("#262626"),
                    Color.FromHex("#3C3734"),
                    Color.FromHex("#343D50"),
                    Color.FromHex("#2B599D"),
                    Color.FromHex("#CE5707"),
                    Color.FromHex("#7E7B78"),
                    Color.FromHex("#BB9002"),
                    Color.FromHex("#538138"),
                    Color.FromHex("#B50305")
                },
                {
                    Color.FromHex("#7E7E7E"),
                    Color.FromHex("#0D0D0D"), 
                    Color.FromHex("#141213"),
                    Color.FromHex("#282A36"), 
                    Color.FromHex("#22396A"),
                    Color.FromHex("#7F3E11"), 
                    Color.FromHex("#545156"),
                    Color.FromHex("#7A5F05"), 
                    Color.FromHex("#325924"), 
                    Color.FromHex("#630500"),
                }
            };

            BackColorGrid = new ColorGridForDesktop(matrixColor, this) { Margin = new Thickness(200, 0, 0, 0), HorizontalOptions = LayoutOptions.Start };
            richTextEditor.RteContainerGrid.Children.Add(BackColorGrid);
            Grid.SetRow(BackColorGrid, 1);
            BackColorGrid.IsVisible = false;
        }

        /// <summary>
        /// Placed in column 1 of the sub-toolbar grid, outside the item collection. Because of
        /// that, it stays visible for every group that ShowToolbarItems reveals. Its font size is
        /// 24 on UWP and 18 elsewhere.
        /// </summary>
        private void CreateCloseButton()
        {
            this.closeButton = new SfButtonItemExt(richTextEditor);

            closeButton.Button.BackgroundColor = this.richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            closeButton.Border.BackgroundColor = this.richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            this.closeButton.Button.Text = close;
            closeButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            closeButton.Button.FontFamily = this.font;
            if (Device.RuntimePlatform == Device.UWP)
                closeButton.Button.FontSize = 24;
            else
                closeButton.Button.FontSize = 18;

            closeButton.Border.Margin = new Thickness(2, 0, 2, 0);

            this.closeButton.Clicked += this.CloseSubToolBar_Clicked;
            Grid.SetColumn(closeButton.Border, 1);
            toolbarContainer.SubToolbarGrid.BackgroundColor = this.richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            this.toolbarContainer.SubToolbarGrid.Children.Add(this.closeButton.Border);
        }

        /// <summary>
        /// Resets to a fixed color chosen by the current parent: font color for "FontColor",
        /// highlight for anything else. It then closes the strip.
        /// </summary>
        private void DefaultButton_Clicked(object sender, EventArgs e)
        {
            if (toolbarParent == "FontColor")
                richTextEditor.SetFontColor("#000000");
            else
                richTextEditor.SetHighlightColor("#FFFFFE");
            toolbarContainer.HideSubToolbar();
        }
        private void CloseSubToolBar_Clicked(object sender, EventArgs e)
        {
            this.toolbarContainer.HideSubToolbar();
        }

        /// <summary>
        /// Bitwise flag test. With user options Bold|Italic, Bold gives a non-zero result and is
        /// created, while Underline gives zero and is skipped. The All comparison is a separate
        /// path that accepts every item.
        /// </summary>
        private bool CanCreateToolbarItem(ToolbarOptions existOptions, ToolbarOptions userOptions)
        {
            return ((userOptions & existOptions) != 0) || userOptions == ToolbarOptions.All;
        }

        /// <summary>
        /// Starts from the enum's names only to get a list of the right length, then overwrites the
        /// first seven with localized labels. ParagraphFormat must have at least seven members, and
        /// any beyond seven keep their raw enum names. Paragraph lands at index 6, which matches
        /// SelectedIndex = 6 in CreateFontStyleItemforUWP.
        /// </summary>
        private List<string> InitializeHeadingStyle()
        {
            var sample = Enum.GetNames(typeof(ParagraphFormat)).ToList();
            sample[0] = RichTextEditorResourceManager.Heading1;
            sample[1] = RichTextEditorResourceManager.Heading2;
            sample[2] = RichTextEditorResourceManager.Heading3;
            sample[3] = RichTextEditorResourceManager.Heading4; 
            sample[4] = RichTextEditorResourceManager.Code; 
            sample[5] = RichTextEditorResourceManager.Quotation;
            sample[6] = RichTextEditorResourceManager.Paragraph;
            return sample;
        }

        /// <summary>
        /// "12" sits at index 2, which matches both the default label "12" and SelectedIndex = 2 in
        /// CreateFontSizeItemforUWP.
        /// </summary>
        private List<string> InitializeFontSize()
        {
            return new List<string>() { "8", "10", "12", "14", "18", "24", "36" };
        }

        /// <summary>
        /// The button's text doubles as the current size. FontSizeButton_Clicked preselects it in
        /// the picker, and UpdateFontSize and FontSize_Changed keep it current.
        /// </summary>
        private void CreateFontSizeItem()
        {
            this.fontSizeButton = new SfToolbarItem(this.richTextEditor) { Text = "12" };
            this.fontSizeButton.GroupName = "Size";
            this.CreatePickerButtonStyle(this.fontSizeButton);
            AutomationProperties.SetIsInAccessibleTree(this.fontSizeButton.Button, true);
            this.fontSizeButton.Button.AutomationId = RTEResources.Sfrte_fontsizebutton;
            this.fontSizeButton.Clicked += this.FontSizeButton_Clicked;
            if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                toolbar.ToolbarItems.Add(this.fontSizeButton);
            else
                toolbar.ToolbarItems.Insert(0, this.fontSizeButton);
            this.DisableButton<SfCustomButton>(this.fontSizeButton.Button);
        }

        /// <summary>
        /// Two equal columns; a 0.5-unit row holds a divider label and an auto row holds Cancel and
        /// Select. The picker name chooses the Select handler: "fontsize" applies a size, "FONT
        /// STYLE" applies a paragraph format, and any other name, such as "FONT FAMILY", applies a
        /// font family. Cancel is shared and closes whichever picker is open.
        /// </summary>
        private Grid CreateFooterGrid(string pickerName)
        {
            Grid grid = new Grid();
            grid.Padding = new Thickness(0);
            grid.Margin = new Thickness(0);
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0.5, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowSpacing = 0;
            Label line = new Label() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line,2);
            Grid.SetRow(line, 0);
            grid.Children.Add(line);
            Button cancel = new Button() { Text = RichTextEditorResourceManager.Cancel, Padding = new Thickness(0), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start };
            Grid.SetColumn(cancel, 0);
            Grid.SetRow(cancel, 1);
            grid.Children.Add(cancel);
            Button button = new Button() { Text = RichTextEditorResourceManager.Select,Padding=new Thickness(0), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start };
            Grid.SetColumn(button, 1);
            Grid.SetRow(button, 1);
            grid.Children.Add(button);
            // Without a theme the footer gets fixed colors; with a theme ApplyThemeForPicker
            // colors it each time the picker opens.
            if (!richTextEditor.IsThemeApplied)
            {
                line.BackgroundColor = Color.LightGray;
                cancel.TextColor = Color.FromHex("#046EE4");
                button.TextColor = Color.FromHex("#046EE4");
                cancel.BackgroundColor = Color.FromHex("#FFFFFF");
                button.BackgroundColor = Color.FromHex("#FFFFFF");
            }
            // The buttons are stored per picker so ApplyThemeForPicker can restyle the pair that
            // matches the open picker.
            if (pickerName == "fontsize")
            {
                button.Clicked += FontSize_Changed;
                this.PickersizeCancelButton = cancel;
                this.PickersizeSelectButton = button;
            }
            else if (pickerName == "FONT STYLE")
            {
                button.Clicked += FontStyle_SelectionChanged;
                this.PickerFontstyleCancelButton = cancel;
                this.PickerFontstyleSelectButton = button;
            }
            else
            {
                button.Clicked += ApplyFontFamily;
                this.PickerFontFamilyCancelButton = cancel;
                this.PickerFontFamilySelectButton = button;
            }
            cancel.Clicked += Cancel_Clicked;
            return grid;
        }

        /// <summary>
        /// On Android it keeps and reselects the editor range, then builds the picker on first use.
        /// Outside Android the picker is not built here, so SizePicker must already exist when this
        /// runs. The current label is preselected before IsOpen is toggled, so a second click
        /// closes the picker.
        /// </summary>
        private void FontSizeButton_Clicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                richTextEditor.PreserveRange();
                richTextEditor.SelectRange();
                if (this.SizePicker == null)
                {
                    this.SizePicker = new SfPicker.XForms.SfPicker();
                    this.SizePicker.HeaderText = RichTextEditorResourceManager.FontSizeTitle;
                    SizePicker.ShowFooter = true;
                    SizePicker.FooterView = CreateFooterGrid("fontsize");
                    this.CreatePickerStyle(this.SizePicker);
                    this.SizePicker.ItemsSource = this.InitializeFontSize();
                }
            }
            this.SizePicker.SelectedItem = fontSizeButton.Text;
            this.SizePicker.IsOpen = !this.SizePicker.IsOpen;
            ApplyThemeForPicker(SizePicker, PickersizeCancelButton, PickersizeSelectButton);
        }

        /// <summary>
        /// Only acts when a theme is applied. The footer view must already be set, which the
        /// picker-creation paths do before calling this.
        /// </summary>
        private void ApplyThemeForPicker(Syncfusion.SfPicker.XForms.SfPicker picker,Button cancelButton,Button selectButton)
        {
            if (richTextEditor.IsThemeApplied)
            {
                Color color = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                Color buttonSelectionColor = richTextEditor.ToolbarSettings.ColorButtonSelectionColor;
                picker.FooterView.BackgroundColor = color;
                picker.BackgroundColor = color;
                if (cancelButton != null && selectButton != null)
                {
                    cancelButton.BackgroundColor = color;
                    selectButton.BackgroundColor = color;
                    cancelButton.TextColor = buttonSelectionColor;
                    selectButton.TextColor = buttonSelectionColor;
                }
            }
        }

        /// <summary>
        /// Shared by all three footers. It closes any picker that is open, not only the one whose
        /// Cancel was pressed.
        /// </summary>
        private void Cancel_Clicked(object sender, EventArgs e)
        {
            if (SizePicker != null && SizePicker.IsOpen)
                SizePicker.IsOpen = false;
            if (StylePicker != null && StylePicker.IsOpen)
                StylePicker.IsOpen = false;
            if (FontFamilyPicker != null && FontFamilyPicker.IsOpen)
                FontFamilyPicker.IsOpen = false;
        }

        /// <summary>
        /// The label starts at the Paragraph resource, which matches the "p" case in
        /// UpdateFontStyle.
        /// </summary>
        private void CreateFontStylesItem()
        {
            this.fontStyleButton = new SfToolbarItem(this.richTextEditor) { Text = RichTextEditorResourceManager.Paragraph };
            this.fontStyleButton.GroupName = "Format";
            this.CreatePickerButtonStyle(this.fontStyleButton);
            AutomationProperties.SetIsInAccessibleTree(this.fontStyleButton.Button, true);
            this.fontStyleButton.Button.AutomationId = RTEResources.Sfrte_fontstylebutton;
            this.fontStyleButton.Clicked += this.FontStyleButton_Clicked;
            if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                this.toolbar.ToolbarItems.Add(this.fontStyleButton);
            else
                this.toolbar.ToolbarItems.Insert(0, this.fontStyleButton);
            this.DisableButton<SfCustomButton>(this.fontStyleButton.Button);
        }

        /// <summary>
        /// The label starts at a default font name. ApplyFontFamily replaces it once a family is
        /// chosen.
        /// </summary>
        private void CreateFontFamilyPicker()
        {
            this.fontFamilyButton = new SfToolbarItem(this.richTextEditor) { Text = RichTextEditorResourceManager.RobotoFont };
            this.fontFamilyButton.GroupName = "FontFamily";
            this.CreatePickerButtonStyle(this.fontFamilyButton);
            AutomationProperties.SetIsInAccessibleTree(this.fontFamilyButton.Button, true);
            this.fontFamilyButton.Button.AutomationId = RTEResources.Sfrte_fontstylebutton;
            this.fontFamilyButton.Clicked += this.FontFamilyButton_Clicked;
            if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                this.toolbar.ToolbarItems.Add(this.fontFamilyButton);
            else
                this.toolbar.ToolbarItems.Insert(0, this.fontFamilyButton);
            this.DisableButton<SfCustomButton>(this.fontFamilyButton.Button);
        }

        /// <summary>
        /// The picker path (non-UWP) takes the selected text, updates the button label and closes
        /// the picker. The combo path (UWP) ignores the selection while the placeholder list with
        /// its single name is the only source, because no fonts have been supplied yet. The font is
        /// then registered or applied only if the editor holds FontEventArgs; otherwise nothing
        /// happens.
        /// </summary>
        private void ApplyFontFamily(object sender, EventArgs e)
        {
            string selectedString = null;
            if (this.FontFamilyPicker != null)
            {
                selectedString = this.FontFamilyPicker.SelectedItem.ToString();
                this.fontFamilyButton.Text = selectedString;
                this.FontFamilyPicker.IsOpen = false;
            }
            else if (this.FontFamilyCombobox != null)
            {
                if (!(this.FontFamilyCombobox.ComboBox.ComboBoxSource.Count == 1 && this.FontFamilyCombobox.ComboBox.ComboBoxSource.Contains("Times New Roman")))
                {
                    selectedString = this.FontFamilyCombobox.ComboBox.SelectedItem.ToString();
                }
            }
            if (selectedString != null && this.richTextEditor.FontEventArgs != null)
            {
                Stream selectedFontStream;
                // A name missing from the collection leaves the stream null, and SetorApplyFont
                // passes it on.
                richTextEditor.FontEventArgs.FontStreamCollection.TryGetValue(selectedString, out selectedFontStream);
                this.SetorApplyFont(selectedString, selectedFontStream);
            }
        }

        /// <summary>
        /// Dialog mode, 275 wide, no column header, footer on. Outside iOS the picker is added to
        /// the container grid's children; on every platform its Parent is set to that grid.
        /// </summary>
        private void CreatePickerStyle(SfPicker.XForms.SfPicker picker)
        {
            picker.PickerWidth = 275;
            picker.ShowColumnHeader = false;
            picker.ShowFooter = true;
            picker.PickerMode = PickerMode.Dialog;
            if (Device.RuntimePlatform != Device.iOS)
                this.richTextEditor.RteContainerGrid.Children.Add(picker);
            if (!this.richTextEditor.IsThemeApplied)
            {
                picker.HeaderBackgroundColor = gRAYCOLOR;
                picker.HeaderBackgroundColor = Color.FromHex("#046EE4");
                picker.HeaderTextColor = Color.FromHex("#FFFFFF");
                picker.OKButtonBackgroundColor = picker.BorderColor = picker.CancelButtonBackgroundColor = gRAYCOLOR;
                picker.OKButtonBackgroundColor = Color.FromHex("#046EE4");
                picker.OKButtonTextColor = Color.FromHex("#FFFFFF");
                picker.CancelButtonBackgroundColor = Color.FromHex("#046EE4");
                picker.CancelButtonTextColor = Color.FromHex("#FFFFFF");
                picker.SelectedItemTextColor = Color.FromHex("#046EE4");
                picker.UnSelectedItemTextColor = Color.FromHex("#686666");
                picker.SelectionBackgroundColor = Color.FromHex("#FFFFFF");
            }
            picker.Parent = richTextEditor.RteContainerGrid;
        }

        private void CreatePickerButtonStyle(SfToolbarItem item)
        {
            item.Button.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
            item.Button.FontSize = 18;
        }

        /// <summary>
        /// Same flow as the size picker. On Android the picker is built on first use with the
        /// heading list, and it must already exist on other platforms. The current label is
        /// preselected and IsOpen is toggled.
        /// </summary>
        private void FontStyleButton_Clicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                richTextEditor.PreserveRange();
                richTextEditor.SelectRange();
                if (this.StylePicker == null)
                {
                    this.StylePicker = new SfPicker.XForms.SfPicker();
                    this.StylePicker.HeaderText = RichTextEditorResourceManager.FontFormatTitle;
                    StylePicker.ShowFooter = true;
                    StylePicker.FooterView = CreateFooterGrid("FONT STYLE");
                    this.CreatePickerStyle(this.StylePicker);
                    this.StylePicker.ItemsSource = this.InitializeHeadingStyle();
                }
            }
            this.StylePicker.SelectedItem = fontStyleButton.Text;
            this.StylePicker.IsOpen = !this.StylePicker.IsOpen;
            ApplyThemeForPicker(StylePicker, PickerFontstyleCancelButton, PickerFontstyleSelectButton);
        }

        /// <summary>
        /// Each click creates a new, empty image collection and listens for additions. It runs the
        /// editor's ImageInsertCommand if it accepts the arguments, then raises OnImageInsert.
        /// Whoever handles either one adds ImageSource values to the collection, and each addition
        /// inserts an image.
        /// </summary>
        private void InsertImageButton_Clicked(object sender, EventArgs e)
        {
            var collection = new ObservableCollection<ImageSource>();
            this.richTextEditor.ImageInsertedEventArgs = new ImageInsertedEventArgs(collection);
            this.richTextEditor.ImageInsertedEventArgs.ImageSourceCollection.CollectionChanged += this.ImageSourceCollection_CollectionChanged;
            if (this.richTextEditor.ImageInsertCommand != null && this.richTextEditor.ImageInsertCommand.CanExecute(this.richTextEditor.ImageInsertedEventArgs))
                this.richTextEditor.ImageInsertCommand.Execute(this.richTextEditor.ImageInsertedEventArgs);
            this.richTextEditor.OnImageInsert(this.richTextEditor.ImageInsertedEventArgs);
        }
        /// <summary>
        /// ObservableCollection.Add raises one Add notification per item, so taking NewItems[0]
        /// handles every image added one at a time. Other actions, such as Remove, are ignored.
        /// </summary>
        private void ImageSourceCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var action = e.Action;
            if (action == NotifyCollectionChangedAction.Add)
            {
                this.richTextEditor.InsertImage(e.NewItems[0] as ImageSource);
            }
        }
        /// <summary>
        /// On Android it keeps the range and builds the picker once. It then runs the command and
        /// raises OnFontFamilyChange, so handlers can fill the stream collection, and reads the
        /// collection back. If any fonts came back, it feeds their names to the UWP combo, or to
        /// the picker and toggles it open. With no fonts, nothing opens.
        /// </summary>
        private void FontFamilyButton_Clicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                richTextEditor.PreserveRange();
                richTextEditor.SelectRange();
                if (this.FontFamilyPicker == null)
                {
                    this.FontFamilyPicker = new SfPicker.XForms.SfPicker();
                    this.FontFamilyPicker.HeaderText = RichTextEditorResourceManager.FontFamilyTitle;
                    FontFamilyPicker.ShowFooter = true;
                    FontFamilyPicker.FooterView = CreateFooterGrid("FONT FAMILY");
                    this.CreatePickerStyle(this.FontFamilyPicker);
                }
                ApplyThemeForPicker(FontFamilyPicker, PickerFontFamilyCancelButton, PickerFontFamilySelectButton);
            }
            // The range is kept again here, so that the UWP path, which skips the Android block,
            // also keeps it.
            richTextEditor.PreserveRange();
            richTextEditor.FontEventArgs = new FontButtonClickedEventArgs(this.FontFamilyStreamCollection);
            if (richTextEditor.FontButtonCommand != null && richTextEditor.FontButtonCommand.CanExecute(richTextEditor.FontEventArgs))
                richTextEditor.FontButtonCommand.Execute(richTextEditor.FontEventArgs);
            richTextEditor.OnFontFamilyChange(richTextEditor.FontEventArgs);
            // Reading the collection back stores whatever the handlers put there, which
            // ApplyFontFamily and UpdateFontCollection later use.
            this.FontFamilyStreamCollection = richTextEditor.FontEventArgs.FontStreamCollection;
            if(this.FontFamilyStreamCollection.Count > 0)
            {
                if (this.FontFamilyCombobox != null)
                    this.FontFamilyCombobox.ComboBox.ComboBoxSource = this.FontFamilyStreamCollection.Keys.ToList();
                else
                {
                    FontFamilyPicker.ItemsSource = FontFamilyStreamCollection.Keys;
                    FontFamilyPicker.IsOpen = !FontFamilyPicker.IsOpen;
                }
            }
        }

        /// <summary>
        /// Shared builder for icon buttons: icon font at size 18, text color from settings, group
        /// name, placement by flow direction, then DisableButton to set enabled state and colors
        /// for the current ReadOnly value.
        /// </summary>
        private SfToolbarItem CreateToolbarItem(string ttfText, string group)
        {
            var toolbarItem = new SfToolbarItem(this.richTextEditor) { Text = ttfText };
            toolbarItem.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            toolbarItem.Button.FontFamily = this.font;
            toolbarItem.Button.FontSize = 18;

            toolbarItem.GroupName = group;
            if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                this.toolbar.ToolbarItems.Add(toolbarItem);
            else
                 this.toolbar.ToolbarItems.Insert(0,toolbarItem);
            this.DisableButton<SfCustomButton>(toolbarItem.Button);

            return toolbarItem;
        }

        /// <summary>
        /// Despite its name, this both disables and enables. T is only used for the type test;
        /// anything that is not an SfCustomButton is treated as an SfComboBox, and any other type
        /// matches neither branch. In read-only mode only controls that are still enabled are
        /// changed; in edit mode controls are always re-enabled and recolored from ToolbarSettings.
        /// </summary>
        private void DisableButton<T>(T item)
        {
            SfCustomButton customButton = null;
            SfComboBox comboBox = null;
            if (item is SfCustomButton)
                customButton = item as SfCustomButton;
            else
                comboBox = item as SfComboBox;
            if (richTextEditor.ReadOnly)
            {
                if (customButton != null && customButton.IsEnabled)
                {
                    customButton.IsEnabled = false;
                    customButton.TextColor = Color.FromHex("#4D333333");
                    customButton.BackgroundColor = Color.FromHex("#FAFAF9");
                    customButton.BorderColor = Color.FromHex("#FAFAF9");
                }
                else if (comboBox != null && comboBox.IsEnabled)
                {
                    comboBox.IsEnabled = false;
                    comboBox.TextColor = Color.FromHex("#4D333333");
                    comboBox.BackgroundColor = Color.FromHex("#FAFAF9");
                }
            }
            else
            {
                if (customButton != null)
                {
                    customButton.IsEnabled = true;
                    customButton.TextColor = richTextEditor.ToolbarSettings.TextColor;
                    customButton.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    customButton.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                }
                else if (comboBox != null)
                {
                    comboBox.IsEnabled = true;
                    comboBox.TextColor = richTextEditor.ToolbarSettings.TextColor;
                    comboBox.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                }
            }
        }

        /// <summary>
        /// Without a theme, the button becomes checkable and gets Checked and Unchecked states.
        /// Checked uses TOGGLECOLOR for both the normal and pressed background; Unchecked uses the
        /// settings background. With a theme, UpdateToolbarItem sets these colors directly instead.
        /// In read-only mode the button is disabled again after the states are attached.
        /// </summary>
        private void ApplyVSMToButton(SfCustomButton button)
        {
            if (!richTextEditor.IsThemeApplied)
            {
                button.IsCheckable = true;
                VisualStateGroupList visualStateGroupList = new VisualStateGroupList();
                VisualStateGroup visualStateGroup = new VisualStateGroup();
                VisualState uncheckState = new VisualState() { Name = "Unchecked" };
                uncheckState.Setters.Add(new Setter() { Property = SfButton.BackgroundColorProperty, Value = richTextEditor.ToolbarSettings.BackgroundColor });
                VisualState checkState = new VisualState() { Name = "Checked" };
                checkState.Setters.Add(new Setter() { Property = SfButton.BackgroundColorProperty, Value = TOGGLECOLOR});
                checkState.Setters.Add(new Setter() { Property = SfButton.PressedBackgroundColorProperty, Value = TOGGLECOLOR });
                visualStateGroup.States.Add(checkState);
                visualStateGroup.States.Add(uncheckState);

                visualStateGroupList.Add(visualStateGroup);
                VisualStateManager.SetVisualStateGroups(button, visualStateGroupList);
                if (richTextEditor.ReadOnly)
                    this.DisableButton(button);
            }
        }

        /// <summary>
        /// Like CreateToolbarItem, but the icon is centred, its size is 18 on Android and 24
        /// elsewhere, and the bordered wrapper gets a small side margin. With a theme, the border
        /// background follows the settings background.
        /// </summary>
        private SfButtonItemExt CreateColorbutton(string ttfText, string group)
        {
            var toolbarItem = new SfButtonItemExt(this.richTextEditor) { Text = ttfText };
            if (richTextEditor.IsThemeApplied)
                toolbarItem.Border.BackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            toolbarItem.Button.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
            toolbarItem.Button.FontFamily = this.font;
            toolbarItem.Button.VerticalOptions = LayoutOptions.Center;
            toolbarItem.Button.HorizontalOptions = LayoutOptions.Center;
            toolbarItem.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;

            toolbarItem.GroupName = group;
            toolbarItem.Border.Margin = new Thickness(2, 0, 2, 0);

            if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                this.toolbar.ToolbarItems.Add(toolbarItem);
            else
                this.toolbar.ToolbarItems.Insert(0, toolbarItem);
            
            this.DisableButton<SfCustomButton>(toolbarItem.Button);

            return toolbarItem;
        }

        private void HyperlinkButton_Clicked(object sender, EventArgs e)
        {
            HyperlinkButtonClicked();
        }

        /// <summary>
        /// Builds the popup only once. Its accept button is labelled Cancel, and its decline
        /// button, labelled Insert, runs DeclineButtonCustomCommand, which calls InsertHyperlink.
        /// The Opened and Closed handlers set the mode and reset the entries around each showing.
        /// The content template returns the shared PopStack holding the two labels and the two lazy
        /// entries.
        /// </summary>
        private void InitializeHyperlinkLayout()
        {
            if (HyperlinkLayout == null)
            {
                HyperlinkLayout = new SfPopupLayout();
                HyperlinkLayout.PopupView.AppearanceMode = AppearanceMode.TwoButton;
                HyperlinkLayout.PopupView.AcceptButtonText = RichTextEditorResourceManager.Cancel;
                HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Insert;
                DeclineButtonCustomCommand command = new DeclineButtonCustomCommand();
                command.ToolbarHelper = this;
                HyperlinkLayout.PopupView.DeclineCommand = command;
                HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.InsertLinkTitle;
                HyperlinkLayout.PopupView.PopupStyle.HeaderFontSize = 18;
                HyperlinkLayout.PopupView.PopupStyle.HeaderFontAttribute = FontAttributes.Bold;
                HyperlinkLayout.PopupView.PopupStyle.DeclineButtonTextColor = Color.FromHex("#2D85E8");
                HyperlinkLayout.PopupView.PopupStyle.AcceptButtonTextColor = Color.Black;
                HyperlinkLayout.PopupView.AutoSizeMode = AutoSizeMode.Height;
                HyperlinkLayout.Closed += HyperlinkLayout_Closed;
                HyperlinkLayout.Opened += HyperlinkLayout_Opened;
                PopStack = new StackLayout();
                PopStack.Padding = new Thickness(10, 10, 10, 10);
                Urllabel = new Label()
                {
                    Text = RichTextEditorResourceManager.URLTitle,
                    TextColor = Color.FromHex("#000000"),
                    FontSize = 14,
                };
                DisplayTextLabel = new Label()
                {
                    Text = RichTextEditorResourceManager.DisplayTextTitle,
                    TextColor = Color.FromHex("#000000"),
                    FontSize = 14,
                };
                if (richTextEditor.IsThemeApplied)
                {
                    PopStack.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                    if (Device.RuntimePlatform != Device.UWP && Device.RuntimePlatform != Device.iOS)
                    {
                        HyperlinkLayout.PopupView.PopupStyle.DeclineButtonBackgroundColor = HyperlinkLayout.BackgroundColor;
                        HyperlinkLayout.PopupView.PopupStyle.AcceptButtonBackgroundColor = HyperlinkLayout.BackgroundColor;
                    }
                    Urllabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                    DisplayTextLabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                }
                HyperlinkLayout.PopupView.ContentTemplate = new DataTemplate(() =>
                {
                    PopStack.Children.Add(Urllabel);
                    PopStack.Children.Add(HyperLinkUrlEntry);
                    PopStack.Children.Add(DisplayTextLabel);
                    PopStack.Children.Add(HyperLinkTextEntry);
                    return PopStack;
                });
            }
        }

        /// <summary>
        /// Eleven swatches, each named by its hex string, which Colorbtn_Clicked passes on to the
        /// editor. For right-to-left flow each swatch is inserted at index 0, so the first one
        /// created ends up last.
        /// </summary>
        private void InitializeColorSubToolbar(SfToolbarItemCollection items)
        {
            if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
            {
                items.Add(this.CreateColorButtonExt("#FFFFFE", Color.FromHex("#FFFFFE")));
                items.Add(this.CreateColorButtonExt("#000000", Color.FromHex("#000000")));
                items.Add(this.CreateColorButtonExt("#E00009", Color.FromHex("#E00009")));
                items.Add(this.CreateColorButtonExt("#FF8200", Color.FromHex("#FF8200")));
                items.Add(this.CreateColorButtonExt("#FFD900", Color.FromHex("#FFD900")));
                items.Add(this.CreateColorButtonExt("#75D302", Color.FromHex("#75D302")));
                items.Add(this.CreateColorButtonExt("#0EA400", Color.FromHex("#0EA400")));
                items.Add(this.CreateColorButtonExt("#00B09F", Color.FromHex("#00B09F")));
                items.Add(this.CreateColorButtonExt("#0C00B3", Color.FromHex("#0C00B3")));
                items.Add(this.CreateColorButtonExt("#7500E7", Color.FromHex("#7500E7")));
                items.Add(this.CreateColorButtonExt("#D400CF", Color.FromHex("#D400CF")));
            }
            else
            {
                items.Insert(0, this.CreateColorButtonExt("#FFFFFE", Color.FromHex("#FFFFFE")));
                items.Insert(0, this.CreateColorButtonExt("#000000", Color.FromHex("#000000")));
                items.Insert(0, this.CreateColorButtonExt("#E00009", Color.FromHex("#E00009")));
                items.Insert(0, this.CreateColorButtonExt("#FF8200", Color.FromHex("#FF8200")));
                items.Insert(0, this.CreateColorButtonExt("#FFD900", Color.FromHex("#FFD900")));
                items.Insert(0, this.CreateColorButtonExt("#75D302", Color.FromHex("#75D302")));
                items.Insert(0, this.CreateColorButtonExt("#0EA400", Color.FromHex("#0EA400")));
                items.Insert(0, this.CreateColorButtonExt("#00B09F", Color.FromHex("#00B09F")));
                items.Insert(0, this.CreateColorButtonExt("#0C00B3", Color.FromHex("#0C00B3")));
                items.Insert(0, this.CreateColorButtonExt("#7500E7", Color.FromHex("#7500E7")));
                items.Insert(0, this.CreateColorButtonExt("#D400CF", Color.FromHex("#D400CF")));
            }
        }

        /// <summary>
        /// An empty sub-toolbar is the build-once marker. On that first call it creates the
        /// swatches, the close button, the alignment choices and the link actions, all in the same
        /// collection, and ShowToolbarItems then reveals one group at a time. Later calls only
        /// refresh the close and alignment buttons' theme colors, and only when a theme is applied.
        /// </summary>
        private void InitializeSubToolBarOnDemand()
        {
            var items = toolbarContainer.SubToolbar.ToolbarItems;
            if (items.Count == 0)
            {
                this.InitializeColorSubToolbar(items);
                this.CreateCloseButton();
                this.InitializeAlignmentToolbar(toolbarContainer.SubToolbar.ToolbarItems);
                this.InitializeHyperlinkToolbar(toolbarContainer.SubToolbar.ToolbarItems);
                return;
            }
            if (richTextEditor.IsThemeApplied)
            {
                if (closeButton != null)
                {
                    closeButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                    closeButton.Border.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                    this.closeButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                }
                if (centerAlignmentButton != null && rightAlignmentButton != null && justifyAlignmentButton != null  && leftAlignmentButton != null)
                {
                    CreateAlignmentButton(centerAlignmentButton);
                    CreateAlignmentButton(rightAlignmentButton);
                    CreateAlignmentButton(justifyAlignmentButton);
                    CreateAlignmentButton(leftAlignmentButton);
                }
            }

        }

        /// <summary>
        /// Each swatch is 36 by 36, tagged ParentGroup "color" and named by its hex string.
        /// GetColorName gives it an automation id.
        /// </summary>
        private SfButtonItemExt CreateColorButtonExt(string name, Color backgroundColor)
        {
            var item = new SfButtonItemExt(richTextEditor) { ParentGroup = "color", Name = name, BackgroundColor = backgroundColor };
            AutomationProperties.SetIsInAccessibleTree(item.Button, true);
            item.Button.AutomationId = this.GetColorName(name);
            item.Border.VerticalOptions = LayoutOptions.Center;
            item.Border.WidthRequest = item.Border.HeightRequest = 36;
            item.Clicked += this.Colorbtn_Clicked;
            

            return item;
        }

        /// <summary>
        /// Maps the eleven swatch hex strings to automation ids. Any other string gives an empty
        /// id.
        /// </summary>
        private string GetColorName(string name)
        {
            var content = string.Empty;
            switch (name)
            {
                case "#FFFFFE":
                    content = "White";
                    break;
                case "#000000":
                    content = "Black";
                    break;
                case "#E00009":
                    content = "Red";
                    break;
                case "#FF8200":
                    content = "Orange";
                    break;
                case "#FFD900":
                    content = "Yellow";
                    break;
                case "#75D302":
                    content = "LightGreen";
                    break;
                case "#0EA400":
                    content = "DrakGreen";
                    break;
                case "#00B09F":
                    content = "PersianGreen";
                    break;
                case "#0C00B3":
                    content = "Blue";
                    break;
                case "#7500E7":
                    content = "Violet";
                    break;
                case "#D400CF":
                    content = "Pink";
                    break;
            }

            return content;
        }

        /// <summary>
        /// Building each choice also stores it in its field, so the theme refresh in
        /// InitializeSubToolBarOnDemand can restyle it later.
        /// </summary>
        private void InitializeAlignmentToolbar(SfToolbarItemCollection items)
        {
            items.Add(CreateLeftAlignmentButton());
            items.Add(CreateCenterAlignmentButton());
            items.Add(CreateRightAlignmentButton());
            items.Add(CreateJustifyAlignmentButton());
        }

        /// <summary>
        /// All four alignment choices use ParentGroup "align", which DisplayAlignmentSubToolBar
        /// shows as a group.
        /// </summary>
        private SfToolbarItem CreateLeftAlignmentButton()
        {
            this.leftAlignmentButton = new SfToolbarItem(this.richTextEditor);
            this.leftAlignmentButton.Clicked += this.LeftAlignment_Clicked;
            this.leftAlignmentButton.Button.Text = this.leftAlignment;
            AutomationProperties.SetIsInAccessibleTree(this.leftAlignmentButton.Button, true);
            this.leftAlignmentButton.Button.AutomationId = "LeftAlignment";
            this.leftAlignmentButton.ParentGroup = "align";
            CreateAlignmentButton(this.leftAlignmentButton);

            return this.leftAlignmentButton;
        }


        private SfToolbarItem CreateCenterAlignmentButton()
        {
            this.centerAlignmentButton = new SfToolbarItem(this.richTextEditor);
            this.centerAlignmentButton.Clicked += this.CenterAlignment_Clicked;
            this.centerAlignmentButton.Button.Text = this.centerAlignment;
            AutomationProperties.SetIsInAccessibleTree(this.centerAlignmentButton.Button, true);
            this.centerAlignmentButton.Button.AutomationId = "CenterAlignment";
            this.CreateAlignmentButton(this.centerAlignmentButton);
            this.centerAlignmentButton.ParentGroup = "align";
            return this.centerAlignmentButton;
        }

        private SfToolbarItem CreateRightAlignmentButton()
        {
            this.rightAlignmentButton = new SfToolbarItem(this.richTextEditor);
            this.rightAlignmentButton.Clicked += this.RightAlignment_Clicked;
            this.rightAlignmentButton.Button.Text = this.rightAlignment;
            AutomationProperties.SetIsInAccessibleTree(this.rightAlignmentButton.Button, true);
            this.rightAlignmentButton.Button.AutomationId = "RightAlignment";
            this.rightAlignmentButton.ParentGroup = "align";
            this.CreateAlignmentButton(this.rightAlignmentButton);
            return this.rightAlignmentButton;
        }

        private SfToolbarItem CreateJustifyAlignmentButton()
        {
            this.justifyAlignmentButton = new SfToolbarItem(this.richTextEditor);
            this.justifyAlignmentButton.Clicked += this.JustifyAlignment_Clicked;
            this.justifyAlignmentButton.Button.Text = this.justify;
            AutomationProperties.SetIsInAccessibleTree(this.justifyAlignmentButton.Button, true);
            this.justifyAlignmentButton.Button.AutomationId = "JustifyAlignment";
            this.justifyAlignmentButton.ParentGroup = "align";
            this.CreateAlignmentButton(this.justifyAlignmentButton);
            return this.justifyAlignmentButton;
        }

        /// <summary>
        /// Applies the icon font and the settings colors. InitializeSubToolBarOnDemand calls it
        /// again to pick up theme changes.
        /// </summary>
        private void CreateAlignmentButton(SfToolbarItem childAlignment)
        {
            childAlignment.Button.FontFamily = this.font;
            childAlignment.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            childAlignment.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            childAlignment.Button.FontSize = 18;
        }

        /// <summary>
        /// The formatting handlers from here on hide any open sub-toolbar before calling the
        /// editor, so a color or alignment strip does not stay open after a direct command.
        /// </summary>
        private void SubScriptButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.ToggleSubScript();
        }

        private void SuperScriptButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.ToggleSuperScript();
        }

        private void BoldButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.ToggleBold();
        }

        /// <summary>
        /// Builds the sub-toolbar if needed, then shows only its alignment group.
        /// </summary>
        private void Alignment_Clicked(object sender, EventArgs e)
        {
            this.InitializeSubToolBarOnDemand();
            this.DisplayAlignmentSubToolBar("Alignment");
        }

        /// <summary>
        /// UWP alignment combo. Its items come from DataSourceViewModel, and each drop-down row
        /// shows an icon button bound to IconText next to a label bound to Text.
        /// FontAlignment_SelectionChanged matches on the Text value to choose the editor call.
        /// </summary>
        private void CreateFontAlignmentItem()
        {
            this.AlignmentCombobox = new SfComboBoxExt(this.richTextEditor);
            this.AlignmentCombobox.ComboBox.SelectionChanged += this.FontAlignment_SelectionChanged;
            this.AlignmentCombobox.ComboBox.DropDownOpen += this.Alignment_DropDownOpened;
            var dataModel = new DataSourceViewModel();
            this.AlignmentCombobox.ComboBox.BindingContext = dataModel;
            var dataTemplate = new DataTemplate(() =>
              {
                  var stackLayout = new StackLayout();
                  stackLayout.Orientation = StackOrientation.Horizontal;

                  var Paragraph = new SfButton();
                  Paragraph.SetBinding(SfButton.TextProperty, "IconText");
                  Paragraph.FontFamily = this.font;
                  Paragraph.FontSize = 16;
                  Paragraph.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
                  Paragraph.BackgroundColor = Color.Transparent;
                  Paragraph.BorderWidth = 0;

                  var title = new Label { FontSize = 16 };
                  title.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
                  title.SetBinding(Label.TextProperty, "Text");

                  stackLayout.Children.Add(Paragraph);
                  stackLayout.Children.Add(title);
                  var viewCell = new ViewCell { View = stackLayout };
                  return viewCell;

              });
            // Showing IconText makes the closed combo display the selected alignment's glyph
            // rather than its label.
            this.AlignmentCombobox.ComboBox.DisplayMemberPath = "IconText";
            this.AlignmentCombobox.ComboBox.ItemTemplate = dataTemplate;
            this.AlignmentCombobox.ComboBox.DataSource = dataModel.DataCollection;
            this.SetStyleForAlingmentComboBox();
            this.toolbar.ToolbarItems.Add(this.AlignmentCombobox);
            this.DisableButton(this.AlignmentCombobox.ComboBox);
        }

        /// <summary>
        /// The combo starts on the left-alignment glyph. UpdateAlignment later changes it by value
        /// or by index.
        /// </summary>
        private void SetStyleForAlingmentComboBox()
        {
            this.AlignmentCombobox.ComboBox.Text = this.leftAlignment;
            this.AlignmentCombobox.ComboBox.BackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            this.AlignmentCombobox.ComboBox.DropDownCornerRadius = 0;
            this.AlignmentCombobox.ComboBox.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
            this.AlignmentCombobox.ComboBox.FontFamily = this.font;
            this.AlignmentCombobox.ComboBox.TextSize = 16;
            if (Device.RuntimePlatform == Device.UWP)
            {
                this.AlignmentCombobox.ComboBox.DropDownBackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
                this.AlignmentCombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
                this.AlignmentCombobox.ComboBox.DropDownWidth = 170;
            }
            this.AlignmentCombobox.ComboBox.WidthRequest = 70;
            this.AlignmentCombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            this.AlignmentCombobox.ComboBox.ShowBorder = false;
        }

        /// <summary>
        /// SelectedIndex 2 selects "12" in the size list, matching the Text set above.
        /// </summary>
        private void CreateFontSizeItemforUWP()
        {
            this.FontSizeCombobox = new SfComboBoxExt(richTextEditor);
            this.FontSizeCombobox.ComboBox.SelectionChanged += this.ComboBox_SelectionChanged;
            this.FontSizeCombobox.ComboBox.DropDownOpen += this.FontSizeComboBox_DropDownOpen;
            this.FontSizeCombobox.ComboBox.ComboBoxSource = this.InitializeFontSize();
            this.FontSizeCombobox.ComboBox.Text = "12";
            this.FontSizeCombobox.ComboBox.BackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            this.FontSizeCombobox.ComboBox.DropDownCornerRadius = 0;
            this.FontSizeCombobox.ComboBox.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
            this.FontSizeCombobox.ComboBox.FontFamily = this.font;
            this.FontSizeCombobox.ComboBox.TextSize = 16;
            this.FontSizeCombobox.ComboBox.DropDownBackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            this.FontSizeCombobox.ComboBox.DropDownTextColor = this.richTextEditor.ToolbarSettings.TextColor;
            this.FontSizeCombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
            this.FontSizeCombobox.ComboBox.DropDownWidth = 70;
            this.FontSizeCombobox.ComboBox.WidthRequest = 80;
            this.FontSizeCombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            this.FontSizeCombobox.ComboBox.ShowBorder = false;
            this.FontSizeCombobox.ComboBox.SelectedIndex = 2;
            this.toolbar.ToolbarItems.Add(this.FontSizeCombobox);
            this.DisableButton(this.FontSizeCombobox.ComboBox);
        }

        /// <summary>
        /// Closes the color grids and the other drop-downs so this one opens alone. With a theme,
        /// it restyles this drop-down.
        /// </summary>
        private void FontSizeComboBox_DropDownOpen(object sender, EventArgs e)
        {
            if (FontColorGrid != null)
                FontColorGrid.IsVisible = false;
            if (BackColorGrid != null)
                BackColorGrid.IsVisible = false;
            if (AlignmentCombobox != null)
                this.AlignmentCombobox.ComboBox.IsDropDownOpen = false;
            if (FontFamilyCombobox != null)
                this.FontFamilyCombobox.ComboBox.IsDropDownOpen = false;
            if(richTextEditor.IsThemeApplied)
            {
                ((sender as SfComboBox)).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                (sender as SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                (sender as SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            }
        }

        /// <summary>
        /// SelectedIndex 6 selects the Paragraph entry in the heading list, matching the initial
        /// Text.
        /// </summary>
        private void CreateFontStyleItemforUWP()
        {
            this.FontStylecombobox = new SfComboBoxExt(richTextEditor);
            this.FontStylecombobox.GroupName = "Format";
            this.FontStylecombobox.ComboBox.SelectionChanged += this.FontStyleComboBox_SelectionChanged;
            this.FontStylecombobox.ComboBox.DropDownOpen += this.FontStyleComboBox_DropDownOpen;
            this.FontStylecombobox.ComboBox.ComboBoxSource = this.InitializeHeadingStyle();
            this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Paragraph;
            this.FontStylecombobox.ComboBox.BackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            this.FontStylecombobox.ComboBox.DropDownBackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            this.FontStylecombobox.ComboBox.DropDownCornerRadius = 0;
            this.FontStylecombobox.ComboBox.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
            this.FontStylecombobox.ComboBox.DropDownTextColor = this.richTextEditor.ToolbarSettings.TextColor;
            this.FontStylecombobox.ComboBox.FontFamily = this.font;
            this.FontStylecombobox.ComboBox.TextSize = 16;
            this.FontStylecombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
            this.FontStylecombobox.ComboBox.DropDownWidth = 140;
            this.FontStylecombobox.ComboBox.WidthRequest = 140;
            this.FontStylecombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            this.FontStylecombobox.ComboBox.ShowBorder = false;
            this.FontStylecombobox.ComboBox.SelectedIndex = 6;
            this.toolbar.ToolbarItems.Add(this.FontStylecombobox);
            this.DisableButton(this.FontStylecombobox.ComboBox);
        }

        /// <summary>
        /// Starts with a single placeholder name. FontFamilyButton_Clicked replaces the source once
        /// font handlers supply streams, and ApplyFontFamily ignores selections until then.
        /// </summary>
        private void CreateFontFamilyItemforUWP()
        {
            this.FontFamilyCombobox = new SfComboBoxExt(richTextEditor);
            this.FontFamilyCombobox.GroupName = "FontFamily";
            this.FontFamilyCombobox.ComboBox.SelectionChanged += this.FontFamilyComboBox_SelectionChanged;
            this.FontFamilyCombobox.ComboBox.DropDownOpen += this.FontFamilyComboBox_DropDownOpen;
            this.FontFamilyCombobox.ComboBox.Text = RichTextEditorResourceManager.TimesNewRomanFont;
            this.fontFamily = new List<string>();
            this.fontFamily.Add("Times New Roman");
            this.FontFamilyCombobox.ComboBox.ComboBoxSource = fontFamily;
            this.FontFamilyCombobox.ComboBox.BackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            this.FontFamilyCombobox.ComboBox.DropDownBackgroundColor = this.richTextEditor.ToolbarSettings.BackgroundColor;
            this.FontFamilyCombobox.ComboBox.DropDownCornerRadius = 0;
            this.FontFamilyCombobox.ComboBox.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
            this.FontFamilyCombobox.ComboBox.DropDownTextColor = this.richTextEditor.ToolbarSettings.TextColor;
            this.FontFamilyCombobox.ComboBox.TextSize = 16;
            this.FontFamilyCombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
            this.FontFamilyCombobox.ComboBox.DropDownWidth = 200;
            this.FontFamilyCombobox.ComboBox.WidthRequest = 200;
            this.FontFamilyCombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            this.FontFamilyCombobox.ComboBox.ShowBorder = false;
            this.toolbar.ToolbarItems.Add(this.FontFamilyCombobox);
            this.DisableButton(this.FontFamilyCombobox.ComboBox);
        }

        private void FontStyleComboBox_DropDownOpen(object sender, EventArgs e)
        {
            if (FontColorGrid != null)
                FontColorGrid.IsVisible = false;
            if (BackColorGrid != null)
                BackColorGrid.IsVisible = false;
            if (AlignmentCombobox != null)
                this.AlignmentCombobox.ComboBox.IsDropDownOpen = false;
            if (FontFamilyCombobox != null)
                this.FontFamilyCombobox.ComboBox.IsDropDownOpen = false;
            if (richTextEditor.IsThemeApplied)
            {
                ((sender as SfComboBox)).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                (sender as SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                (sender as SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            }
        }

        /// <summary>
        /// Besides closing the other pop-ups, this runs the font-family flow, so the handlers can
        /// refresh the list of names before the drop-down shows.
        /// </summary>
        private void FontFamilyComboBox_DropDownOpen(object sender, EventArgs e)
        {
            if (FontColorGrid != null)
                FontColorGrid.IsVisible = false;
            if (BackColorGrid != null)
                BackColorGrid.IsVisible = false;
            if (AlignmentCombobox != null)
                this.AlignmentCombobox.ComboBox.IsDropDownOpen = false;
            if (FontSizeCombobox != null)
                this.FontSizeCombobox.ComboBox.IsDropDownOpen = false;
            if (FontStylecombobox != null)
                this.FontStylecombobox.ComboBox.IsDropDownOpen = false;
            FontFamilyButton_Clicked(sender, e);
            if (richTextEditor.IsThemeApplied)
            {
                ((sender as SfComboBox)).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                (sender as SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                (sender as SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            }
        }

        /// <summary>
        /// The selected heading label goes through SetParagraphStyle, which turns it into a tag.
        /// </summary>
        private void FontStyleComboBox_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            HideColorSubToolBar();
            this.SetParagraphStyle((this.FontStylecombobox.ComboBox.SelectedItem).ToString());
        }

        private void FontFamilyComboBox_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            HideColorSubToolBar(); 
            ApplyFontFamily(sender,e);
        }

        /// <summary>
        /// The size is sent in points: selecting "14" calls SetFontSize("14pt") and sets the combo
        /// text to "14".
        /// </summary>
        void ComboBox_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.SetFontSize((e.Value).ToString() + "pt");
            this.FontSizeCombobox.Text = (e.Value).ToString();
        }

        /// <summary>
        /// Only the four known labels trigger an editor call; a selection of any other type or text
        /// does nothing.
        /// </summary>
        private void FontAlignment_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            HideColorSubToolBar();
            if (e.Value != null && e.Value is AlignmentButtonDataSource)
            {
                var itemText = (e.Value as AlignmentButtonDataSource).Text;
                if (itemText == "Align Right")
                    this.richTextEditor.AlignRight();
                else if (itemText == "Align Left")
                    this.richTextEditor.AlignLeft();
                else if (itemText == "Align Center")
                    this.richTextEditor.AlignCenter();
                else if (itemText == "Justify")
                    this.richTextEditor.AlignFull();
            }
        }
        /// <summary>
        /// Applies the picker's choice with a "pt" suffix, for example "18" becomes "18pt", shows
        /// "18" on the button and closes the picker.
        /// </summary>
        private void FontSize_Changed(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.SetFontSize(this.SizePicker.SelectedItem.ToString() + "pt");
            this.fontSizeButton.Text = this.SizePicker.SelectedItem.ToString();
            this.SizePicker.IsOpen = false;
        }

        /// <summary>
        /// toolbarParent is set first, so a swatch chosen later goes to the highlight color.
        /// Outside UWP it builds the strip if needed, shows the color group and highlights the
        /// swatch that matches the current color. On UWP it builds the highlight grid once, toggles
        /// it and hides the font grid.
        /// </summary>
        private void BackcolorButton_Clicked(object sender, EventArgs e)
        {
            this.toolbarParent = "BgColor";
            if (Device.RuntimePlatform != Device.UWP)
            {
                this.InitializeSubToolBarOnDemand();
                this.DisplayColorSubToolBar("BgColor");
                SetColorBorder(backcolorButton.Border.BorderColor);
            }
            else
            {
                if (BackColorGrid == null)
                    InitializeHighlightColorGrid();
                // Toggles the grid: a hidden grid is shown, and a visible one is hidden.
                if (BackColorGrid != null && !BackColorGrid.IsVisible)
                    BackColorGrid.IsVisible = true;
                else
                    BackColorGrid.IsVisible = false;
                if (FontColorGrid != null && FontColorGrid.IsVisible)
                    FontColorGrid.IsVisible = false;
            }
        }

        /// <summary>
        /// Mirrors BackcolorButton_Clicked, with "FontColor" as the parent so that swatch clicks
        /// set the text color.
        /// </summary>
        private void FontColorButton_Clicked(object sender, EventArgs e)
        {
            this.toolbarParent = "FontColor";
            if (Device.RuntimePlatform != Device.UWP)
            {
                this.InitializeSubToolBarOnDemand();
                this.DisplayColorSubToolBar("FontColor");
                SetColorBorder(fontColorButton.Border.BorderColor);
            }
            else
            {
                if (FontColorGrid == null)
                    InitializeFontColorGrid();
                if (FontColorGrid != null && !FontColorGrid.IsVisible)
                    FontColorGrid.IsVisible = true;
                else
                    FontColorGrid.IsVisible = false;
                if (BackColorGrid != null && BackColorGrid.IsVisible)
                    BackColorGrid.IsVisible = false;
            }
        }

        private void UnderlineButton_Clicked(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.ToggleUnderline();
        }

        private void ItalicButton_Clicked(object sender, EventArgs e)
        {
            HideColorSubToolBar();
            this.richTextEditor.ToggleItalic();
        }

        /// <summary>
        /// The picker path for paragraph format. It applies the selected label, shows it on the
        /// button and closes the picker.
        /// </summary>
        private void FontStyle_SelectionChanged(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.SetParagraphStyle(this.StylePicker.SelectedItem.ToString());
            this.fontStyleButton.Text = this.StylePicker.SelectedItem.ToString();
            this.StylePicker.IsOpen = false;
        }

        /// <summary>
        /// Turns a localized label into the tag the editor expects, for example Heading2 to "h2".
        /// Any unmatched label becomes "p".
        /// </summary>
        private void SetParagraphStyle(string styleName)
        {
            if (styleName == RichTextEditorResourceManager.Heading1)
                this.richTextEditor.SetParagraphFormat("h1");
            else if (styleName == RichTextEditorResourceManager.Heading2)
                this.richTextEditor.SetParagraphFormat("h2");
            else if (styleName == RichTextEditorResourceManager.Heading3)
                this.richTextEditor.SetParagraphFormat("h3");
            else if (styleName == RichTextEditorResourceManager.Heading4)
                this.richTextEditor.SetParagraphFormat("h4");
            else if (styleName == RichTextEditorResourceManager.Code)
                this.richTextEditor.SetParagraphFormat("code");
            else if (styleName == RichTextEditorResourceManager.Quotation)
                this.richTextEditor.SetParagraphFormat("blockquote");
            else
                this.richTextEditor.SetParagraphFormat("p");
        }

        private void NumberedListButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.ToggleNumberedList();
        }

        private void BulletListButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.ToggleBulletList();
        }

        private void ClearFormatButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.ClearFormat();
        }

        private void IncreaseIndentButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.IncreaseIndent();
        }

        private void DecreaseIndentButton_Clicked(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            this.richTextEditor.DecreaseIndent();
        }

        /// <summary>
        /// Shows the items whose ParentGroup equals the group and hides the rest. For example,
        /// "color" shows the eleven swatches and hides the alignment and link items.
        /// </summary>
        private void ShowToolbarItems(SfToolbarItemCollection toolbarItems, string group)
        {
            foreach (var item in toolbarItems)
            {
                if (item.ParentGroup != group)
                    ToggleVisibility(item, false);
                else
                    ToggleVisibility(item, true);

            }
        }

        /// <summary>
        /// Bordered items are hidden through their Border as well, because hiding only the button
        /// would leave the wrapper showing.
        /// </summary>
        private void ToggleVisibility(SfToolbarItem item, bool visibility)
        {
            item.Button.IsVisible = visibility;
            var buttonExt = item as SfButtonItemExt;
            if (buttonExt != null)
                buttonExt.Border.IsVisible = visibility;
        }

        /// <summary>
        /// Runs when the status says the caret is in a link. It fills both entries and shows the
        /// link actions. It does not hide anything when the flag is false; the HideSubToolbar call
        /// earlier in UpdateToolbar covers that.
        /// </summary>
        private void UpdateHyperlinkToolbar(bool createlink)
        {
            if (createlink)
            {
                HyperLinkTextEntry.Text = richTextEditor.TitleText;
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                this.InitializeSubToolBarOnDemand();
                this.toolbarParent = "hyperlink";
                this.toolbarContainer.SubToolbar.ParentItem = "hyperlink";
                this.toolbarContainer.SubToolbarGrid.IsVisible = true;
                this.ShowToolbarItems(this.toolbarContainer.SubToolbar.ToolbarItems, "hyperlink");
            }
        }

        /// <summary>
        /// Each button is enabled and given the settings colors while the editor reports it can
        /// undo or redo; otherwise it returns to the disabled styling used at creation. Null
        /// buttons are skipped.
        /// </summary>
        private void UpdateUndoRedoStatus()
        {
            if (!richTextEditor.ReadOnly)
            {
                if (this.richTextEditor.EnableUndo && this.undoButton != null)
                {
                    this.undoButton.Button.IsEnabled = true;
                    this.undoButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    this.undoButton.Button.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    this.undoButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                }
                else if (this.undoButton != null)
                {
                    this.undoButton.Button.IsEnabled = false;
                    this.undoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    this.undoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    this.undoButton.Button.TextColor = Color.FromHex("#4D333333");
                }

                if (this.richTextEditor.EnableRedo && this.redoButton != null)
                {
                    this.redoButton.Button.IsEnabled = true;
                    this.redoButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    this.redoButton.Button.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    this.redoButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                }
                else if (this.redoButton != null)
                {
                    this.redoButton.Button.IsEnabled = false;
                    this.redoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    this.redoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    this.redoButton.Button.TextColor = Color.FromHex("#4D333333");
                }
            }
        }

        /// <summary>
        /// Sets IsChecked from the status flag. Without a theme, the visual states from
        /// ApplyVSMToButton repaint the button. With a theme, the background, and on UWP the
        /// border, are set directly to the toggle color or the settings background.
        /// </summary>
        private void UpdateToolbarItem(SfToolbarItem item, bool isEnabled)
        {
            if (item != null)
            {
                if (isEnabled)
                {
                    item.Button.IsChecked = true;
                    if (richTextEditor.IsThemeApplied)
                    {
                        item.Button.BackgroundColor = this.TOGGLECOLOR;
                        if (Device.RuntimePlatform == Device.UWP)
                            item.Button.BorderColor = this.TOGGLECOLOR;
                    }
                }
                else
                {
                    item.Button.IsChecked = false;
                    if (richTextEditor.IsThemeApplied)
                    {
                        item.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                        if (Device.RuntimePlatform == Device.UWP)
                            item.Button.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    }
                }
            }
        }

        /// <summary>
        /// Strips the unit from the status, so "14pt" becomes "14". With no size reported, non-UWP
        /// labels fall back to "12", while UWP resets only when the editor's DefaultFontSize is
        /// positive infinity.
        /// </summary>
        private void UpdateFontSize(SfToolbarStatus status)
        {
            if (this.fontSizeButton != null || FontSizeCombobox != null)
            {
                if (status.fontsize != null && status.fontsize.Length > 0)
                {
                    if (Device.RuntimePlatform != Device.UWP)
                    {
                        if (SizePicker != null)
                            this.SizePicker.SelectedItem = status.fontsize.Replace("pt", string.Empty);
                        this.fontSizeButton.Text = status.fontsize.Replace("pt", string.Empty);
                    }
                    else
                        this.FontSizeCombobox.ComboBox.Text = status.fontsize.Replace("pt", string.Empty);
                }
                else
                {
                    if (Device.RuntimePlatform != Device.UWP)
                    {
                        if (this.SizePicker != null)
                            this.SizePicker.SelectedItem = "12";
                        this.fontSizeButton.Text = "12";
                    }
                    else
                    {
                        if (richTextEditor.DefaultFontSize == double.PositiveInfinity)
                            this.FontSizeCombobox.ComboBox.Text = "12";
                    }
                }
            }
        }

        /// <summary>
        /// The indicator shows only when a color is reported, it is not "000000", the caret is not
        /// in a link, and the color differs from the editor's default. The border then takes that
        /// color, for example "E00009", so SetColorBorder can later find the matching swatch.
        /// Otherwise the border, background and size return to their defaults.
        /// </summary>
        private void UpdateFontColor(SfToolbarStatus status)
        {
            if (this.fontColorButton != null)
            {
                if (!string.IsNullOrEmpty(status.fontcolor) && status.fontcolor != "000000" && !status.createlink && status.fontcolor != richTextEditor.DefaultFontColorHexaValue)
                {
                    this.fontColorButton.Border.BorderColor = Color.FromHex(status.fontcolor);
                    if (richTextEditor.IsThemeApplied)
                    {
                        fontColorButton.Button.BorderColor = TOGGLECOLOR ;
                        this.fontColorButton.Border.BackgroundColor = TOGGLECOLOR;
                    }
                    else
                        this.fontColorButton.Button.BorderColor = Color.White;
                    this.fontColorButton.Button.BackgroundColor = TOGGLECOLOR;
                    this.fontColorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                }
                else
                {
                    this.fontColorButton.Button.BorderColor = Color.Transparent;
                    this.fontColorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    this.fontColorButton.Border.BorderColor = Color.Transparent;
                    this.fontColorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                    if (richTextEditor.IsThemeApplied)
                        fontColorButton.Border.BackgroundColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// "FFFFFE" counts as no highlight. That is also the first swatch's color and the value
        /// DefaultButton_Clicked uses to reset the highlight, so picking that swatch leaves the
        /// indicator off.
        /// </summary>
        private void UpdateBackColor(SfToolbarStatus status)
        {
            if (this.backcolorButton != null)
            {
                if (!string.IsNullOrEmpty(status.backgroundcolor) && status.backgroundcolor != "FFFFFE")
                {
                    this.backcolorButton.Border.BorderColor = Color.FromHex(status.backgroundcolor);
                    if (richTextEditor.IsThemeApplied)
                    {
                        this.backcolorButton.Button.BorderColor = TOGGLECOLOR;
                        this.backcolorButton.Border.BackgroundColor = TOGGLECOLOR;
                    }
                    else
                        this.backcolorButton.Button.BorderColor = Color.White;
                    this.backcolorButton.Button.BackgroundColor = TOGGLECOLOR;
                    this.backcolorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                }
                else
                {
                    this.backcolorButton.Border.BorderColor = Color.Transparent;
                    this.backcolorButton.Button.BorderColor = Color.Transparent;
                    this.backcolorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    this.backcolorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                    if (richTextEditor.IsThemeApplied)
                        this.backcolorButton.Border.BackgroundColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Maps the status tag to its label. Heading labels are bold on the non-UWP button; code,
        /// quotation and paragraph are not. An empty or unknown tag leaves the current label as it
        /// is.
        /// </summary>
        private void UpdateFontStyle(SfToolbarStatus status)
        {
            if (this.fontStyleButton != null || this.FontStylecombobox != null)
            {
                if (!string.IsNullOrEmpty(status.formats))
                {
                    switch (status.formats)
                    {
                        case "h1":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (StylePicker != null)
                                    this.StylePicker.SelectedItem = RichTextEditorResourceManager.Heading1;
                                this.fontStyleButton.Text = RichTextEditorResourceManager.Heading1;
                                this.fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                                this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading1;
                            break;
                        case "h2":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (StylePicker != null)
                                    this.StylePicker.SelectedItem = RichTextEditorResourceManager.Heading2;
                                this.fontStyleButton.Text = RichTextEditorResourceManager.Heading2;
                                this.fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                                this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading2;
                            break;
                        case "h3":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (StylePicker != null)
                                    this.StylePicker.SelectedItem = RichTextEditorResourceManager.Heading3;
                                this.fontStyleButton.Text = RichTextEditorResourceManager.Heading3;
                                this.fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                                this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading3;
                            break;
                        case "h4":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (StylePicker != null)
                                    this.StylePicker.SelectedItem = RichTextEditorResourceManager.Heading4;
                                this.fontStyleButton.Text = RichTextEditorResourceManager.Heading4;
                                this.fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                                this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading4;
                            break;
                        case "code":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (StylePicker != null)
                                    this.StylePicker.SelectedItem = RichTextEditorResourceManager.Code;
                                this.fontStyleButton.Text = RichTextEditorResourceManager.Code;
                                this.fontStyleButton.Button.FontAttributes = FontAttributes.None;
                            }
                            else
                                this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Code;
                            break;
                        case "blockquote":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (StylePicker != null)
                                    this.StylePicker.SelectedItem = RichTextEditorResourceManager.Quotation;
                                this.fontStyleButton.Text = RichTextEditorResourceManager.Quotation;
                                this.fontStyleButton.Button.FontAttributes = FontAttributes.None;
                            }
                            else
                                this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Quotation;
                            break;
                        case "p":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (StylePicker != null)
                                    this.StylePicker.SelectedItem = RichTextEditorResourceManager.Paragraph;
                                this.fontStyleButton.Text = RichTextEditorResourceManager.Paragraph;
                                this.fontStyleButton.Button.FontAttributes = FontAttributes.None;
                            }
                            else
                                this.FontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Paragraph;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Outside UWP the button glyph shows the alignment. On UWP the combo is selected by value
        /// for left and right, and by index 1 and 3 for center and justify, which relies on that
        /// order in DataSourceViewModel's collection. With no alignment reported, it shows left, or
        /// right for right-to-left flow on UWP.
        /// </summary>
        private void UpdateAlignment(SfToolbarStatus status)
        {
            if ((this.alignmentButton != null) || (AlignmentCombobox != null))
            {
                if (!string.IsNullOrEmpty(status.alignments))
                {
                    switch (status.alignments)
                    {
                        case "justifyleft":
                            if (Device.RuntimePlatform != Device.UWP)
                                this.alignmentButton.Button.Text = this.leftAlignment;
                            else
                                this.AlignmentCombobox.ComboBox.SelectedValue = "Align Left";
                            break;
                        case "justifycenter":
                            if (Device.RuntimePlatform != Device.UWP)
                                this.alignmentButton.Button.Text = this.centerAlignment;
                            else
                                this.AlignmentCombobox.ComboBox.SelectedIndex = 1;
                            break;
                        case "justifyright":
                            if (Device.RuntimePlatform != Device.UWP)
                                this.alignmentButton.Button.Text = this.rightAlignment;
                            else
                                this.AlignmentCombobox.ComboBox.SelectedValue = "Align Right";
                            break;
                        case "justifyfull":
                            if (Device.RuntimePlatform != Device.UWP)
                                this.alignmentButton.Button.Text = this.justify;
                            else
                                this.AlignmentCombobox.ComboBox.SelectedIndex = 3;
                            break;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform != Device.UWP)
                        this.alignmentButton.Button.Text = this.leftAlignment;
                    else
                    {
                        if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                            this.AlignmentCombobox.ComboBox.SelectedValue = "Align Left";
                        else
                            this.AlignmentCombobox.ComboBox.SelectedValue = "Align Right";

                    }
                }
            }
        }
        /// <summary>
        /// Decline command for the link popup. It can always run, and it sends the entered URL and
        /// text to the editor through InsertHyperlink. InitializeHyperlinkLayout sets ToolbarHelper
        /// before attaching the command.
        /// </summary>
        internal class DeclineButtonCustomCommand : ICommand
        {
            public event EventHandler CanExecuteChanged;
            internal ToolbarHelper ToolbarHelper { get; set; }
            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                this.ToolbarHelper.InsertHyperlink();
            }
        }
        #endregion
    }
}
