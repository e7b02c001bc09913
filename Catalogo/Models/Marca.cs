/*
 * Same shape as Familia: an integer IdMarca and a Descripcion string. Each setter stores the value
 * and then raises PropertyChanged with the property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Catalogo.Models
{
    public class Marca : INotifyPropertyChanged
    {
        private int idMarca;
        private string descripcion;

        public Marca()
        {

        }

        public int IdMarca
        {
            get { return this.idMarca; }
            set
            {
                this.idMarca = value;
                this.OnPropertyChange("IdMarca");
            }
        }

        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                this.descripcion = value;
                this.OnPropertyChange("Descripcion");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached, since the event field is null in that case.
        /// </summary>
        public void OnPropertyChange([CallerMemberName] string nombre = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }
    }
}
