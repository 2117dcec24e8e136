/*
 * Builds the list for the history window. Init reads every subfolder of the history path, keeps
 * the items whose file_info.xml loads, and orders them with the newest CreateDatetime first.
 * Setting OpenedPrinTPathList then flags each current item whose real file path is in that list.
 * The flags are applied only to the items present at that moment, so running Init again leaves the
 * new items unflagged until the list is set again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    class SprHistoryWindowViewModel : BaseViewModel
    {
        //=========================================================================================
        // メンバ変数
        //-----------------------------------------------------------------------------------------
        public ObservableCollection<SprHistoryItemViewModel> items;
        public List<string> openedPrinTPathList;

        //=========================================================================================
        // コンストラクタ
        //-----------------------------------------------------------------------------------------
        public SprHistoryWindowViewModel()
        {
            Init();
        }

        //=========================================================================================
        // メソッド
        //-----------------------------------------------------------------------------------------
        public ObservableCollection<SprHistoryItemViewModel> Items
        {
            get { return items; }
            set
            {
                if (items != value)
                {
                    items = value;
                    OnPropertyChanged(nameof(Items));
                }
            }
        }

        public List<string> OpenedPrinTPathList
        {
            get { return openedPrinTPathList; }
            set
            {
                openedPrinTPathList = value;
                foreach (var item in this.Items)
                {
                    // A null list clears every flag rather than leaving the old values.
                    if (openedPrinTPathList == null)
                    {
                        item.IsOpened = false;
                        continue;
                    }
                    // Paths match only as whole strings, ignoring case, so the same file written
                    // with different separators or in a relative form counts as not open.
                    item.IsOpened = openedPrinTPathList
                        .Where(prinTPath => String.Equals(prinTPath, item.RealFilePath, StringComparison.CurrentCultureIgnoreCase))
                        .Any()
                        ;
                }
            }
        }

        public void Init()
        {
            var items = new List<SprHistoryItemViewModel>();
            string dirPath = GlobalMethod.CYTETECSprHistoryPath;
            // A missing history folder gives an empty list, never a null Items.
            if (Directory.Exists(dirPath))
            {
                foreach (var path in Directory.GetDirectories(dirPath))
                {
                    var item = new SprHistoryItemViewModel();
                    // Folders without a readable file_info.xml are skipped without any message.
                    if (item.LoadXml(Path.Combine(path, "file_info.xml")))
                    {
                        items.Add(item);
                    }
                }
            }
            this.Items = new ObservableCollection<SprHistoryItemViewModel>(items.OrderByDescending(item => item.CreateDatetime));
        }
    }
}
