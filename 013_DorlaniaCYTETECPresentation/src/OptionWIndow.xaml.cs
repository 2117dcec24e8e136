/*
 * Settings window for the presentation application, with tabs for class management, the data save
 * location, text view and other settings, which guards against losing unsaved edits. Switching
 * tabs or pressing close runs saveChangeData, which checks a pending class-list edit first, then a
 * pending save-path change, then the text view and other-settings tabs. Each check asks
 * Yes/No/Cancel and either writes to the static InitializePresentation settings or discards the
 * edit. Class edits work on a copy of classlist.xml in the temp data folder: prepareClassEditMode
 * copies it in, checkEditClassList compares the copy with the saved file, and saveClassData
 * reconciles the class folders and then copies the copy back. On a successful close, changed
 * settings are applied to a PresenTemplateWindow owner, or AppClass.Restart is called when there
 * is no owner.
 */
namespace Dorlania.CYTETEC.Presentation
{
    using Dorlania.CYTETEC.Common;
    using Dorlania.CYTETEC.Common.Xml;
    using Dorlania.CYTETEC.Presentation.Classes;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml;
    using Dorlania.CYTETEC.Presentation.Common;

    /// <summary>
    /// OptionWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class OptionWindow : Window
    {
        #region Field

        /// <summary>
        /// 本の設定情報。
        /// </summary>
        private BookSettingData bookSettingData;

        /// <summary>
        /// 取扱説明書のパス。
        /// </summary>
        private string manualPath;

        /// <summary>
        /// Raised through IsClassChanged by code outside this class. Here it is only cleared: after
        /// the user saves or discards, or when the temp and saved class lists turn out to be
        /// identical.
        /// </summary>
        private bool isClassChanged;

        /// <summary>
        /// Raised through IsDataSavePathChanged and cleared here once the new path is applied or
        /// reverted. While it is true and no class change is pending, saveChangeData asks only
        /// about the save path and skips the text view and other-settings checks.
        /// </summary>
        private bool isDataSavePathChanged;
        #endregion

        /// <summary>
        /// Public so code outside this window can raise the flag. saveChangeData reads it ahead of
        /// every other check.
        /// </summary>
        public bool IsClassChanged
        {
            get { return this.isClassChanged; }
            set { this.isClassChanged = value; }
        }

        /// <summary>
        /// Public for the same reason as IsClassChanged. saveChangeData reads it only when no class
        /// change is pending.
        /// </summary>
        public bool IsDataSavePathChanged
        {
            get { return this.isDataSavePathChanged; }
            set { this.isDataSavePathChanged = value; }
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bookSettingData">
        /// 本の設定情報。
        /// </param>
        public OptionWindow(BookSettingData bookSettingData)
        {
            // InitializeComponent has to run first, because the lines below use the named controls
            // tabItemTextView and buttonManual.
            this.InitializeComponent();
            this.bookSettingData = bookSettingData;
            // The text view tab is made visible only for the English and Japanese start types. Any
            // other start type leaves it as the markup set it.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                    this.tabItemTextView.Visibility = Visibility.Visible;
                    break;
            }
            // The manual is looked for as a fixed PDF name in the manual folder under
            // InstallDataPath.
            this.manualPath = Path.Combine(InitializePresentation.InstallDataPath, "manual", "取扱説明書(プレゼンテーションシステム編).pdf");
            // When the PDF is missing, the button is collapsed and manualPath is set to null.
            // buttonManual_Click checks for that before launching anything.
            if (!File.Exists(this.manualPath))
            {
                this.buttonManual.Visibility = Visibility.Collapsed;
                this.manualPath = null;
            }
        }

        #region Event

        /// <summary>
        /// ウィンドウが読み込まれたときの処理
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// イベント情報
        /// </param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Brings the window to the front if it opened without becoming the active window.
            if (!this.IsActive)
            {
                this.Activate();
            }
            
            // Gives keyboard focus to whichever tab the markup selects.
            TabItem tabItem = this.tabControlOption.SelectedItem as TabItem;
            if (tabItem != null)
            {
                tabItem.Focus();
            }

            // The class control is loaded only when the saved class list was copied into the temp
            // folder, so it works on a fresh copy. When TempDataPath is empty or the copy fails,
            // the control is left unloaded.
            if (this.prepareClassEditMode())
            {
                this.uCClassOptionControl.LoadSettingData(this.bookSettingData);
            }
        }

