/*
 * Builds the fixed submenu list: a locations entry followed by a contact entry, each with icon
 * names, a caption from AppResources, a page type and a module id. The constructor fills an
 * ObservableCollection once, and views bind to it through SourceInfo. TapCommand is exposed for
 * binding but can only be assigned by this class or subclasses, and nothing here assigns it, so it
 * stays null.
 */
using System;
using System.Collections.Generic;
using Catalogo.Resx;
using Catalogo.Views;
using System.Collections.ObjectModel;

using Xamarin.Forms;
namespace Catalogo.Models
{
    public class SubMenuItemRepository
    {
        ObservableCollection<SubMenuItemModel> sourceInfo;
        Command tapCommand;
        public SubMenuItemRepository()
        {
            this.GenerateSourceItemRepository();
        }

        public ObservableCollection<SubMenuItemModel> SourceInfo
        {
            get
            {
                return this.sourceInfo;
            }
            set
            {
                this.sourceInfo = value;
            }
        }

        public Command TapCommand
        {
            get
            {
                return this.tapCommand;
            }
            protected set
            {
                this.tapCommand = value;
            }
        }

        internal void GenerateSourceItemRepository()
        {
            // Each call replaces the collection object rather than clearing it, and since no
            // change notification is raised, bindings holding the old collection keep it.
            this.sourceInfo = new ObservableCollection<SubMenuItemModel>();
            IDictionary<string, object> storedProperties = Application.Current.Properties;

            // Captions are read from AppResources when the entry is built, so they follow the
            // culture active at that moment, not later culture changes.
            this.SourceInfo.Add(new SubMenuItemModel()
            {
                Type = typeof(LocationsPage),
                ImgSource = "ubicacion",
                ImgText = "",
                Module = AppResources.NavMenuUbicaciones,
                IdModulo = 6,
                ImgNext = "next"
            });

            this.SourceInfo.Add(new SubMenuItemModel()
            {
                Type = typeof(ContactPage),
                ImgSource = "contacto",
                ImgText = "",
                Module = AppResources.NavMenuContacto,
                IdModulo = 7,
                ImgNext = "next"
            });
        }


    }
}
