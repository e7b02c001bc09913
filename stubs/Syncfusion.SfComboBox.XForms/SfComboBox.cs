// Stand-in for SfComboBox of the Syncfusion.SfComboBox.XForms package (not served here): a list of
// items shown by DisplayMemberPath. Choosing an item raises SelectionChanged with that item;
// Clear() drops the choice and, where there was one, raises SelectionChanged with an empty string.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public class SfComboBox : View
    {
        public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem), typeof(object), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) =>
            {
                if (n != null)
                    ((SfComboBox)b).SelectionChanged?.Invoke(b, new SelectionChangedEventArgs { Value = n });
            });

        public IEnumerable DataSource { get; set; }
        public string DisplayMemberPath { get; set; }
        public string Watermark { get; set; }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public event SelectionChangedEventHandler SelectionChanged;

        public void Clear()
        {
            if (SelectedItem == null) return;
            SelectedItem = null;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Value = "" });
        }
    }
}
