/*
 * Turns a raw HTTP content-type value into a ContentType by dropping any parameters after ';',
 * lowercasing, and then testing exact and suffix matches.
 */
using System;

namespace BrivaVio
{
    /// <summary>
    /// Maps HTTP content types to internal content types.
    /// </summary>
    public class ContentTypeMapper
    {
        public static ContentType GetType(string type)
        {
            //remove the encoding
            if (type.IndexOf(';') != -1)
            {
                // Keeps only the media type, so "Text/HTML; charset=utf-8" becomes "Text/HTML"
                // before lowercasing.
                type = type.Substring(0, type.IndexOf(';'));
            }
            type = type.ToLower();
            //parse the type.

            if (type == "text/html")
            {
                return ContentType.HTML;
            }
            if (type == "text/css")
            {
                return ContentType.CSS;
            }
            //application/*javascript
            if (type.EndsWith("javascript"))
            {
                return ContentType.JavaScript;
            }
            // This is a suffix test, so application/pdf matches, and anything still unmatched
            // falls through to Unsupported.
            if (type.EndsWith("pdf"))
            {
                return ContentType.PDF;
            }
            return ContentType.Unsupported;
        }
    }
}
