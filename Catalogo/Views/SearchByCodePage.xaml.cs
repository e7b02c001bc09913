/*
 * Searches product codes, optionally with their equivalences, and lists the matches. The text of
 * the search bar and the switch state are kept in fields that Buscar reads when the button is
 * pressed or when the search bar is cleared. Buscar queries RestAPI, shows a single no-info row
 * when nothing matches, and tapping a row with a family opens ResultsCodePage for that code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;

using Catalogo.Models;
using Catalogo.Data;
using Catalogo.Resx;

namespace Catalogo.Views
{
    public partial class SearchByCodePage : ContentPage
    {
        private readonly ListView _listView;
        /// <summary>
        /// Mirrors the switch, false until toggled, and is sent with each query to ask for
        /// equivalences.
        /// </summary>
        private bool Equivalencias;
        private readonly string lang = AppResources.GenLang;
        /// <summary>
        /// Latest search bar text, set on every keystroke and read by Buscar.
        /// </summary>
        private string texto = "";

        public SearchByCodePage()
        {
            IconImageSource = "codigo.png";
            Title = AppResources.BusquedaxCodigoTitle;
            BackgroundColor = Color.White;

            var sb = new SearchBar
            {
                Placeholder = AppResources.BusquedaxCodigoCaptura,
                FontSize = 16,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                TextColor = Color.Black,
                PlaceholderColor = Color.FromHex("#9E9E9E"),
                CancelButtonColor = Color.Black,
                HeightRequest = 40
            };

            // Typing only stores the text; a query runs on the button or when the bar is cleared.
            sb.TextChanged += sb_TextChanged;

            var btnBuscar = new Button
            {
                Text = "Buscar",
                Style = (Style)Application.Current.Resources["buttonStyle"],
                WidthRequest = 100,
            };

            Label label = new Label
            {
                Text = "Procesar Equivalencias",
                VerticalOptions = LayoutOptions.Center
            };

            Switch switcher = new Switch
            {
                HorizontalOptions = LayoutOptions.Center
            };
            switcher.Toggled += switcher_Toggled;

            btnBuscar.Clicked += BtnBuscar_Clicked;

            // Declare itemtap event
            _listView = new ListView();
            _listView.ItemTemplate = new DataTemplate(typeof(CodeCell));
                        
            StackLayout slCheck = new StackLayout
            {
                Padding = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    label,
                    switcher
                }
            };

            StackLayout slEntry = new StackLayout
            {
                Padding = 0,
                Children = {
                        sb
                    }
            };

            // Row 0 holds the search bar and the button, row 1 the switch, row 2 the list; the
            // second column is 100 wide like the button.
            Grid gridLayout = new Grid
            {
                Padding = 0,
                ColumnSpacing = 5,
                RowSpacing = 5,
                Children =
                {
                    {slEntry, 0, 0 },
                    {btnBuscar,1,0 },
                    {slCheck,0,1 },
                    {_listView,0,2 },
                }
            };

            // The list and the switch row span both columns so they use the full width.
            Grid.SetColumnSpan(_listView, 2);
            Grid.SetColumnSpan(slCheck, 2);

            gridLayout.RowDefinitions.Add(new RowDefinition { Height = 40 });
            gridLayout.RowDefinitions.Add(new RowDefinition { Height = 30 });
            // The star row lets the list take all height left after the two fixed rows.
            gridLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = 100 });

            gridLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            gridLayout.VerticalOptions = LayoutOptions.FillAndExpand;

            StackLayout stackLayoutPrincipal = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = 5,

                Children =
                {
                    gridLayout
                }
            };

            Content = stackLayoutPrincipal;

            _listView.ItemSelected += (sender, e) =>
            {
                if (e.SelectedItem == null)
                    return;

                var producto = (CodigoEquivalencia)e.SelectedItem;

                // The no-info placeholder row has an empty Familia, so tapping it does nothing.
                if (producto.Familia != "")
                    Navigation.PushAsync(new ResultsCodePage(producto.Codigo));
            };


        }

        private void sb_TextChanged(object sender, TextChangedEventArgs e)
        {
            texto = e.NewTextValue;
            // Clearing the bar runs Buscar, which empties the list.
            if (string.IsNullOrEmpty(texto))
            {
                Buscar();
            }
        }

        private async void Buscar()
        {
            // The refresh indicator stays shown until EndRefresh, across the awaited query.
            _listView.BeginRefresh();

            // Blank text clears the results; text shorter than two characters leaves the current
            // results as they are, e.g. "A" runs no query.
            if (string.IsNullOrWhiteSpace(texto))
            {
                _listView.ItemsSource = null;
            }
            else if (texto.Length >= 2)
            {
                // Codes are uppercased before the query, and a null answer is treated as no
                // matches.
                List<CodigoEquivalencia> temp = await consultacodigoEquivalencia(texto.ToUpper(), lang, Equivalencias) ?? new List<CodigoEquivalencia>();

                // With no matches, a single placeholder row shows the no-info text instead of an
                // empty list.
                if (temp.Count == 0)
                {
                    temp.Add(new CodigoEquivalencia {
                        Codigo = AppResources.GenSinInfo,
                        Equivalencias = "",
                        Familia = ""
                    });
                }
                _listView.ItemsSource = temp;
            }

            _listView.EndRefresh();
        }

        private async Task<List<CodigoEquivalencia>> consultacodigoEquivalencia(string texto, string lang, bool equivalencias)
        {
            RestAPI restAPI = new RestAPI();
            return await restAPI.ConsultaCodigoEquivalencia(texto, lang, equivalencias);
        }

        void switcher_Toggled(object sender, ToggledEventArgs e)
        {
            Equivalencias = e.Value;
        }

        private void BtnBuscar_Clicked(object sender, EventArgs e)
        {
            // The button runs the same search as clearing the bar, using the stored text and
            // switch state.
            Buscar();
        }

        

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clears the selection so the same code can be tapped again after returning from
            // ResultsCodePage.
            _listView.SelectedItem = null;
        }
    }
}
