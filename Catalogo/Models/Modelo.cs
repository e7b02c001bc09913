/*
 * Carries an integer IdModelo and a Descripcion string. Each setter stores the value and raises
 * the class's own PropertyChanged event with the property name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Catalogo.Models
{
    /// <summary>
    /// Declares no interfaces, so its PropertyChanged event is reached only through a Modelo
    /// reference.
    /// </summary>
    public class Modelo
    {
        private int idModelo;
        private string descripcion;

        public Modelo()
        {

        }

        public int IdModelo
        {
            get { return this.idModelo; }
            set
            {
                this.idModelo = value;
                this.OnPropertyChange("IdModelo");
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
        /// Raises even when the new value equals the old one, because the setters never compare
        /// values.
        /// </summary>
        public void OnPropertyChange([CallerMemberName] string nombre = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }
    }
}
