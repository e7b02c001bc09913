/*
 * Validation helpers for Xamarin.Forms text input. Each behavior subscribes to TextChanged when
 * attached and unsubscribes when detached, so it stops reacting once it is removed from a control.
 * The numeric behavior only recolors text, while the max-length behaviors undo an over-long edit
 * by writing the previous text back. ValidatorsFactory offers static checks that return bools and
 * touch no control.
 */
namespace Catalogo.Utils
{
    using System.Text.RegularExpressions;

    using Xamarin.Forms;

    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += this.OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= this.OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            double result;
            // TryParse follows the current culture; "abc", an empty string or null fail and turn
            // the text red, and the text itself is never changed.
            bool isValid = double.TryParse(args.NewTextValue, out result);
            ((Entry)sender).TextColor = isValid ? Color.Default : Color.Red;
        }
    }

    public class MaxLengthEntryValidationBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Gets or sets the max length.
        /// </summary>
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += this.OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= this.OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // With MaxLength left at 0, every non-empty edit is reverted. Restoring OldTextValue
            // raises TextChanged again with text that passes (null included), so the handler stops
            // there.
            if (args.NewTextValue?.Length > this.MaxLength)
            {
                ((Entry)sender).Text = args.OldTextValue;
            }
        }
    }

    public class MaxLengthEditorValidationBehavior : Behavior<Editor>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Editor entry)
        {
            entry.TextChanged += this.OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Editor entry)
        {
            entry.TextChanged -= this.OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // With MaxLength 5, typing a sixth character gives 6 > 5, so the 5-character old text
            // is restored; null text compares false and is left alone.
            if (args.NewTextValue?.Length > this.MaxLength)
            {
                ((Editor)sender).Text = args.OldTextValue;
            }
        }
    }

    public static class ValidatorsFactory
    {
        #region Private Constants

        /// <summary>
        /// Accepts a quoted local part or one starting and ending with a letter or digit with no
        /// doubled dots, then either a bracketed dotted-number literal or dot-separated domain
        /// labels.
        /// </summary>
        private const string EmailRegex = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";

        #endregion

        #region Public Methods

        public static bool IsValidEmail(string input)
        {
            // The match ignores case and is capped at 250 ms; a longer run throws
            // RegexMatchTimeoutException instead of returning false, and null input throws.
            return Regex.IsMatch(input, EmailRegex, RegexOptions.IgnoreCase, System.TimeSpan.FromMilliseconds(250));
        }
        
        public static bool IsValidEmpty(string input)
        {
            // Null, "" and all-whitespace text give false.
            return !string.IsNullOrWhiteSpace(input);
        }

        public static bool IsValidMaxlength(string input, int maxlength)
        {
            // Inclusive bound: with maxlength 10, a 10-character string passes; null input throws.
            return input.Length <= maxlength;
        }

        #endregion
    }
}
