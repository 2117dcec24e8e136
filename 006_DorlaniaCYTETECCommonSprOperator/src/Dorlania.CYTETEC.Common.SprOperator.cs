namespace Dorlania.CYTETEC.Common.SprOperator
{
    #region ConstMembers

    /// <summary>ConstMembers</summary>
    public static class ConstMembers
    {
        /// <summary>SystemDefaultValueList</summary>
        public struct SystemDefaultValueList
        {
            /// <summary>プレゼン画像データの保存ディレクトリ階層</summary>
            public const string PresenImageDirectory = "Document/";

            /// <summary>マテリアルディレクトリ名称</summary>
            public const string MaterialDirectoryName = "Material";

            /// <summary>SPRファイル操作用のデフォルトパスワード文字列</summary>
            public const string SprPassword = @"SPR_PASSWORD_PLACEHOLDER";

            /// <summary>印刷用ファイルの名称</summary>
            public const string PrinTFileName = "Document.prt";

            /// <summary>印刷指示書ファイル名称</summary>
            public const string SpoPrinTFileName = "Print.xml";

            /// <summary>イメージファイル格納用ディレクトリ名称</summary>
            public const string ImageDirectoryName = "Document";

            /// <summary>マテリアル用ファイルの拡張子</summary>
            public const string MaterialExtension = ".mat";

            /// <summary>SPR拡張子</summary>
            public const string SprExtension = ".spr";

            /// <summary>SPRX拡張子</summary>
            public const string SprxExtension = ".sprx";

            /// <summary>SPO拡張子</summary>
            public const string SpoExtension = ".spo";

            /// <summary>データファイルを格納するディレクトリ階層</summary>
            public const string DataDirectoryName = "Data";

            /// <summary>ページ枚数の上限</summary>
            public const int MaxPageCount = 10000;

            /// <summary>クラス情報ファイル名</summary>
            public const string ClassInfoFileName = "ClassInfo.xml";

            /// <summary>TMX(TMEX,TMCX)操作用のデフォルトパスワード文字列</summary>
            public const string TmxPassword = @"TMX_PASSWORD_PLACEHOLDER";

            /// <summary>タブレット英語用印刷ファイルの名称</summary>
            public const string EngPrintFileName = "Document.tme";

            /// <summary>タブレット民間用印刷ファイルの名称</summary>
            public const string CivPrintFileName = "Document.tmc";

            /// <summary>タブレット英語用拡張子</summary>
            public const string TmEngExtension = ".tme";
            /// <summary>タブレット民間用拡張子</summary>
            public const string TmCivExtension = ".tmc";
            /// <summary>タブレット英語用拡張子</summary>
            public const string TmxEngExtension = ".tmex";
            /// <summary>タブレット民間用拡張子</summary>
            public const string TmxCivExtension = ".tmcx";
            /// <summary>タブレット英語用拡張子</summary>
            public const string TmEngSecFileExtension = ".tmesec";
            /// <summary>タブレット民間用拡張子</summary>
            public const string TmCivSecFileExtension = ".tmcsec";

            /// <summary>印刷用ファイルからデータを読み込む場合のファイル名称リスト</summary>
            public struct PrinTImageList
            {
                /// <summary>全体印刷</summary>
                public const string Whole = "Document.txt";
                
                /// <summary>Q印刷</summary>
                public const string Q = "Q.txt";

                /// <summary>QA印刷</summary>
                public const string QA = "QA.txt";

                /// <summary>QE印刷</summary>
                public const string QE = "QE.txt";

                /// <summary>E印刷</summary>
                public const string E = "E.txt";
            }
        }

        /// <summary>SystemFileList</summary>
        public struct SystemFileList
        {
            /// <summary>プレゼンテーション用ファイルのオブジェクト管理用データ格納用のXmlファイル名</summary>
            public const string PresenObjectXmlFile = "ObjectData.xml";
        }

        /// <summary>XmlAttributeName</summary>
        public struct XmlAttributeName
        {
            /// <summary>保存時のモード</summary>
            public const string SaveMode = "savemode";

            /// <summary>モード</summary>
            public const string Mode = "mode";
        }
    }

    #endregion
}