        /// <summary>
        /// ウィンドウが閉じられたときの処理
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// イベント情報
        /// </param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close, including the Close calls in saveChangeData and MoveBookList.
            // Refreshing a SelectClassWindow owner here means its class list is reread even when
            // saveClassData was called without isRefresh.
            if (this.Owner != null)
            {
                // 取り込みや保存先の変更でクラスリストが変わるので、クラスの一覧を読み直す
                if (this.Owner is SelectClassWindow)
                {
                    ((SelectClassWindow)this.Owner).CheckClassListFile();
                }
                // The owner is activated and re-enabled here as well as in saveChangeData, so
                // closing by any route leaves the owner usable.
                this.Owner.Activate();
                this.Owner.IsEnabled = true;
            }
        }

        /// <summary>
        /// ウィンドウをドラッグ移動するときの処理
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// マウスのイベント情報
        /// </param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets the user move this window by pressing the left button on it. It must
            // be called while that button is down, which this handler guarantees.
            this.DragMove();
        }

        /// <summary>
        /// 閉じるボタンがクリックされたときの処理。
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// イベント情報
        /// </param>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // Passes no tab and no mouse event, with close set. The window closes only if none of
            // the prompts is cancelled.
            this.saveChangeData(null, null, true);
        }

        /// <summary>
        /// タブ項目がクリックされたとき変更の有無を判断する。
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// マウスのイベント情報。
        /// </param>
        private void tabItemTextView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks whose source is not a DependencyObject are ignored.
            DependencyObject dependencyObject = e.OriginalSource as DependencyObject;
            if (dependencyObject == null)
            {
                return;
            }

            // Finds the TabItem that contains the clicked element through GetVisualParent. A press
            // outside any tab item does nothing.
            TabItem tabItem = Dorlania.CYTETEC.Common.Object.Control.GetVisualParent<TabItem>(dependencyObject);
            if (tabItem != null)
            {
                // When saveChangeData marks e handled, the press no longer changes the tab. A Yes
                // or No answer then selects the clicked tab directly instead.
                this.saveChangeData(tabItem, e);
            }
        }

        /// <summary>
        /// 変更情報を保存する
        /// </summary>
        private bool saveChangeData(TabItem sender, MouseButtonEventArgs e, bool close = false)
        {
            // Starts true and becomes false only when a prompt is cancelled. With close set, this
            // value alone decides whether the window closes.
            bool retVal = true;
            // The three groups are exclusive: a pending class edit, else a pending save path, else
            // the text view and other-settings tabs. A click with class changes pending therefore
            // never checks the other tabs in the same pass.
            if (this.IsClassChanged)
            {
                // If the flag is set but the temp and saved class lists are identical, the flag is
                // simply cleared without a prompt.
                if (this.checkEditClassList())
                {
                    // Cancel is passed as the default result, so dismissing the box counts as
                    // cancelling.
                    MessageBoxResult result = MessageBoxEx.Show(this, "クラスの管理で変更した内容が保存されていません。\n\n変更内容を保存しますか？\n\n(いいえを選択すると変更を保存しません)", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                    if (result == MessageBoxResult.Yes)
                    {
                        // Called with isRefresh false; a SelectClassWindow owner is refreshed
                        // later by Window_Closing instead.
                        this.saveClassData(false);
                        this.IsClassChanged = false;
                    }
                    else if (result == MessageBoxResult.No)
                    {
                        // On No, the mouse press is swallowed, but the tab is still selected below
                        // because the result is not Cancel.
                        if (e != null)
                        {
                            e.Handled = true;
                        }

                        // ClearSettingData copies the saved class list over the temp copy again,
                        // which throws away the edits, and reloads the class control without
                        // switching tab.
                        this.ClearSettingData(false);
                        this.isClassChanged = false;
                    }
                    else
                    {
                        if (e != null)
                        {
                            e.Handled = true;
                        }

                        // Cancel stops the tab switch and, when closing, keeps the window open.
                        retVal = false;
                    }

                    // For Yes or No, the clicked tab is selected programmatically. On Cancel, the
                    // previously selected tab stays.
                    if (result != MessageBoxResult.Cancel)
                    {
                        if (sender != null)
                        {
                            sender.IsSelected = true;
                        }
                    }
                }
                else
                {
                    this.isClassChanged = false;
                }
            }
            else
            {
                if (this.isDataSavePathChanged)
                {
                    // Cancel is the default here as well, so closing the box keeps the changed
                    // path pending.
                    MessageBoxResult result = MessageBoxEx.Show(this, "データの保存先が変更されています。\n\n設定を保存しますか？", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                    switch (result)
                    {
                        case MessageBoxResult.Yes:
                            // When ChangeSavePath returns false, the flag stays set, so the prompt
                            // comes back on the next tab click or close. retVal stays true, so
                            // with close set the window still closes.
                            if (this.uCDataOptionControl.ChangeSavePath())
                            {
                                this.isDataSavePathChanged = false;
                            }
                            else
                            {
                                MessageBoxEx.Show(this, "設定の保存がキャンセルされました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                            }
                            break;
                        case MessageBoxResult.No:
                            // RedoSavePath puts the control back to its path, and the flag is
                            // cleared so the user is not asked again.
                            this.uCDataOptionControl.RedoSavePath();
                            this.isDataSavePathChanged = false;
                            break;
                        case MessageBoxResult.Cancel:
                            // Marking the press handled keeps the current tab, and retVal false
                            // keeps the window open when closing.
                            if (e != null)
                            {
                                e.Handled = true;
                            }

                            retVal = false;
                            break;
                    }

                    // For Yes or No, the clicked tab is selected even though the press may have
                    // been handled.
                    if (result != MessageBoxResult.Cancel)
                    {
                        if (sender != null)
                        {
                            sender.IsSelected = true;
                        }
                    }
                }
                else
                {
                    // The text view and other-settings checks are separate ifs, so both prompts
                    // can appear one after the other on a single click.
                    // A tab's controls hold the settings only while it is loaded (shown); a tab
                    // never shown still has the markup's values, which are not edits.
                    if (this.uCTextViewOption.IsLoaded && this.checkEditTextViewOption())
                    {
                        // On Cancel, only retVal is changed; e is not marked handled here.
                        MessageBoxResult result = MessageBoxEx.Show(this, "テキストビューの設定で変更した内容が保存されていません。\n\n変更内容を保存しますか？\n\n(いいえを選択すると変更を保存しません)", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                        if (result == MessageBoxResult.Yes)
                        {
                            // setTextViewOption stores the control values and writes the
                            // configuration through SaveConfigData.
                            this.setTextViewOption();
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            // Discards the edits through the control's ClearSetting.
                            this.uCTextViewOption.ClearSetting();
                        }
                        else
                        {
                            // Cancel only blocks the close; the tab click itself is not handled
                            // here.
                            retVal = false;
                        }

                        if (result != MessageBoxResult.Cancel)
                        {
                            if (sender != null)
                            {
                                sender.IsSelected = true;
                            }
                        }
                    }

                    // Checked even if the text view prompt above was cancelled, so a single close
                    // can show both prompts.
                    if (this.uCEtcOptionControl.IsLoaded && this.checkEditEtcOption())
                    {
                        // Cancel is the default, as in the other prompts.
                        MessageBoxResult result = MessageBoxEx.Show(this, "その他の設定で変更した内容が保存されていません。\n\n変更内容を保存しますか？\n\n(いいえを選択すると変更を保存しません)", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                        if (result == MessageBoxResult.Yes)
                        {
                            // setEtcOption writes every control into InitializePresentation and
                            // then saves the configuration.
                            this.setEtcOption();
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            // "No" puts every control back from the stored InitializePresentation
                            // values, including checkBoxColor, which checkEditEtcOption also
                            // compares.
                            if (InitializePresentation.MenuBarPosition == "Left")
                            {
                                this.uCEtcOptionControl.radioButtonMenuLeft.IsChecked = true;
                            }
                            else
                            {
                                this.uCEtcOptionControl.radioButtonMenuRight.IsChecked = true;
                            }
                            this.uCEtcOptionControl.checkBoxDorlaniaBlind.IsChecked = InitializePresentation.DorlaniaBlind;
                            this.uCEtcOptionControl.checkBoxVisibleClass.IsChecked = InitializePresentation.VisibleClassWindow;
                            this.uCEtcOptionControl.checkBoxColor.IsChecked = InitializePresentation.GlobalColorMode;
                            this.uCEtcOptionControl.checkBoxToolTip.IsChecked = InitializePresentation.IsToolTipHidden;
                            this.uCEtcOptionControl.checkBoxMouseOff.IsChecked = InitializePresentation.IsMouseCursorHidden;
                            this.uCEtcOptionControl.checkBoxBottomSlideMenuOpen.IsChecked = InitializePresentation.IsBottomSlideMenuOpen;
                            this.uCEtcOptionControl.checkBoxGPURendering.IsChecked = InitializePresentation.IsGPURendering;
                        }
                        else
                        {
                            // As with the text view prompt, Cancel only clears retVal and leaves e
                            // unhandled.
                            retVal = false;
                        }

                        if (result != MessageBoxResult.Cancel)
                        {
                            if (sender != null)
                            {
                                sender.IsSelected = true;
                            }
                        }
                    }
                }
            }

            // The close actions run only after every prompt above has been answered.
            if (close)
            {
                // Any Cancel above leaves retVal false, so the window stays open and the owner
                // stays as it was.
                if (retVal)
                {
                    if (this.Owner != null)
                    {
                        // Settings are applied live only to a PresenTemplateWindow owner. Any
                        // other owner is just activated and re-enabled.
                        if (this.Owner is PresenTemplateWindow)
                        {
                            // Compares the stored setting with the control's
                            // DorlaniaBlindLoadSetting. When they differ, the owner's
                            // VisibleDorlaniaBlindMode is called with true.
                            if (InitializePresentation.DorlaniaBlind != this.uCEtcOptionControl.DorlaniaBlindLoadSetting)
                            {
                                ((PresenTemplateWindow)this.Owner).VisibleDorlaniaBlindMode(true);
                            }
                            // When the stored color mode differs from the control's
                            // GlobalColorMode, the owner switches its color mode and updates the
                            // menu icon from the stored value. Any exception is swallowed, so the
                            // close still goes ahead.
                            if (InitializePresentation.GlobalColorMode != this.uCEtcOptionControl.GlobalColorMode)
                            {
                                try
                                {
                                    ((PresenTemplateWindow)this.Owner).ChangeColorMode();
                                    ((PresenTemplateWindow)this.Owner).MenuControl.ChangeColoModeIcon(InitializePresentation.GlobalColorMode); 
                                }
                                catch
                                { }
                            }

                            // ChangeToolTipVisible is called only when the stored tooltip setting
                            // differs from the control's IsToolTipHiddenSetting.
                            if (InitializePresentation.IsToolTipHidden != this.uCEtcOptionControl.IsToolTipHiddenSetting)
                            {
                                InitializePresentation.ChangeToolTipVisible();
                            }

                            ((PresenTemplateWindow)this.Owner).FlashControl.CallFunction("SetMouseCursorHidden", InitializePresentation.IsMouseCursorHidden);
                        }
                        // The owner is re-enabled before Close, and Window_Closing does the same
                        // again.
                        this.Owner.Activate();
                        this.Owner.IsEnabled = true;
                    }
                    else
                    {
                        // With no owner, AppClass.Restart is called before this window closes.
                        InitializePresentation.AppClass.Restart();
                    }

                    // Reached only when retVal is true, so a cancelled prompt never closes the
                    // window.
                    this.Close();
                }
            }

            // The result is true on every path. Closing is governed by retVal instead, and the
            // callers in this class ignore the return value.
            return true;
        }

        #region privateメソッド

        /// <summary>
        /// Copies the saved classlist.xml from DataSavePath into TempDataPath, creating the temp
        /// folder first. Returns false silently when TempDataPath or either combined path is empty.
        /// Shows a warning and returns false when the copy reports failure or anything throws.
        /// </summary>
        private bool prepareClassEditMode()
        {
            if (!string.IsNullOrEmpty(InitializePresentation.TempDataPath))
            {
                try
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(InitializePresentation.TempDataPath);
                    // DirectoryInfo.Create does nothing when the folder already exists, so
                    // repeated loads work.
                    directoryInfo.Create();
                    string tempClassListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempDataPath, "classlist.xml");
                    string dataClassListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.DataSavePath, "classlist.xml");
                    if (string.IsNullOrEmpty(tempClassListFilePath) || string.IsNullOrEmpty(dataClassListFilePath))
                    {
                        return false;
                    }

                    // Overwrites any earlier temp copy and sets the copied file's attributes to
                    // Normal.
                    if (!Dorlania.CYTETEC.Presentation.Common.IO.File.Copy(dataClassListFilePath, tempClassListFilePath, true, System.IO.FileAttributes.Normal))
                    {
                        MessageBoxEx.Show(this, "クラス情報の取得に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                        return false;
                    }

                    return true;
                }
                catch
                {
                    MessageBoxEx.Show(this, "クラス情報の取得に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                }
            }

            return false;
        }

        /// <summary>
        /// Commits the temp class list to DataSavePath. Folders are created for new classes, reset
        /// classes have their files deleted, and folders of classes no longer listed are removed.
        /// Only after that is the temp file copied over the saved one. Returns false, with a
        /// warning when the failure is in saving, copying or an exception, and true on success.
        /// </summary>
        private bool saveClassData(bool isRefresh = false)
        {
            if (!string.IsNullOrEmpty(InitializePresentation.TempDataPath))
            {
                try
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(InitializePresentation.TempDataPath);
                    directoryInfo.Create();
                    // The two paths are combined with the opposite bool arguments from
                    // prepareClassEditMode.
                    string tempClassListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.TempDataPath, "classlist.xml");
                    string dataClassListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, "classlist.xml");
                    if (string.IsNullOrEmpty(tempClassListFilePath) || string.IsNullOrEmpty(dataClassListFilePath))
                    {
                        return false;
                    }

                    // When no saved list exists yet, the else branch only creates a folder for
                    // each class in the temp list.
                    if (File.Exists(dataClassListFilePath))
                    {
                        // ダイレクトリ名で条件を指定して、存在していないClassを探す
                        XmlDocument tempDoc = new XmlDocument();
                        tempDoc.Load(tempClassListFilePath);
                        XmlDocument dataDoc = new XmlDocument();
                        dataDoc.Load(dataClassListFilePath);

                        string directoryName = "";
                        string directoryNameChange = "";
                        XmlElement elementB = null;
                        // First pass, over the classes in the temp list, looking each one up in
                        // the saved list by its directory attribute.
                        XmlNodeList tempDocNodes = tempDoc.SelectNodes("/presentation/classes/class");
                        foreach (XmlElement element in tempDocNodes)
                        {
                            directoryNameChange = element.GetAttribute("directory");
                            if (!string.IsNullOrEmpty(directoryNameChange))
                            {
                                directoryName = Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert(directoryNameChange);
                                // The converted name is inserted as-is after '=' in the XPath
                                // predicate.
                                elementB = dataDoc.SelectSingleNode("/presentation/classes/class[@directory =" + directoryName + "]") as XmlElement;
                                // A class that is missing from the saved list is new, so its
                                // folder is created under DataSavePath.
                                if (elementB == null)
                                {
                                    DirectoryInfo classDirectoryInfo = new DirectoryInfo(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, directoryNameChange));
                                    classDirectoryInfo.Create();
                                }
                                else
                                {
                                    // Only the exact value "True" triggers a reset. The folder's
                                    // files are deleted and the attribute is removed, so the list
                                    // copied back no longer carries it and the reset is not
                                    // repeated.
                                    if (element.Attributes["reset"] != null && element.Attributes["reset"].Value == "True")
                                    {
                                        DirectoryInfo classDirectoryInfo = new DirectoryInfo(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, directoryNameChange));
                                        Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteFiles(classDirectoryInfo, false);
                                        element.RemoveAttribute("reset");
                                    }
                                }
                            }
                        }

                        // The temp document must be saved here because the reset attributes were
                        // removed only in memory, and the file is copied over the saved list
                        // below.
                        if (!Dorlania.CYTETEC.Presentation.Common.Xml.Document.Save(tempDoc, tempClassListFilePath))
                        {
                            MessageBoxEx.Show(this, "クラス情報の取得に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                            return false;
                        }

                        directoryName = "";
                        directoryNameChange = "";
                        // Second pass, over the saved list. Example: the saved list has class1 and
                        // class2 and the temp list has class1 and class3; class3's folder was
                        // created above and class2's folder is deleted here.
                        XmlNodeList dataDocNodes = dataDoc.SelectNodes("/presentation/classes/class");
                        foreach (XmlElement element in dataDocNodes)
                        {
                            directoryNameChange = element.GetAttribute("directory");
                            if (!string.IsNullOrEmpty(directoryNameChange))
                            {
                                directoryName = Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert(directoryNameChange);
                                XmlNode elementBX = tempDoc.SelectSingleNode("/presentation/classes/class[@directory =" + directoryName + "]");
                                if (elementBX == null)
                                {
                                    DirectoryInfo classDirectoryInfo = new DirectoryInfo(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, directoryNameChange));
                                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteDirectory(classDirectoryInfo, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // No saved list exists, so there is nothing to compare and nothing to
                        // delete.
                        XmlDocument tempDoc = new XmlDocument();
                        tempDoc.Load(tempClassListFilePath);

                        string directoryName = "";
                        XmlNodeList xmlNodeList = tempDoc.SelectNodes("/presentation/classes/class");
                        foreach (XmlElement element in xmlNodeList)
                        {
                            directoryName = element.GetAttribute("directory");
                            if (!string.IsNullOrEmpty(directoryName))
                            {
                                DirectoryInfo classDirectoryInfo = new DirectoryInfo(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, directoryName));
                                classDirectoryInfo.Create();
                            }
                        }
                    }

                    // Copied last, so the saved list is replaced only after the folders have been
                    // reconciled.
                    if (!Dorlania.CYTETEC.Presentation.Common.IO.File.Copy(tempClassListFilePath, dataClassListFilePath, true, System.IO.FileAttributes.Normal))
                    {
                        MessageBoxEx.Show(this, "クラス情報の取得に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                        return false;
                    }

                    // With isRefresh, a SelectClassWindow owner rereads its class list straight
                    // away instead of waiting for this window to close.
                    if (isRefresh)
                    {
                        if (this.Owner != null)
                        {
                            if (this.Owner is SelectClassWindow)
                            {
                                SelectClassWindow selectClassWindow = this.Owner as SelectClassWindow;
                                if (selectClassWindow != null)
                                {
                                    selectClassWindow.CheckClassListFile();
                                }
                            }
                        }
                    }

                    return true;
                }
                catch
                {
                    MessageBoxEx.Show(this, "クラス情報の取得に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Switches to the book list for the common class folder "class0". If the saved folder
        /// exists, the temp copy is replaced with its contents; otherwise the folder is created. It
        /// then writes a lock file, opens ChangeBookWindow, makes that window MainWindow, and
        /// closes both the old owner and this window.
        /// </summary>
        public void MoveBookList()
        {
            this.bookSettingData = new BookSettingData();
            // The new BookSettingData always targets the common class, whatever was selected
            // before.
            this.bookSettingData.SelectClassName = "(全クラス共通)";
            this.bookSettingData.SelectClassDirectoryName = "class0";
            string commonClassFolderPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, this.bookSettingData.SelectClassDirectoryName);
            string tempCommonClassFolderPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempDataPath, this.bookSettingData.SelectClassDirectoryName);
            DirectoryInfo directoryInfo = new DirectoryInfo(commonClassFolderPath);
            DirectoryInfo tempDirectoryInfo = new DirectoryInfo(tempCommonClassFolderPath);
            // A newly created folder is empty, so in that case nothing is copied into the temp
            // folder.
            if (!directoryInfo.Exists)
            {
                try
                {
                    directoryInfo.Create();
                }
                catch
                {
                    MessageBoxEx.Show(this, "共通クラスの保存フォルダを作成できませんでした。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                    return;
                }
            }
            else
            {
                try
                {
                    // Deleting the temp files first leaves the temp folder holding only what the
                    // saved folder contains. RemoveAttribute is then run on the temp folder.
                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteFiles(tempDirectoryInfo, false);
                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.CopyDirectory(directoryInfo, tempDirectoryInfo);
                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.RemoveAttribute(tempDirectoryInfo);
                }
                catch
                {
                    MessageBoxEx.Show(this, "共通クラスの保存フォルダを作成できませんでした。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                    return;
                }
            }

            // The lock file is created in the saved common folder before the book window opens.
            Common.Check.LockCheck.CreateLockFile(commonClassFolderPath);
            ChangeBookWindow changeBookWindow = new ChangeBookWindow(this.bookSettingData);
            // Cancel is hidden because this window and its owner are closed below, so there is no
            // screen to return to.
            changeBookWindow.buttonCancel.Visibility = Visibility.Collapsed;
            // A window taller or wider than the screen falls back to its minimum height or width.
            if (changeBookWindow.Height > InitializePresentation.ScreenHeight)
            {
                changeBookWindow.Height = changeBookWindow.MinHeight;
            }

            if (changeBookWindow.Width > InitializePresentation.ScreenWidth)
            {
                changeBookWindow.Width = changeBookWindow.MinWidth;
            }

            // 書籍一覧を閉じるとアプリケーションが終了するように、書籍一覧をメインウィンドウにする
            InitializePresentation.AppClass.MainWindow = changeBookWindow;
            changeBookWindow.Show();
            // The old owner is closed only after the book window is shown and has become
            // MainWindow.
            if (this.Owner != null)
            {
                this.Owner.Close();
            }

            // Owner is reassigned before Close, so Window_Closing activates and enables the book
            // window rather than the closed one.
            this.Owner = changeBookWindow;
            this.Close();
        }

        /// <summary>
        /// 情報を初期化する
        /// </summary>
        public void ClearSettingData(bool changeTab = false)
        {
            // Any unsaved class edits are lost, because prepareClassEditMode overwrites the temp
            // copy with the saved list.
            this.bookSettingData = new BookSettingData();
            if (this.prepareClassEditMode())
            {
                this.uCClassOptionControl.LoadSettingData(this.bookSettingData);
            }

            // With changeTab set, the class management tab is selected afterwards.
            if (changeTab)
            {
                this.tabItemClass.IsSelected = true;
            }
        }

        /// <summary>
        /// Returns true when FileCompare reports that the saved and temp class lists differ.
        /// </summary>
        private bool checkEditClassList()
        {
            string dataClassListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, "classlist.xml");
            string tempClassListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempDataPath, "classlist.xml");
            return !Dorlania.CYTETEC.Presentation.Common.IO.File.FileCompare(dataClassListFilePath, tempClassListFilePath);
        }

        /// <summary>
        /// Returns true at the first control that differs from the stored InitializePresentation
        /// values. Because a bool is compared with a nullable IsChecked, an indeterminate (null)
        /// check box counts as a change.
        /// </summary>
        private bool checkEditEtcOption()
        {
            if (InitializePresentation.DorlaniaBlind != this.uCEtcOptionControl.checkBoxDorlaniaBlind.IsChecked)
            {
                return true;
            }

            if (InitializePresentation.VisibleClassWindow != this.uCEtcOptionControl.checkBoxVisibleClass.IsChecked)
            {
                return true;
            }

            // Only "Left" is treated as left; any other stored value counts as right. A change is
            // therefore detected only when the opposite radio button is checked.
            if (InitializePresentation.MenuBarPosition == "Left")
            {
                if (this.uCEtcOptionControl.radioButtonMenuRight.IsChecked == true)
                {
                    return true;
                }
            }
            else
            {
                if (this.uCEtcOptionControl.radioButtonMenuLeft.IsChecked == true)
                {
                    return true;
                }
            }

            if (InitializePresentation.GlobalColorMode != this.uCEtcOptionControl.checkBoxColor.IsChecked)
            {
                return true;
            }


            if (InitializePresentation.IsToolTipHidden != this.uCEtcOptionControl.checkBoxToolTip.IsChecked)
            {
                return true;
            }

            if (InitializePresentation.IsMouseCursorHidden != this.uCEtcOptionControl.checkBoxMouseOff.IsChecked)
            {
                return true;
            }

            if (InitializePresentation.IsBottomSlideMenuOpen != this.uCEtcOptionControl.checkBoxBottomSlideMenuOpen.IsChecked)
            {
                return true;
            }

            if (InitializePresentation.IsGPURendering != this.uCEtcOptionControl.checkBoxGPURendering.IsChecked)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies each control into InitializePresentation, with a null IsChecked stored as false
        /// because of the == true tests, then persists the values through SaveConfigData.
        /// </summary>
        private void setEtcOption()
        {
            if (this.uCEtcOptionControl.radioButtonMenuLeft.IsChecked == true)
            {
                // Every state other than Left checked, including neither button checked, stores
                // "Right".
                InitializePresentation.MenuBarPosition = "Left";
            }
            else
            {
                InitializePresentation.MenuBarPosition = "Right";
            }

            if (this.uCEtcOptionControl.checkBoxDorlaniaBlind.IsChecked == true)
            {
                InitializePresentation.DorlaniaBlind = true;
            }
            else
            {
                InitializePresentation.DorlaniaBlind = false;
            }

            if (this.uCEtcOptionControl.checkBoxVisibleClass.IsChecked == true)
            {
                InitializePresentation.VisibleClassWindow = true;
            }
            else
            {
                InitializePresentation.VisibleClassWindow = false;
            }

            if (this.uCEtcOptionControl.checkBoxColor.IsChecked == true)
            {
                InitializePresentation.GlobalColorMode = true;
            }
            else
            {
                InitializePresentation.GlobalColorMode = false;
            }

            if (this.uCEtcOptionControl.checkBoxToolTip.IsChecked == true)
            {
                InitializePresentation.IsToolTipHidden = true;
            }
            else
            {
                InitializePresentation.IsToolTipHidden = false;
            }

            if (this.uCEtcOptionControl.checkBoxMouseOff.IsChecked == true)
            {
                InitializePresentation.IsMouseCursorHidden = true;
            }
            else
            {
                InitializePresentation.IsMouseCursorHidden = false;
            }

            if (this.uCEtcOptionControl.checkBoxBottomSlideMenuOpen.IsChecked == true)
            {
                InitializePresentation.IsBottomSlideMenuOpen = true;
            }
            else
            {
                InitializePresentation.IsBottomSlideMenuOpen = false;
            }

            if (this.uCEtcOptionControl.checkBoxGPURendering.IsChecked == true)
            {
                InitializePresentation.IsGPURendering = true;
            }
            else
            {
                InitializePresentation.IsGPURendering = false;
            }

            // The values are written to the static settings first and then saved together in a
            // single call.
            InitializePresentation.SaveConfigData();
        }

        #endregion

        /// <summary>
        /// Returns true at the first text view value that differs from the stored settings. The
        /// color is compared only when a list item is selected, so having no selection never counts
        /// as a change, even though setTextViewOption would then store "red".
        /// </summary>
        private bool checkEditTextViewOption()
        {
            // Font sizes are compared after truncating to int, matching how setTextViewOption
            // stores them, so a slider position with a fraction is not a change. Leading is
            // truncated the same way.
            if (InitializePresentation.GlobalTextSize != (int)this.uCTextViewOption.sliderFontSizeE.Value)
            {
                return true;
            }

            if (InitializePresentation.GlobalTextLeading != (int)this.uCTextViewOption.slideLeadingE.Value)
            {
                return true;
            }

            if (InitializePresentation.GlobalVerticalTextSize != (int)this.uCTextViewOption.sliderFontSizeJ.Value)
            {
                return true;
            }

            if (InitializePresentation.GlobalVerticalTextLeading != (int)this.uCTextViewOption.slideLeadingJ.Value)
            {
                return true;
            }

            if (InitializePresentation.GlobalKanbunTextSize != (int)this.uCTextViewOption.sliderFontSizeJk.Value)
            {
                return true;
            }

            if (this.uCTextViewOption.listBoxColor.SelectedItem != null)
            {
                // The selected item's Tag is compared as a string with the stored color name.
                if (InitializePresentation.GlobalSelectedColor != (this.uCTextViewOption.listBoxColor.SelectedItem as ListBoxItem).Tag.ToString())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Slider values are truncated to int before being stored. Example: a font size of 14.8 is
        /// stored as 14.
        /// </summary>
        private void setTextViewOption()
        {
            InitializePresentation.GlobalTextSize = (int)this.uCTextViewOption.sliderFontSizeE.Value;
            InitializePresentation.GlobalTextLeading = (int)this.uCTextViewOption.slideLeadingE.Value;
            InitializePresentation.GlobalVerticalTextSize = (int)this.uCTextViewOption.sliderFontSizeJ.Value;
            InitializePresentation.GlobalVerticalTextLeading = (int)this.uCTextViewOption.slideLeadingJ.Value;
            InitializePresentation.GlobalKanbunTextSize = (int)this.uCTextViewOption.sliderFontSizeJk.Value;
            if (this.uCTextViewOption.listBoxColor.SelectedItem != null)
            {
                InitializePresentation.GlobalSelectedColor = (this.uCTextViewOption.listBoxColor.SelectedItem as ListBoxItem).Tag.ToString();
            }
            else
            {
                // With no color selected, "red" is stored.
                InitializePresentation.GlobalSelectedColor = "red";
            }

            // Persists all text view values in a single save after they have been assigned.
            InitializePresentation.SaveConfigData();
        }

        /// <summary>
        /// Shown modally with this window as its owner, so this window waits until the version
        /// window closes.
        /// </summary>
        private void buttonVersion_Click(object sender, RoutedEventArgs e)
        {
            VersionInformationWindow versionInformationWindow = new VersionInformationWindow();
            versionInformationWindow.Owner = this;
            versionInformationWindow.ShowDialog();
        }

        private void buttonManual_Click(object sender, RoutedEventArgs e)
        {
            // manualPath is null when the PDF was not found at construction time, so nothing is
            // launched.
            if (!string.IsNullOrEmpty(this.manualPath))
            {
                try
                {
                    // The PDF path is passed to Process.Start. Launch failures are swallowed, so
                    // the user sees no message.
                    System.Diagnostics.Process.Start(this.manualPath);
                }
                catch
                {
                }
            }
        }
    }
}
