/*
 * Builds the fixed list of three search menu entries. Each entry pairs a page type to open with
 * icon names, a localized title and a module id from 1 to 3. The constructor fills the list once,
 * and SourceInfo exposes that same collection to bindings and callers.
 */
using Catalogo.Data;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System;
using System.Net.Http;
using Catalogo.Resx;

namespace Catalogo.Models
{
    public class MenuItemRepository
    {
        /// <summary>
        /// Backing field of SourceInfo. GenerateSourceItemRepository assigns it directly, replacing
        /// any earlier collection rather than raising a change for it.
        /// </summary>
        ObservableCollection<MenuItemModel> sourceInfo;
        public ObservableCollection<MenuItemModel> SourceInfo
        {
            get
            {
                return sourceInfo;
            }

            set { sourceInfo = value; }
        }

        public MenuItemRepository()
        {
            GenerateSourceItemRepository();
        }

        //Contiene el enlace del elemento que se puede hacer clic.
        Command _tapCommand;
        /// <summary>
        /// Only this class or a subclass can set this command, since the setter is protected.
        /// </summary>
        public Command TapCommand
        {
            get => _tapCommand;
            protected set => _tapCommand = value;
        }



        internal void GenerateSourceItemRepository()
        {
            // Each call creates a new collection, so calling this again drops the entries of the
            // previous one instead of appending duplicates.
            sourceInfo = new ObservableCollection<MenuItemModel>();
            var properties = Application.Current.Properties;

            SourceInfo.Add(new MenuItemModel()
            {
                Type = typeof(Views.SearchByVehicle),
                ImgSource = "search",
                ImgText = "venta",
                Module = AppResources.NavMenuBuscarxVehiculo,
                IdModulo = 1,
                ImgNext = "next"
            });
            SourceInfo.Add(new MenuItemModel()
            {
                Type = typeof(Views.SearchByMakerPage),
                ImgSource = "search",
                ImgText = "venta",
                Module = AppResources.NavMenuBuscarxMarca,
                IdModulo = 2,
                ImgNext = "next"

            });
            SourceInfo.Add(new MenuItemModel()
            {
                Type = typeof(Views.SearchByCodePage),
                ImgSource = "search",
                ImgText = "venta",
                Module = AppResources.NavMenuBuscarxCodigo,
                IdModulo = 3,
                ImgNext = "next"
            });
        }
    }
}
