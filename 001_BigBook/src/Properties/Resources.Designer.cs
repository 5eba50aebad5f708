namespace BigBook.Properties {
    

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BigBook.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AccessibleBook {
            get {
                return ResourceManager.GetString("AccessibleBook", resourceCulture);
            }
        }
        
        public static string Actions {
            get {
                return ResourceManager.GetString("Actions", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AdvancedSettings {
            get {
                return ResourceManager.GetString("AdvancedSettings", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string Apps {
            get {
                return ResourceManager.GetString("Apps", resourceCulture);
            }
        }
        
        public static string Arabic {
            get {
                return ResourceManager.GetString("Arabic", resourceCulture);
            }
        }
        
        public static string Audio {
            get {
                return ResourceManager.GetString("Audio", resourceCulture);
            }
        }
        
        public static string AudioFinish {
            get {
                return ResourceManager.GetString("AudioFinish", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string Backround {
            get {
                return ResourceManager.GetString("Backround", resourceCulture);
            }
        }
        
        public static string BackToDefault {
            get {
                return ResourceManager.GetString("BackToDefault", resourceCulture);
            }
        }
        
        public static string BasicSettings {
            get {
                return ResourceManager.GetString("BasicSettings", resourceCulture);
            }
        }
        
        public static string Big {
            get {
                return ResourceManager.GetString("Big", resourceCulture);
            }
        }
        
        public static string BlueHighlight {
            get {
                return ResourceManager.GetString("BlueHighlight", resourceCulture);
            }
        }
        
        public static string Bookmark {
            get {
                return ResourceManager.GetString("Bookmark", resourceCulture);
            }
        }
        
        public static string BookmarkDown {
            get {
                return ResourceManager.GetString("BookmarkDown", resourceCulture);
            }
        }
        
        public static string Bookmarked {
            get {
                return ResourceManager.GetString("Bookmarked", resourceCulture);
            }
        }
        
        public static string BookmarkMsg {
            get {
                return ResourceManager.GetString("BookmarkMsg", resourceCulture);
            }
        }
        
        public static string BookmarkNotAvailable {
            get {
                return ResourceManager.GetString("BookmarkNotAvailable", resourceCulture);
            }
        }
        
        public static string BookmarkOption {
            get {
                return ResourceManager.GetString("BookmarkOption", resourceCulture);
            }
        }
        
        public static string BookmarkSure {
            get {
                return ResourceManager.GetString("BookmarkSure", resourceCulture);
            }
        }
        
        public static string BookmarkUp {
            get {
                return ResourceManager.GetString("BookmarkUp", resourceCulture);
            }
        }
        
        public static string Both {
            get {
                return ResourceManager.GetString("Both", resourceCulture);
            }
        }
        
        public static string Brightness {
            get {
                return ResourceManager.GetString("Brightness", resourceCulture);
            }
        }
        
        public static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        public static string BrowserBack {
            get {
                return ResourceManager.GetString("BrowserBack", resourceCulture);
            }
        }
        
        public static string BrowserFavorites {
            get {
                return ResourceManager.GetString("BrowserFavorites", resourceCulture);
            }
        }
        
        public static string BrowserForward {
            get {
                return ResourceManager.GetString("BrowserForward", resourceCulture);
            }
        }
        
        public static string BrowserHome {
            get {
                return ResourceManager.GetString("BrowserHome", resourceCulture);
            }
        }
        
        public static string BrowserRefresh {
            get {
                return ResourceManager.GetString("BrowserRefresh", resourceCulture);
            }
        }
        
        public static string BrowserSearch {
            get {
                return ResourceManager.GetString("BrowserSearch", resourceCulture);
            }
        }
        
        public static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        public static string btnLogIn {
            get {
                return ResourceManager.GetString("btnLogIn", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Capital {
            get {
                return ResourceManager.GetString("Capital", resourceCulture);
            }
        }
        
        public static string ChangeColor {
            get {
                return ResourceManager.GetString("ChangeColor", resourceCulture);
            }
        }
        
        public static string Chapter {
            get {
                return ResourceManager.GetString("Chapter", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string ClickEnter {
            get {
                return ResourceManager.GetString("ClickEnter", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        public static string Command {
            get {
                return ResourceManager.GetString("Command", resourceCulture);
            }
        }
        
        public static string CommandName {
            get {
                return ResourceManager.GetString("CommandName", resourceCulture);
            }
        }
        
        public static string Commands {
            get {
                return ResourceManager.GetString("Commands", resourceCulture);
            }
        }
        
        public static string Compress {
            get {
                return ResourceManager.GetString("Compress", resourceCulture);
            }
        }
        
        public static string ContentType {
            get {
                return ResourceManager.GetString("ContentType", resourceCulture);
            }
        }
        
        public static string Contrast {
            get {
                return ResourceManager.GetString("Contrast", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CreateHighlight {
            get {
                return ResourceManager.GetString("CreateHighlight", resourceCulture);
            }
        }
        
        public static string CurrentPage {
            get {
                return ResourceManager.GetString("CurrentPage", resourceCulture);
            }
        }
        
        public static string Decimal {
            get {
                return ResourceManager.GetString("Decimal", resourceCulture);
            }
        }
        
        public static string DecreaseFontSize {
            get {
                return ResourceManager.GetString("DecreaseFontSize", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string Deleted {
            get {
                return ResourceManager.GetString("Deleted", resourceCulture);
            }
        }
        
        public static string DeleteFile {
            get {
                return ResourceManager.GetString("DeleteFile", resourceCulture);
            }
        }
        
        public static string DeleteMsg {
            get {
                return ResourceManager.GetString("DeleteMsg", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string Dimensions {
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }
        
        public static string Divide {
            get {
                return ResourceManager.GetString("Divide", resourceCulture);
            }
        }
        
        public static string DonwloadCustom {
            get {
                return ResourceManager.GetString("DonwloadCustom", resourceCulture);
            }
        }
        
        public static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string DownloadAll {
            get {
                return ResourceManager.GetString("DownloadAll", resourceCulture);
            }
        }
        
        public static string DownloadAudio {
            get {
                return ResourceManager.GetString("DownloadAudio", resourceCulture);
            }
        }
        
        public static string DownloadFile {
            get {
                return ResourceManager.GetString("DownloadFile", resourceCulture);
            }
        }
        
        public static string DownloadMsg {
            get {
                return ResourceManager.GetString("DownloadMsg", resourceCulture);
            }
        }
        
        public static string DownloadThis {
            get {
                return ResourceManager.GetString("DownloadThis", resourceCulture);
            }
        }
        
        public static string DownloadWindow {
            get {
                return ResourceManager.GetString("DownloadWindow", resourceCulture);
            }
        }
        
        public static string Editable {
            get {
                return ResourceManager.GetString("Editable", resourceCulture);
            }
        }
        
        public static string EditorRemark {
            get {
                return ResourceManager.GetString("EditorRemark", resourceCulture);
            }
        }
        
        public static string EditSettings {
            get {
                return ResourceManager.GetString("EditSettings", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        public static string Endnote {
            get {
                return ResourceManager.GetString("Endnote", resourceCulture);
            }
        }
        
        public static string English {
            get {
                return ResourceManager.GetString("English", resourceCulture);
            }
        }
        
        public static string EraseEof {
            get {
                return ResourceManager.GetString("EraseEof", resourceCulture);
            }
        }
        
        public static string Error_Openning {
            get {
                return ResourceManager.GetString("Error_Openning", resourceCulture);
            }
        }
        
        public static string ErrorDownloading {
            get {
                return ResourceManager.GetString("ErrorDownloading", resourceCulture);
            }
        }
        
        public static string Escape {
            get {
                return ResourceManager.GetString("Escape", resourceCulture);
            }
        }
        
        public static string Execute {
            get {
                return ResourceManager.GetString("Execute", resourceCulture);
            }
        }
        
        public static string Exercise {
            get {
                return ResourceManager.GetString("Exercise", resourceCulture);
            }
        }
        
        public static string ExerciseDown {
            get {
                return ResourceManager.GetString("ExerciseDown", resourceCulture);
            }
        }
        
        public static string ExerciseOption {
            get {
                return ResourceManager.GetString("ExerciseOption", resourceCulture);
            }
        }
        
        public static string ExerciseUp {
            get {
                return ResourceManager.GetString("ExerciseUp", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string ExportError {
            get {
                return ResourceManager.GetString("ExportError", resourceCulture);
            }
        }
        
        public static string ExtraBig {
            get {
                return ResourceManager.GetString("ExtraBig", resourceCulture);
            }
        }
        
        public static string Feeder {
            get {
                return ResourceManager.GetString("Feeder", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FinalMode {
            get {
                return ResourceManager.GetString("FinalMode", resourceCulture);
            }
        }
        
        public static string Flip {
            get {
                return ResourceManager.GetString("Flip", resourceCulture);
            }
        }
        
        public static string FolderIsReadOnly {
            get {
                return ResourceManager.GetString("FolderIsReadOnly", resourceCulture);
            }
        }
        
        public static string FontGap {
            get {
                return ResourceManager.GetString("FontGap", resourceCulture);
            }
        }
        
        public static string FontSize {
            get {
                return ResourceManager.GetString("FontSize", resourceCulture);
            }
        }
        
        public static string FontsizeOption {
            get {
                return ResourceManager.GetString("FontsizeOption", resourceCulture);
            }
        }
        
        public static string Footnote {
            get {
                return ResourceManager.GetString("Footnote", resourceCulture);
            }
        }
        
        public static string Foreground {
            get {
                return ResourceManager.GetString("Foreground", resourceCulture);
            }
        }
        
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        public static string GreenHighlight {
            get {
                return ResourceManager.GetString("GreenHighlight", resourceCulture);
            }
        }
        
        public static string GreenOverBlack {
            get {
                return ResourceManager.GetString("GreenOverBlack", resourceCulture);
            }
        }
        
        public static string Header {
            get {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }
        
        public static string Header1Down {
            get {
                return ResourceManager.GetString("Header1Down", resourceCulture);
            }
        }
        
        public static string Header1Up {
            get {
                return ResourceManager.GetString("Header1Up", resourceCulture);
            }
        }
        
        public static string Header2Down {
            get {
                return ResourceManager.GetString("Header2Down", resourceCulture);
            }
        }
        
        public static string Header2Up {
            get {
                return ResourceManager.GetString("Header2Up", resourceCulture);
            }
        }
        
        public static string HeaderDown {
            get {
                return ResourceManager.GetString("HeaderDown", resourceCulture);
            }
        }
        
        public static string HeaderOption {
            get {
                return ResourceManager.GetString("HeaderOption", resourceCulture);
            }
        }
        
        public static string HeaderUp {
            get {
                return ResourceManager.GetString("HeaderUp", resourceCulture);
            }
        }
        
        public static string Heading {
            get {
                return ResourceManager.GetString("Heading", resourceCulture);
            }
        }
        
        public static string Heading1 {
            get {
                return ResourceManager.GetString("Heading1", resourceCulture);
            }
        }
        
        public static string Heading2 {
            get {
                return ResourceManager.GetString("Heading2", resourceCulture);
            }
        }
        
        public static string Hebrew {
            get {
                return ResourceManager.GetString("Hebrew", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string HighlightBackgroundColor {
            get {
                return ResourceManager.GetString("HighlightBackgroundColor", resourceCulture);
            }
        }
        
        public static string HighlightOption {
            get {
                return ResourceManager.GetString("HighlightOption", resourceCulture);
            }
        }
        
        public static string Hirrachical {
            get {
                return ResourceManager.GetString("Hirrachical", resourceCulture);
            }
        }
        
        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        public static string HotKeys {
            get {
                return ResourceManager.GetString("HotKeys", resourceCulture);
            }
        }
        
        public static string Icon {
            get {
                return ResourceManager.GetString("Icon", resourceCulture);
            }
        }
        
        public static string IconAndDescription {
            get {
                return ResourceManager.GetString("IconAndDescription", resourceCulture);
            }
        }
        
        public static string IconAndInline {
            get {
                return ResourceManager.GetString("IconAndInline", resourceCulture);
            }
        }
        
        public static string IconOnly {
            get {
                return ResourceManager.GetString("IconOnly", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string ImageDown {
            get {
                return ResourceManager.GetString("ImageDown", resourceCulture);
            }
        }
        
        public static string ImageOption {
            get {
                return ResourceManager.GetString("ImageOption", resourceCulture);
            }
        }
        
        public static string ImageSize {
            get {
                return ResourceManager.GetString("ImageSize", resourceCulture);
            }
        }
        
        public static string ImageUp {
            get {
                return ResourceManager.GetString("ImageUp", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string IncreaseFontSize {
            get {
                return ResourceManager.GetString("IncreaseFontSize", resourceCulture);
            }
        }
        
        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        public static string Inline {
            get {
                return ResourceManager.GetString("Inline", resourceCulture);
            }
        }
        
        public static string InlineAndDescription {
            get {
                return ResourceManager.GetString("InlineAndDescription", resourceCulture);
            }
        }
        
        public static string InlineOnly {
            get {
                return ResourceManager.GetString("InlineOnly", resourceCulture);
            }
        }
        
        public static string Insert {
            get {
                return ResourceManager.GetString("Insert", resourceCulture);
            }
        }
        
        public static string InvalidLogin {
            get {
                return ResourceManager.GetString("InvalidLogin", resourceCulture);
            }
        }
        
        public static string InvalidText {
            get {
                return ResourceManager.GetString("InvalidText", resourceCulture);
            }
        }
        
        public static string Jump {
            get {
                return ResourceManager.GetString("Jump", resourceCulture);
            }
        }
        
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        public static string Keys {
            get {
                return ResourceManager.GetString("Keys", resourceCulture);
            }
        }
        
        public static string CalroFen {
            get {
                return ResourceManager.GetString("CalroFen", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LeftAlt {
            get {
                return ResourceManager.GetString("LeftAlt", resourceCulture);
            }
        }
        
        public static string LeftCtrl {
            get {
                return ResourceManager.GetString("LeftCtrl", resourceCulture);
            }
        }
        
        public static string LeftShift {
            get {
                return ResourceManager.GetString("LeftShift", resourceCulture);
            }
        }
        
        public static string LineSpacing {
            get {
                return ResourceManager.GetString("LineSpacing", resourceCulture);
            }
        }
        
        public static string Link {
            get {
                return ResourceManager.GetString("Link", resourceCulture);
            }
        }
        
        public static string ListOfBooks {
            get {
                return ResourceManager.GetString("ListOfBooks", resourceCulture);
            }
        }
        
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        public static string Main {
            get {
                return ResourceManager.GetString("Main", resourceCulture);
            }
        }
        
        public static string Maximized {
            get {
                return ResourceManager.GetString("Maximized", resourceCulture);
            }
        }
        
        public static string MediaNextTrack {
            get {
                return ResourceManager.GetString("MediaNextTrack", resourceCulture);
            }
        }
        
        public static string MediaPreviousTrack {
            get {
                return ResourceManager.GetString("MediaPreviousTrack", resourceCulture);
            }
        }
        
        public static string MediaStop {
            get {
                return ResourceManager.GetString("MediaStop", resourceCulture);
            }
        }
        
        public static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }
        
        public static string Milliseconds {
            get {
                return ResourceManager.GetString("Milliseconds", resourceCulture);
            }
        }
        
        public static string Modifiers {
            get {
                return ResourceManager.GetString("Modifiers", resourceCulture);
            }
        }
        
        public static string ModifiersKeies {
            get {
                return ResourceManager.GetString("ModifiersKeies", resourceCulture);
            }
        }
        
        public static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        public static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        public static string Multiply {
            get {
                return ResourceManager.GetString("Multiply", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string Navigate {
            get {
                return ResourceManager.GetString("Navigate", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        public static string NoHighlight {
            get {
                return ResourceManager.GetString("NoHighlight", resourceCulture);
            }
        }
        
        public static string NoName {
            get {
                return ResourceManager.GetString("NoName", resourceCulture);
            }
        }
        
        public static string NoRecordDevice {
            get {
                return ResourceManager.GetString("NoRecordDevice", resourceCulture);
            }
        }
        
        public static string NoResults {
            get {
                return ResourceManager.GetString("NoResults", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenDownloadWindow {
            get {
                return ResourceManager.GetString("OpenDownloadWindow", resourceCulture);
            }
        }
        
        public static string Original {
            get {
                return ResourceManager.GetString("Original", resourceCulture);
            }
        }
        
        public static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        public static string PageNotFound {
            get {
                return ResourceManager.GetString("PageNotFound", resourceCulture);
            }
        }
        
        public static string PageRange {
            get {
                return ResourceManager.GetString("PageRange", resourceCulture);
            }
        }
        
        public static string PageUp {
            get {
                return ResourceManager.GetString("PageUp", resourceCulture);
            }
        }
        
        public static string Paragraph {
            get {
                return ResourceManager.GetString("Paragraph", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        public static string PictureType {
            get {
                return ResourceManager.GetString("PictureType", resourceCulture);
            }
        }
        
        public static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }
        
        public static string PreveiwMode {
            get {
                return ResourceManager.GetString("PreveiwMode", resourceCulture);
            }
        }
        
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        public static string Record {
            get {
                return ResourceManager.GetString("Record", resourceCulture);
            }
        }
        
        public static string RedHighlight {
            get {
                return ResourceManager.GetString("RedHighlight", resourceCulture);
            }
        }
        
        public static string RedOverBlack {
            get {
                return ResourceManager.GetString("RedOverBlack", resourceCulture);
            }
        }
        
        public static string Remark {
            get {
                return ResourceManager.GetString("Remark", resourceCulture);
            }
        }
        
        public static string RemoveHighlight {
            get {
                return ResourceManager.GetString("RemoveHighlight", resourceCulture);
            }
        }
        
        public static string ReplaceBookmark {
            get {
                return ResourceManager.GetString("ReplaceBookmark", resourceCulture);
            }
        }
        
        public static string ResetToAply {
            get {
                return ResourceManager.GetString("ResetToAply", resourceCulture);
            }
        }
        
        public static string Resolution {
            get {
                return ResourceManager.GetString("Resolution", resourceCulture);
            }
        }
        
        public static string Return {
            get {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string RightAlt {
            get {
                return ResourceManager.GetString("RightAlt", resourceCulture);
            }
        }
        
        public static string RightCtrl {
            get {
                return ResourceManager.GetString("RightCtrl", resourceCulture);
            }
        }
        
        public static string RightShift {
            get {
                return ResourceManager.GetString("RightShift", resourceCulture);
            }
        }
        
        public static string SampleText {
            get {
                return ResourceManager.GetString("SampleText", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveChenges {
            get {
                return ResourceManager.GetString("SaveChenges", resourceCulture);
            }
        }
        
        public static string Scan {
            get {
                return ResourceManager.GetString("Scan", resourceCulture);
            }
        }
        
        public static string Scroll {
            get {
                return ResourceManager.GetString("Scroll", resourceCulture);
            }
        }
        
        public static string ScrollPageDown {
            get {
                return ResourceManager.GetString("ScrollPageDown", resourceCulture);
            }
        }
        
        public static string ScrollPageUp {
            get {
                return ResourceManager.GetString("ScrollPageUp", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SearchPage {
            get {
                return ResourceManager.GetString("SearchPage", resourceCulture);
            }
        }
        
        public static string SearchTypes {
            get {
                return ResourceManager.GetString("SearchTypes", resourceCulture);
            }
        }
        
        public static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SelectDownloadOption {
            get {
                return ResourceManager.GetString("SelectDownloadOption", resourceCulture);
            }
        }
        
        public static string SelectMedia {
            get {
                return ResourceManager.GetString("SelectMedia", resourceCulture);
            }
        }
        
        public static string Separator {
            get {
                return ResourceManager.GetString("Separator", resourceCulture);
            }
        }
        
        public static string SetBookmark {
            get {
                return ResourceManager.GetString("SetBookmark", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string ShortCutKeies {
            get {
                return ResourceManager.GetString("ShortCutKeies", resourceCulture);
            }
        }
        
        public static string ShortcutKey {
            get {
                return ResourceManager.GetString("ShortcutKey", resourceCulture);
            }
        }
        
        public static string ShowCurrentPage {
            get {
                return ResourceManager.GetString("ShowCurrentPage", resourceCulture);
            }
        }
        
        public static string ShowHideToolBar {
            get {
                return ResourceManager.GetString("ShowHideToolBar", resourceCulture);
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string Sleep {
            get {
                return ResourceManager.GetString("Sleep", resourceCulture);
            }
        }
        
        public static string Small {
            get {
                return ResourceManager.GetString("Small", resourceCulture);
            }
        }
        
        public static string Snapshot {
            get {
                return ResourceManager.GetString("Snapshot", resourceCulture);
            }
        }
        
        public static string Space {
            get {
                return ResourceManager.GetString("Space", resourceCulture);
            }
        }
        
        public static string Speech {
            get {
                return ResourceManager.GetString("Speech", resourceCulture);
            }
        }
        
        public static string SpeechByTuch {
            get {
                return ResourceManager.GetString("SpeechByTuch", resourceCulture);
            }
        }
        
        public static string SpeechEngine {
            get {
                return ResourceManager.GetString("SpeechEngine", resourceCulture);
            }
        }
        
        public static string SpeechMsg {
            get {
                return ResourceManager.GetString("SpeechMsg", resourceCulture);
            }
        }
        
        public static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        public static string StopRecording {
            get {
                return ResourceManager.GetString("StopRecording", resourceCulture);
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        public static string StudentRemark {
            get {
                return ResourceManager.GetString("StudentRemark", resourceCulture);
            }
        }
        
        public static string StudentRemarkNotVisible {
            get {
                return ResourceManager.GetString("StudentRemarkNotVisible", resourceCulture);
            }
        }
        
        public static string Styles {
            get {
                return ResourceManager.GetString("Styles", resourceCulture);
            }
        }
        
        public static string Subtract {
            get {
                return ResourceManager.GetString("Subtract", resourceCulture);
            }
        }
        
        public static string SuccecssText {
            get {
                return ResourceManager.GetString("SuccecssText", resourceCulture);
            }
        }
        
        public static string SuccessfullyLogOut {
            get {
                return ResourceManager.GetString("SuccessfullyLogOut", resourceCulture);
            }
        }
        
        public static string System {
            get {
                return ResourceManager.GetString("System", resourceCulture);
            }
        }
        
        public static string SystemColors {
            get {
                return ResourceManager.GetString("SystemColors", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string TableDown {
            get {
                return ResourceManager.GetString("TableDown", resourceCulture);
            }
        }
        
        public static string TableNotVisible {
            get {
                return ResourceManager.GetString("TableNotVisible", resourceCulture);
            }
        }
        
        public static string TableOption {
            get {
                return ResourceManager.GetString("TableOption", resourceCulture);
            }
        }
        
        public static string TableTeacherRemark {
            get {
                return ResourceManager.GetString("TableTeacherRemark", resourceCulture);
            }
        }
        
        public static string TableUp {
            get {
                return ResourceManager.GetString("TableUp", resourceCulture);
            }
        }
        
        public static string TeacherRemark {
            get {
                return ResourceManager.GetString("TeacherRemark", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string Theme {
            get {
                return ResourceManager.GetString("Theme", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        public static string Transparent {
            get {
                return ResourceManager.GetString("Transparent", resourceCulture);
            }
        }
        
        public static string Tree {
            get {
                return ResourceManager.GetString("Tree", resourceCulture);
            }
        }
        
        public static string Trim {
            get {
                return ResourceManager.GetString("Trim", resourceCulture);
            }
        }
        
        public static string TryAgain {
            get {
                return ResourceManager.GetString("TryAgain", resourceCulture);
            }
        }
        
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string VeryBig {
            get {
                return ResourceManager.GetString("VeryBig", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string WebImport {
            get {
                return ResourceManager.GetString("WebImport", resourceCulture);
            }
        }
        
        public static string WhiteOverBlack {
            get {
                return ResourceManager.GetString("WhiteOverBlack", resourceCulture);
            }
        }
        
        public static string Windows {
            get {
                return ResourceManager.GetString("Windows", resourceCulture);
            }
        }
        
        public static string WinHotKeys {
            get {
                return ResourceManager.GetString("WinHotKeys", resourceCulture);
            }
        }
        
        public static string WinLogin {
            get {
                return ResourceManager.GetString("WinLogin", resourceCulture);
            }
        }
        
        public static string WouldYouLikeTuInstallLocalVersion {
            get {
                return ResourceManager.GetString("WouldYouLikeTuInstallLocalVersion", resourceCulture);
            }
        }
        
        public static string YellowHighlight {
            get {
                return ResourceManager.GetString("YellowHighlight", resourceCulture);
            }
        }
        
        public static string YellowOverBlack {
            get {
                return ResourceManager.GetString("YellowOverBlack", resourceCulture);
            }
        }
        
        public static string Zoom {
            get {
                return ResourceManager.GetString("Zoom", resourceCulture);
            }
        }
    }
}
