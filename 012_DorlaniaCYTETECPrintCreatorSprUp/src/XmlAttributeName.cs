/*
 * Collects the attribute names used in the program's XML: print record fields, answer-option
 * values, the display index, sort direction and width of list columns, the window name, size and
 * state, image and answer directories, and the connection settings.
 */
namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    public static class XmlAttributeName
    {
        public const string PrintId = "print_id";
        public const string CreateDatatime = "create_datetime";
        public const string FileName = "file_name";
        public const string RealFileName = "real_file_name";
        public const string Comment = "comment";
        public const string ExpDatetime = "exp_datetime";
        public const string CanAnswer = "can_answer";
        public const string Value = "value";
        public const string DisplayIndex = "display_index";
        public const string SortDirection = "sort_direction";
        public const string Width = "width";
        public const string Name = "name";
        public const string Height = "height";
        public const string WindowState = "window_state";
        public const string ImageDirectory = "image_directory";
        public const string AnswersDirectory = "answers_directory";
        /// <summary>
        /// These three share names with fields in ConstMembers, but here they hold the attribute
        /// names rather than the endpoint, key or version values.
        /// </summary>
        public const string EndPointUrl = "end_point_url";
        public const string ApiKey = "api_key";
        public const string SystemVersion = "system_version";
    }
}
