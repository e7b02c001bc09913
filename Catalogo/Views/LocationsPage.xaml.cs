/*
 * Loads locations from the REST service and shows them in a grouped list, with a tap on one
 * opening AddressPage. The constructor starts the async load without awaiting it, so the title,
 * list and content appear only once the request finishes. The results are copied into an
 * observable collection, sorted by group order and then branch order, and grouped by group name
 * into the list's source.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Catalogo.Data;
using Catalogo.Models;
using System.Linq;

namespace Catalogo.Views
{
    public partial class LocationsPage : ContentPage
    {
        /// <summary>
        /// Holds the last fetched list. A null response is replaced by an empty list, so the page
        /// then shows an empty list view.
        /// </summary>
        List<Ubicaciones> reporte;

        private ListView _listView;
        ObservableCollection<Grouping<string, Ubicaciones>> UbicacionesGrouped { get; set; }

        ObservableCollection<Ubicaciones> ocUbicaciones { get; set; }

        public LocationsPage()
		{
			InitializeComponent();
            consultaUbicaciones();
		}

        private async void consultaUbicaciones()
        {
            RestAPI restAPI = new RestAPI();
            var reporte = await restAPI.GetUbicaciones();

            this.reporte = (List<Ubicaciones>)reporte ?? new List<Ubicaciones>();
            #region Processes
            this.Title = Resx.AppResources.UbicacionesTitle;

            //Insertamos los datos del webservice a la coleccion (para que nos permita añadir más items)
            ocUbicaciones = new ObservableCollection<Ubicaciones>();

            // Each location is copied field by field, so the collection holds new objects rather
            // than the fetched ones.
            foreach (var item in this.reporte)
            {
                ocUbicaciones.Add(new Ubicaciones
                {
                    IdUbicacion = item.IdUbicacion,
                    OrdenGrupo = item.OrdenGrupo,
                    OrdenSucursal = item.OrdenSucursal,
                    Grupo = item.Grupo,
                    Sucursal = item.Sucursal,
                    Direccion = item.Direccion
                });
            }

            //Ordenamos la colección
            var sorted = from ubicaciones in ocUbicaciones
                         orderby ubicaciones.OrdenGrupo, ubicaciones.OrdenSucursal  //se ordena por esos campos
                         group ubicaciones by ubicaciones.Grupo into ubicacionesGroup  //se agrupa por
                         select new Grouping<string, Ubicaciones>(ubicacionesGroup.Key, ubicacionesGroup);
            // Grouping keeps the sorted order: groups appear in order of their first member, and
            // branches stay ordered by OrdenSucursal inside each group. Two groups with the same
            // name but different OrdenGrupo values merge into one group placed at the first one's
            // position.
            UbicacionesGrouped = new ObservableCollection<Grouping<string, Ubicaciones>>(sorted);

            //DataBinding es implicito a los bindingcontext
            _listView = new ListView
            {
                IsGroupingEnabled = true,
                GroupDisplayBinding = new Binding("Key"),
                GroupHeaderTemplate = new DataTemplate(typeof(LocationsGroupHeaderCell)),
                ItemTemplate = new DataTemplate(typeof(LocationCell)),
                ItemsSource = UbicacionesGrouped
            };

            _listView.ItemSelected += (sender, e) =>
            {
                // Setting SelectedItem to null below raises this event again with a null item, and
                // this return ignores it.
                if (e.SelectedItem == null) return;

                var item = (Ubicaciones)e.SelectedItem;

                Navigation.PushAsync(new AddressPage(item.IdUbicacion, item.Grupo, item.Sucursal, item.Direccion));
                // Clearing the selection lets the same location be opened again.
                _listView.SelectedItem = null;
            };

            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add(_listView);
            stackLayout.Padding = new Thickness(5, 5, 5, 5);
            stackLayout.VerticalOptions = LayoutOptions.Fill;
            stackLayout.BackgroundColor = Color.White;

            Content = stackLayout;
            #endregion
        }

        /// <summary>
        /// Only calls the base method. The data is loaded once in the constructor, not refreshed
        /// each time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
