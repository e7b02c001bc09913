/*
 * Finds a vehicle by typing its name, then narrows by model year and family before opening
 * ResultsPage. All vehicles with their brand are loaded once when the page is built. The search
 * bar filters them by prefix into a list view. Choosing a vehicle fetches its years, and choosing
 * a year fetches its families, with an id 0 entry placed first. Typing resets both combos and the
 * list selection, and choosing a family pushes ResultsPage with the fields kept by the earlier
 * handlers.
 */
using Catalogo.Data;
using Catalogo.Models;
using Syncfusion.XForms.ComboBox;
using SelectionChangedEventArgs = Syncfusion.XForms.ComboBox.SelectionChangedEventArgs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Catalogo.Resx.AppResources;

namespace Catalogo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchByVehicle : ContentPage
    {
        readonly string lang = GenLang;
        readonly ListView _listView;
        readonly SfComboBox _cboModelo;
        readonly SfComboBox _cboFamilia;
        /// <summary>
        /// Every vehicle with its brand, used as the source for the search bar filter.
        /// </summary>
        List<VehiculoMarca> _vehiculos;

        List<Familia> familias;
        Modelo oModelo;
        List<Modelo> modelos;
        /// <summary>
        /// Set when a list item is picked; its brand, id and description go to ResultsPage.
        /// </summary>
        VehiculoMarca oVehiculo;

        /// <summary>
        /// Runs without being awaited from the constructor, so _vehiculos is assigned only when the
        /// service call completes.
        /// </summary>
        async void consultaVehiculosTodos()
        {
            var _restAPI = new RestAPI();
            var ret = await _restAPI.ConsultaVehiculosNombreTODOS(lang);

            _vehiculos = (List<VehiculoMarca>)ret;
        }


        public SearchByVehicle()
        {
            InitializeComponent();

            var lbl_modelo = new Label { Text = BusquedaxVehiculoLblModelo, Style = (Style)Application.Current.Resources["labelBoldStyle"] };
            var lbl_familia = new Label { Text = BusquedaxVehiculoLblFamilia, Style = (Style)Application.Current.Resources["labelBoldStyle"] };

            Title = BusquedaxVehiculoTitle;
            BackgroundColor = Color.White;

            var sb = new SearchBar()
            {
                Placeholder = BusquedaxVehiculoCaptura,
                FontSize = 16,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                TextColor = Color.Black,
                PlaceholderColor = Color.FromHex("#9E9E9E"),
                CancelButtonColor = Color.Black,
                HeightRequest = 40
            };

            sb.TextChanged += sb_TextChanged;

            _listView = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(VehicleCell))
            };

            _cboModelo = new SfComboBox
            {
                Watermark = BusquedaxVehiculoCboModelo,
                Style = (Style)Application.Current.Resources["comboBoxStyle"],
            };

            _cboFamilia = new SfComboBox
            {
                Watermark = BusquedaxVehiculoCboFamilia,
                Style = (Style)Application.Current.Resources["comboBoxStyle"],
            };

            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Children =
                {
                    { _listView, 0, 0 },
                    { lbl_modelo, 0, 1 },
                    { _cboModelo, 0, 2 },
                    { lbl_familia, 0, 3 },
                    { _cboFamilia, 0, 4 }
                }
            };
            // Row 0 gives the result list 120 units; then label and combo rows alternate at 30 and
            // 40.
            grid.RowDefinitions.Add(new RowDefinition { Height = 120 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 40 });

            Content = new StackLayout
            {
                Padding = 5,
                Children = {
                    sb,
                    grid
                },
            };

            consultaVehiculosTodos();

            _listView.ItemSelected += _listView_ItemSelected;
            _cboFamilia.SelectionChanged += _cboFamilia_SelectionChanged;
            _cboModelo.SelectionChanged += _cboModelo_SelectionChanged;
        }

        /// <summary>
        /// Clearing SelectedItem in sb_TextChanged raises this event with null, which the first
        /// check ignores.
        /// </summary>
        private async void _listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null) return;
            oVehiculo = (VehiculoMarca)e.SelectedItem;
            var restapi = new RestAPI();
            var ret = await restapi.GetModelos(oVehiculo.IdVehiculo);

            // The years are shown as the service returns them, with no filling of gaps between
            // them.
            modelos = (List<Modelo>)ret;

            _cboModelo.Clear();
            _cboFamilia.Clear();

            // Families depend on the year, which is not yet chosen for the new vehicle, so the
            // family combo is emptied.
            _cboFamilia.DataSource = null;
            _cboModelo.DataSource = modelos;
            _cboModelo.DisplayMemberPath = "Descripcion";
        }

        private async void _cboModelo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (!string.IsNullOrEmpty(e.Value.ToString()))
            {

                string modelo = ((Modelo)e.Value).Descripcion;


                oModelo = modelos.Find(x => x.Descripcion.Contains(modelo));

                var restapi = new RestAPI();

                // The year passed to the family query is parsed from the selected text, so it must
                // hold digits only.
                var ret = await restapi.GetFamilias(oVehiculo.IdVehiculo, Convert.ToInt32(modelo), lang);
                familias = (List<Familia>)ret ?? new List<Familia>();

                // The GenTodas entry with IdFamilia 0 goes first; a null result from the service
                // leaves it as the only item.
                familias.Insert(0, new Familia() { IdFamilia = 0, Descripcion = GenTodas });

                _cboFamilia.Clear();
                _cboFamilia.DataSource = familias;
                _cboFamilia.DisplayMemberPath = "Descripcion";
            }
        }

        /// <summary>
        /// The push is not awaited; the family id passed is 0 when the GenTodas entry is chosen.
        /// </summary>
        private void _cboFamilia_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Value.ToString()))
            {
                var familia = ((Familia)e.Value).Descripcion;
                var oFamilia = familias.Find(x => x.Descripcion == familia);

                Navigation.PushAsync(new ResultsPage(oVehiculo.Marca, oVehiculo.IdVehiculo, oVehiculo.Descripcion, Convert.ToInt32(oModelo.Descripcion), oFamilia.IdFamilia));
            }
        }

        /// <summary>
        /// Empty or blank text clears the list, and one character leaves it unchanged. From two
        /// characters on, it shows the vehicles whose description starts with the upper-cased text
        /// under the current culture; for example, typing "co" matches descriptions starting with
        /// "CO".
        /// </summary>
        private void sb_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                _listView.BeginRefresh();

                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    _listView.ItemsSource = null;
                }
                else if (e.NewTextValue.Length >= 2)
                {
                    var results = _vehiculos.Where(x => x.Descripcion.StartsWith(e.NewTextValue.ToUpper(), StringComparison.CurrentCulture)).ToList();

                    if (results.Count == 0)
                    {
                        // When nothing matches, one placeholder row with IdVehiculo 0 and
                        // GenSinInfo is shown in place of an empty list.
                        VehiculoMarca sinInfo = new VehiculoMarca { IdVehiculo = 0, Descripcion = GenSinInfo, Marca = "" };
                        results.Add(sinInfo);
                    }

                    _listView.ItemsSource = results;
                }
                _listView.EndRefresh();

                // Any change to the text resets the year and family combos, so they never refer to
                // a vehicle that is no longer listed.
                _cboModelo.Clear();
                _cboFamilia.Clear();

                _cboModelo.DataSource = null;
                _cboFamilia.DataSource = null;
                // Clearing the selection lets the same vehicle be chosen again.
                _listView.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }
    }
}
