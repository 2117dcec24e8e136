/*
 * Turns a JSON document into CSV rows and writes them to a file. LoadFromJson replaces Records on
 * each call, taking the title array as the header row and each entry of answer_contents as a data
 * row. Save quotes fields as needed, joins each row with commas and writes one line per row.
 * IsEmpty stays true unless at least one answer row was read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.IO;
using Newtonsoft.Json;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    class CsvCreator
    {
        public List<List<string>> Records { get; private set; }
        public bool IsEmpty { get; private set; }

        public CsvCreator()
        {
            IsEmpty = true;
        }

        public bool LoadFromJson(string json)
        {
            // Records is reset before the null check, so null input leaves an empty list, while a
            // failure partway through keeps the rows added so far and returns false.
            Records = new List<List<string>>();
            IsEmpty = true;

            if (json == null)
            {
                return false;
            }

            try
            {
                dynamic jsonObj = JsonConvert.DeserializeObject(json);

                var titles = new List<string>();
                // If title or answer_contents is missing, iteration throws, and the catch below
                // turns that into a false return.
                foreach (dynamic title in jsonObj.title)
                {
                    titles.Add((string)title);
                }
                Records.Add(titles);

                foreach (var answer in jsonObj.answer_contents)
                {
                    IsEmpty = false;
                    var answers = new List<string>();
                    foreach (dynamic split_answer in answer)
                    {
                        answers.Add((string)split_answer);
                    }
                    Records.Add(answers);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encoding.UTF8 writes a byte order mark at the start of the file.
        /// </summary>
        public bool Save(string filePath)
        {
            return Save(filePath, Encoding.UTF8);
        }

        public bool Save(string filePath, Encoding encoding)
        {
            try
            {
                // If LoadFromJson was never called, Records is null, so this throws and Save
                // returns false.
                var data = Records.Select(@record => createRecordString(@record));
                File.WriteAllLines(filePath, data, encoding);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private string createRecordString(IEnumerable<string> @record)
        {
            var cleaned = @record.Select(column => escapeString(column));
            return String.Join(",", cleaned);
        }

        private string escapeString(string column)
        {
            if (column == null)
            {
                return String.Empty;
            }

            // Quotes are doubled and the field is wrapped, so ab"c becomes "ab""c"; this also
            // covers fields that contain commas or line breaks as well as quotes.
            if (column.Contains("\""))
            {
                return "\"" + column.Replace("\"", "\"\"") + "\"";
            }

            // A field with a space, comma, CR or LF but no quote is only wrapped, so a,b becomes
            // "a,b".
            if (column.Contains(" ") || column.Contains(",") || column.Contains("\r") || column.Contains("\n"))
            {
                return "\"" + column + "\"";
            }

            return column;
        }
    }
}
