/*
 * Holds a combo box entry made of a value, an optional comment and a fallback text, and builds its
 * display string from them. Each constructor chains to the one with fewer arguments, so the
 * parameterless one always sets the empty defaults first and later constructors overwrite only
 * what they receive.
 */
using System.Collections.Generic;
using Devart.Shell;

namespace ComboItems
{
    internal class ComboItem
    {
        private string value = null;
        private string comment = null;
        private string defaultText = null;

        /// <summary>
        /// Sets empty strings rather than leaving nulls, and takes the fallback text from the
        /// shared resource until a constructor supplies its own.
        /// </summary>
        public ComboItem()
        {
            // to avoid null exception at binding Display member
            SetValue(string.Empty);
            this.Comment = string.Empty;
            SetDefaultText(ControlsSR.ComboBoxItemDefault);
        }
        public ComboItem(string value) : this()
        {
            SetValue(value);
        }
        public ComboItem(string value, string comment) : this(value)
        {
            this.Comment = comment;
        }

        public ComboItem(string value, string comment, string defaultText) : this(value, comment)
        {
            SetDefaultText(defaultText);
        }

        public string GetValue()
        {
            return value;
        }

        private void SetValue(string value)
        {
            this.value = value;
        }

        public string Comment
        {
            get { return comment; }
            private set { comment = value; }
        }

        public string GetDefaultText()
        {
            return defaultText;
        }

        private void SetDefaultText(string defaultText)
        {
            this.defaultText = defaultText;
        }

        /// <summary>
        /// A null or empty value shows the fallback text, and a non-empty comment is appended in
        /// parentheses after a space; for example, an empty value with comment "x" gives the
        /// fallback text followed by " (x)".
        /// </summary>
        public override string ToString()
        {
            List<string> parts = new List<string>();
            parts.Add(string.IsNullOrEmpty(GetValue()) ? GetDefaultText() : GetValue());
            if (!string.IsNullOrEmpty(Comment))
                parts.Add(string.Format("({0})", Comment));
            return string.Join(" ", parts.ToArray());
        }
    }
}
