/*
 * Builds a four-level cascading search: brand, then vehicle, then model year, then family, each
 * shown in its own combo box and filled from a REST call once the level above is chosen. Brands
 * load each time the page appears. A brand fetches its vehicles, a vehicle fetches a year range,
 * and a year fetches families with an extra id 0 entry placed first. Each handler maps the chosen
 * item back to its record in the list kept in a field, and stores what later levels need in marca,
 * oVehiculo and oModelo. Choosing a family pushes ResultsPage with those values, and an empty
 * selection resets the combos below it.
 */
using Catalogo.Data;
using Catalogo.Models;
using Syncfusion.XForms.ComboBox;
using SelectionChangedEventArgs = Syncfusion.XForms.ComboBox.SelectionChangedEventArgs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Catalogo.Resx.AppResources;

namespace Catalogo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchByMakerPage : ContentPage
    {
        /// <summary>
        /// The language code is read once when the page is built; it is passed to the brand,
        /// vehicle and family queries, while the model query takes no language.
        /// </summary>
        readonly string lang = GenLang;
        /// <summary>
        /// Filled in OnAppearing; the brand handler searches it to turn the chosen description into
        /// a brand id.
        /// </summary>
        List<Marca> _marcas;

        readonly SfComboBox cboModelo;
        readonly SfComboBox cboVehiculo;
        readonly SfComboBox cboFamilia;
        readonly SfComboBox _cboMarca;
        List<Vehiculo> vehiculos;
        List<Modelo> modelos;
        List<Familia> familias;

        /// <summary>
        /// Description of the chosen brand, kept only to be passed as the first argument to
        /// ResultsPage.
        /// </summary>
        string marca;

        /// <summary>
        /// Set by the vehicle and year handlers and read by the levels after them; the family
        /// handler needs both to build the results page.
        /// </summary>
        Modelo oModelo;
        Vehiculo oVehiculo;

        public SearchByMakerPage()
        {
            IconImageSource = "marca.png";
            Title = BusquedaxMarcaTitle;
            BackgroundColor = Color.White;
            var lbl_marca = new Label { Text = BusquedaxMarcaLblMarca, Style = (Style)Application.Current.Resources["labelBoldStyle"] };

            _cboMarca = new SfComboBox
            {
                Watermark = BusquedaxMarcaCboMarca,
                Style = (Style)Application.Current.Resources["comboBoxStyle"]
            };

            var lbl_vehiculo = new Label { Text = BusquedaxMarcaLblVehiculo, Style = (Style)Application.Current.Resources["labelBoldStyle"] };

            cboVehiculo = new SfComboBox
            {
                Watermark = BusquedaxMarcaCboVehiculo,                
                Style = (Style)Application.Current.Resources["comboBoxStyle"]
            };

            var lbl_modelo = new Label { Text = BusquedaxMarcaLblModelo, Style = (Style)Application.Current.Resources["labelBoldStyle"] };

            cboModelo = new SfComboBox
            {
                Watermark = BusquedaxMarcaCboModelo,
                Style = (Style)Application.Current.Resources["comboBoxStyle"]
            };

            var lbl_familia = new Label { Text = BusquedaxMarcaLblFamilia, Style = (Style)Application.Current.Resources["labelBoldStyle"] };

            cboFamilia = new SfComboBox
            {
                Watermark = BusquedaxMarcaCboFamilia,
                Style = (Style)Application.Current.Resources["comboBoxStyle"]
            };

            // One column: each label sits directly above its combo box, in rows 0 to 7.
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Children =
                {
                                    { lbl_marca, 0, 0 },
                                    { _cboMarca, 0, 1 },
                                    { lbl_vehiculo, 0, 2 },
                                    { cboVehiculo, 0, 3 },
                                    { lbl_modelo, 0, 4 },
                                    { cboModelo, 0, 5 },
                                    { lbl_familia, 0, 6 },
                                    { cboFamilia, 0, 7 }
                }
            };
            // Heights alternate between 30 for a label row and 40 for a combo row, one definition
            // for each of the eight children.
            grid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 40 });

            Content = new StackLayout
            {
                Padding = 5,
                Children =
                {
                    grid
                }
            };

            // Each handler fills the combo one level down, so the four combos are chosen in order
            // from brand to family.
            _cboMarca.SelectionChanged += new SfComboBox.SelectionChangedEventHandler(cboMarca_SelectionChanged);
            cboVehiculo.SelectionChanged += new SfComboBox.SelectionChangedEventHandler(cboVehiculo_SelectionChanged);
            cboModelo.SelectionChanged += new SfComboBox.SelectionChangedEventHandler(cboModelo_SelectionChanged);
            cboFamilia.SelectionChanged += new SfComboBox.SelectionChangedEventHandler(cboFamilia_SelectionChanged);
        }

        /// <summary>
        /// An empty selection text clears the vehicle, year and family combos and drops their
        /// lists; otherwise the vehicles of the chosen brand are loaded.
        /// </summary>
        private async void cboMarca_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Value.ToString()))
            {
                marca = ((Marca)e.Value).Descripcion;
                
                // The brand id is taken from the loaded brand list, using the entry whose
                // description is the selected text.
                var oMarca = _marcas.Find(x => x.Descripcion == marca);
                
                // Awaited, so the vehicle list is complete before it is bound.
                vehiculos = await obtieneVehiculos(oMarca.IdMarca, lang);
                // The old vehicle and year selections are cleared only after the new list arrives,
                // just before it is bound.
                cboVehiculo.Clear();
                cboModelo.Clear();

                cboVehiculo.DataSource = vehiculos;
                cboVehiculo.DisplayMemberPath = "Descripcion";
            }
            else
            {
                cboVehiculo.Clear();
                cboModelo.Clear();
                cboFamilia.Clear();

                cboVehiculo.DataSource = null;
                cboModelo.DataSource = null;
                cboFamilia.DataSource = null;

                vehiculos = null;
                modelos = null;
                familias = null;
            }
        }

        /// <summary>
        /// The chosen vehicle is kept in oVehiculo because its id is needed for the family query
        /// and its id and description for ResultsPage.
        /// </summary>
        private async void cboVehiculo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Value.ToString()))
            {
                var vehiculo = ((Vehiculo)e.Value).Descripcion;
                oVehiculo = vehiculos.Find(x => x.Descripcion == vehiculo);
                
                modelos = await obtieneModelos(oVehiculo.IdVehiculo);
                cboModelo.Clear();
                cboFamilia.Clear();

                // Families depend on the year, which has not yet been chosen for the new vehicle,
                // so the family combo is emptied.
                cboFamilia.DataSource = null;
                cboModelo.DataSource = modelos;
                cboModelo.DisplayMemberPath = "Descripcion";
            }
            else
            {
                cboFamilia.Clear();
                cboModelo.Clear();

                cboFamilia.DataSource = null;
                cboModelo.DataSource = null;

                modelos = null;
                familias = null;
            }
        }

        /// <summary>
        /// The year comes back from oModelo.Descripcion as an int via Convert.ToInt32, so each year
        /// entry must hold digits only.
        /// </summary>
        private async void cboModelo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Value.ToString()))
            {
                var modelo = ((Modelo)e.Value).Descripcion;
                oModelo = modelos.Find(x => x.Descripcion.Contains(modelo));

                // A null result from the service becomes an empty list, so the insert below still
                // runs and the combo shows at least the GenTodas entry.
                familias = await obtieneFamilias(oVehiculo.IdVehiculo, Convert.ToInt32(oModelo.Descripcion), lang) ?? new List<Familia>();
                // The GenTodas entry goes first with IdFamilia 0; if the service returns families
                // A and B, the combo shows GenTodas, A, B.
                familias.Insert(0, new Familia() { IdFamilia = 0, Descripcion = GenTodas });

                cboFamilia.Clear();
                cboFamilia.DataSource = familias;
                cboFamilia.DisplayMemberPath = "Descripcion";
            }
            else
            {
                cboFamilia.Clear();
                cboFamilia.DataSource = null;
            }
        }

        /// <summary>
        /// The chosen family is mapped back to its id, which is 0 for the GenTodas entry, and sent
        /// to ResultsPage with the brand, the vehicle and the year; an empty selection does nothing
        /// here.
        /// </summary>
        async void cboFamilia_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Value.ToString()))
            {
                var familia = ((Familia)e.Value).Descripcion;
                var oFamilia = familias.Find(x => x.Descripcion == familia);

                await Navigation.PushAsync(new ResultsPage(marca, oVehiculo.IdVehiculo, oVehiculo.Descripcion, Convert.ToInt32(oModelo.Descripcion), oFamilia.IdFamilia));
            }
        }

        /// <summary>
        /// Each query helper creates its own RestAPI and returns the awaited result unchanged.
        /// </summary>
        async Task<List<Marca>> consultaMarcas(string lang)
        {
            var _restApi = new RestAPI();
            return await _restApi.ConsultaMarcas(lang);
        }

        async Task<List<Vehiculo>> obtieneVehiculos(int idMarca, string lang)
        {
            var _restAPI = new RestAPI();
            return await _restAPI.ConsultaVehiculo(idMarca, lang);
        }

        /// <summary>
        /// Returns every year from the lowest to the highest year the service reports, filling any
        /// gaps. For example, 2001, 2003 and 2005 give 2001, 2002, 2003, 2004 and 2005.
        /// </summary>
        async Task<List<Modelo>> obtieneModelos(int idVehiculo)
        {
            var _restAPI = new RestAPI();
            // A null result becomes an empty list, so the loop below runs zero times and count
            // stays 0.
            List<Modelo> lstModelo = (List<Modelo>)await _restAPI.GetModelos(idVehiculo) ?? new List<Modelo>();
            List<Modelo> cModelo = new List<Modelo>();

            // The array is sized to the list, so after the loop count equals the number of years.
            int[] anios = new int[lstModelo.Count];
            int count = 0;
            foreach (Modelo modelo in lstModelo)
            {
                // Convert.ToInt32 throws a FormatException on text that is not a number, so every
                // description from the service must be a year.
                anios[count] = Convert.ToInt32(modelo.Descripcion);
                count++;
            }

            // With no year the range is empty. The years may come in any order.
            if (count == 0) return cModelo;
            for (int i = anios.Min(); i <= anios.Max(); i++)
            {
                // Only Descripcion carries the year; every generated entry has IdModelo 0, and the
                // year and family handlers parse the year back from the text.
                cModelo.Add(new Modelo { IdModelo = 0, Descripcion = i.ToString() });
            }

            return cModelo;
        }

        async Task<List<Familia>> obtieneFamilias(int codigo, int modelo, string lang)
        {
            var _restAPI = new RestAPI();
            return await _restAPI.ConsultaFamilias(codigo, modelo, lang);
        }

		#region override methods
		/// <summary>
		/// Brands are queried again on every appearance, and the new list replaces the combo's data
		/// source.
		/// </summary>
		protected override async void OnAppearing()
		{
            base.OnAppearing();            

            _marcas = await consultaMarcas(lang);
            _cboMarca.DataSource = _marcas;
            _cboMarca.DisplayMemberPath = "Descripcion";
        }
		#endregion
	}
}
