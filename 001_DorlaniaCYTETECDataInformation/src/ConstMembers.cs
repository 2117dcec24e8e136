namespace Dorlania.CYTETEC.DataInformation
{
    #region C\:Z[ms

    /// <summary>
    /// Names shared by the readers. Data.txt lists the entries. Content.xml and Datatype.xml hold
    /// the category definitions. The item reader uses only the name and id attribute names and
    /// reads child elements whatever their element name.
    /// </summary>
    public class ConstMembers
    {
        /// <summary>
        /// XMLvf[^ƎפXg
        /// </summary>
        public struct DataXmlElementNameList
        {
            /// <summary>
            /// XMLvfuitemsv
            /// </summary>
            public const string Items = "items";
            /// <summary>
            /// XMLvfuitemv
            /// </summary>
            public const string Item = "item";
        }

        /// <summary>
        /// XMLwxm[h̑Ώۑ 
        /// </summary>
        public struct DataXmlAttributeNameList
        {
            /// <summary>
            /// uNjAotCuŁv
            /// </summary>
            public const string Name = "name";
            /// <summary>
            /// uNjAotCuIDv
            /// </summary>
            public const string ID = "id";
        }

        /// <summary>
        /// ǂݍqY[x[X̃fBNg
        /// </summary>
        public struct DirectoryNameList
        {
            /// <summary>
            /// uPrintvfBNgv
            /// </summary>
            public const string Print = "Print";
        }

        /// <summary>
        /// ǂݍqY[x[X̃tl[
        /// </summary>
        public struct FileNameList
        {
            /// <summary>
            /// uData.txtvt@Cv
            /// </summary>
            public const string DataList = "Data.txt";
            /// <summary>
            /// uContents.xmlvt@Cv
            /// </summary>
            public const string Content = "Content.xml";
            /// <summary>
            /// uDatatype.xmlvt@Ct
            /// </summary>
            public const string DataType = "Datatype.xml";
        }

    }

    #endregion C\:Z[ms

}
