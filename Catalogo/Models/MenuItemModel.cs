/*
 * Describes one menu entry: a System.Type value, image and text strings, a module name, an integer
 * IdModulo and a second image string, ImgNext. Each setter stores its field and calls
 * OnPropertyChanged with a hard-coded property name, which notifies any PropertyChanged
 * subscriber. Unlike the other models, this notifier takes the name as a required argument and has
 * no CallerMemberName default.
 */
using System;
using System.ComponentModel;

namespace Catalogo.Models
{
    public class MenuItemModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds a Type object rather than an instance; the class neither creates nor checks it.
        /// </summary>
        private Type type;
        private string imgSource;
        private string imgText;
        private string module;
        private int idModulo;
        private string imgNext;

        public MenuItemModel()
        {

        }

        public Type Type
        {
            get { return this.type; }
            set
            {
                this.type = value;
                this.OnPropertyChanged("Type");
            }
        }

        public string ImgSource
        {
            get { return this.imgSource; }
            set
            {
                this.imgSource = value;
                this.OnPropertyChanged("ImgSource");
            }
        }

        public string ImgText
        {
            get { return this.imgText; }
            set
            {
                this.imgText = value;
                this.OnPropertyChanged("ImgText");
            }
        }

        public string Module
        {
            get { return this.module; }
            set
            {
                this.module = value;
                this.OnPropertyChanged("Module");
            }
        }

        public int IdModulo
        {
            get { return this.idModulo; }
            set
            {
                this.idModulo = value;
                this.OnPropertyChanged("IdModulo");
            }
        }

        public string ImgNext
        {
            get { return this.imgNext; }
            set
            {
                this.imgNext = value;
                this.OnPropertyChanged("ImgNext");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for subscribers before invoking, so with no handler attached a setter only stores
        /// the value.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
