// Stand-in for SfListView of the Syncfusion.SfListView.XForms package (not served here): builds
// one row a item of ItemsSource through ItemTemplate (a ViewCell gives its View), puts the
// header from HeaderTemplate on top, and raises ItemTapped when a row is tapped.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode { None, Single, Multiple }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData) { ItemData = itemData; }
        public object ItemData { get; }
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).ConstruyeFilas());

        DataTemplate _itemTemplate;
        DataTemplate _headerTemplate;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => _itemTemplate;
            set { _itemTemplate = value; ConstruyeFilas(); }
        }

        public DataTemplate HeaderTemplate
        {
            get => _headerTemplate;
            set { _headerTemplate = value; ConstruyeFilas(); }
        }

        public object SelectedItem { get; set; }
        public Color SelectionBackgroundColor { get; set; }
        public SelectionMode SelectionMode { get; set; }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        void ConstruyeFilas()
        {
            var filas = new StackLayout { Spacing = 0 };
            if (_headerTemplate != null)
                filas.Children.Add(CreaVista(_headerTemplate));
            if (_itemTemplate != null && ItemsSource != null)
            {
                foreach (var item in ItemsSource)
                {
                    var fila = CreaVista(_itemTemplate);
                    filas.Children.Add(fila);
                    fila.BindingContext = item;
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (s, e) =>
                    {
                        // A tap always sets SelectedItem and raises ItemTapped here, because
                        // SelectionMode and SelectionBackgroundColor are only stored; Syncfusion's
                        // list honours SelectionMode (None selects nothing) and highlights the
                        // selected row.
                        SelectedItem = item;
                        ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
                    };
                    fila.GestureRecognizers.Add(tap);
                }
            }
            Content = filas;
        }

        static View CreaVista(DataTemplate template)
        {
            var contenido = template.CreateContent();
            return contenido is ViewCell celda ? celda.View : (View)contenido;
        }
    }
}
