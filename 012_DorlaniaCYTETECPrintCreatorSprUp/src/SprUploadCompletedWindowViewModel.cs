/*
 * Holds the values shown after an upload finishes: the issued print ID, the expiry as display text
 * and a license flag. Each of these raises a change notification only when its value changes.
 */
namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    class SprUploadCompletedWindowViewModel : BaseViewModel
    {
        //=========================================================================================
        // メンバ変数
        //-----------------------------------------------------------------------------------------
        private string printId;
        /// <summary>
        /// The expiry is kept as ready-made text; no date parsing or formatting happens here.
        /// </summary>
        private string expDatetime;
        private bool isLicenseValid;

        //=========================================================================================
        // コンストラクタ
        //-----------------------------------------------------------------------------------------
        public SprUploadCompletedWindowViewModel()
        {
        }

        //=========================================================================================
        // メソッド
        //-----------------------------------------------------------------------------------------
        public string PrintId
        {
            get { return printId; }
            set
            {
                // Comparing before assigning avoids repeat notifications when a binding writes
                // back the same value.
                if (printId != value)
                {
                    printId = value;
                    OnPropertyChanged(nameof(PrintId));
                }
            }
        }

        public string ExpDatetime
        {
            get { return expDatetime; }
            set
            {
                if (expDatetime != value)
                {
                    expDatetime = value;
                    OnPropertyChanged(nameof(ExpDatetime));
                }
            }
        }

        /// <summary>
        /// The flag is only stored and announced; nothing in this class computes it.
        /// </summary>
        public bool IsLicenseValid
        {
            get { return isLicenseValid; }
            set
            {
                if (isLicenseValid != value)
                {
                    isLicenseValid = value;
                    OnPropertyChanged(nameof(IsLicenseValid));
                }
            }
        }
    }
}
