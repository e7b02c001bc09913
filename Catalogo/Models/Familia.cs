/*
 * Pairs an integer IdFamilia with a text Descripcion and raises PropertyChanged on each
 * assignment. The id defaults to zero and the description to null until set, and nothing here
 * checks either value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Catalogo.Models
{
    public class Familia : INotifyPropertyChanged
    {
        private int idFamilia;
        private string descripcion;

        public Familia()
        {

        }

        public int IdFamilia
        {
            get { return this.idFamilia; }
            set
            {
                this.idFamilia = value;
                this.OnPropertyChange("IdFamilia");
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
        /// Raises with the explicit name each setter passes, or with the caller's member name when
        /// no argument is given.
        /// </summary>
        public void OnPropertyChange([CallerMemberName] string nombre = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }
    }
}
