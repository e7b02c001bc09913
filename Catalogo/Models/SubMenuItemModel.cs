/*
 * Holds six values for one submenu entry and announces each assignment through
 * INotifyPropertyChanged, so a data-bound view can refresh the matching element. Each setter
 * stores its value first and then raises PropertyChanged, passing the property's name as a
 * hand-written string literal.
 */
using System;
using System.ComponentModel;
namespace Catalogo.Models
{
    public class SubMenuItemModel : INotifyPropertyChanged
    {
        Type type;
        string imgSource;
        string imgText;
        string module;
        int idModulo;
        string imgNext;
        public SubMenuItemModel()
        {

        }
        /// <summary>
        /// Holds a System.Type value; this class only stores and returns it and never uses it
        /// itself.
        /// </summary>
        public Type Type
        {
            set 
            {
                type = value;
                // The event fires on every set, even when the new value equals the old one. The
                // literal must match the property name exactly, or listeners filtering on that
                // name will miss the change.
                OnPropertyChanged("Type");
            }
            get
            {
                return type;
            }
        }
        public string ImgSource
        {
            set
            {
                imgSource = value;
                OnPropertyChanged("ImgSource");
            }
            get
            {
                return imgSource;
            }
        }
        public string ImgText
        {
            set
            {
                imgText = value;
                OnPropertyChanged("ImgText");
            }
            get
            {
                return imgText;
            }
        }
        public string Module
        {
            set
            {
                module = value;
                OnPropertyChanged("Module");
            }
            get
            {
                return module;
            }
        }
        public int IdModulo
        {
            set
            {
                idModulo = value;
                OnPropertyChanged("IdModulo");
            }
            get
            {
                return idModulo;
            }
        }
        public string ImgNext
        {
            set
            {
                imgNext = value;
                OnPropertyChanged("ImgNext");
            }
            get
            {
                return imgNext;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string name)
        {
            // With no subscribers the event is null, so this check keeps a setter from throwing
            // before anything binds.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
